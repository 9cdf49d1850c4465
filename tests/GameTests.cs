using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// One class, so that the tests run one at a time: the engine's state is static.
public class GameTests
{
    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static Scene Hosting()
    {
        Scene scene = new Scene();
        scene.networkManager.port = FreePort();
        scene.Command("play");
        scene.Command("1");
        return scene;
    }

    static void AssertPlayer(PlayerManager player, bool local)
    {
        Assert.Equal(local, player.getLocalConfirmation);
        Assert.Equal(!local, player.GetComponentInChildren<MeshRenderer>().enabled);
        Assert.Equal(local, player.GetComponentInChildren<Camera>().enabled);
        Assert.Equal(local, player.GetComponent<playerMove>().enabled);
        Assert.Equal(local, player.GetComponentInChildren<playerLook>().enabled);
        Assert.Equal(local, player.GetComponentInChildren<gunController>().enabled);
    }

    [Fact]
    public void PlayHostsAndSpawnsARemoteCopyForEachClient()
    {
        Scene scene = Hosting();
        AssertPlayer(Assert.Single(scene.players), true);
        using (new TcpClient("localhost", scene.networkManager.port))
        {
            scene.Command("2");
        }
        Assert.Equal(2, scene.players.Count);
        AssertPlayer(scene.players[1], false);
    }

    [Fact]
    public void ConnectJoinsWhatListensOnTheTypedAddressAndPort()
    {
        Scene scene = new Scene();
        scene.networkManager.port = FreePort();
        scene.Command("connect localhost");
        Assert.Empty(scene.players);
        TcpListener listener = TcpListener.Create(scene.networkManager.port);
        listener.Start();
        scene.Command("connect localhost");
        scene.Command("1");
        Assert.True(listener.Pending());
        listener.Stop();
        AssertPlayer(Assert.Single(scene.players), true);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Scene scene = new Scene();
        scene.Command("quit");
        Assert.True(scene.quit);
    }
}
