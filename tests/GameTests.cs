/*
 * Plays whole scenes through Scene.Command as the program does and checks networking, quitting,
 * movement, jumps, looking, aiming and the sky. Every test builds a fresh Scene, which resets the
 * static engine state; Hosting also sets a free port, clicks play and runs one frame.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// One class, so that the tests run one at a time: the engine's state is static.
public class GameTests
{
    /// <summary>
    /// Binds port 0 so the system picks an unused one, reads it back and releases it for the scene
    /// to use.
    /// </summary>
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

    /// <summary>
    /// A local player has its camera and its move, look and gun scripts enabled and its body
    /// renderer hidden; any other player has the reverse.
    /// </summary>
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
        // Kept open across two frames, a bare TCP connection must add exactly one more player, and
        // not a local one.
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
        // Nothing listens on the free port yet, so this connect must add no player.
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

    [Fact]
    public void WalkAndSprintAlongTheFacingAndSlowWhileAiming()
    {
        Scene scene = Hosting();
        Transform body = scene.localPlayer.transform;
        // 60 frames of 1/60 s make one second; walking at moveSpeed 6 gives z = 6.
        scene.Command("60 Vertical=1");
        Assert.Equal(6, body.position.z, 3);
        scene.Command("60 Vertical=1 LeftShift");
        // Sprinting for a second adds 9 more, so z reaches 15.
        Assert.Equal(15, body.position.z, 3);
        scene.Command("1 Mouse1");
        scene.Command("60 Vertical=1 LeftShift Mouse1");
        // With aim held for a frame first, sprinting while aiming adds only 4.5, to 19.5.
        Assert.Equal(19.5, body.position.z, 3);
        scene.Command("1 MouseX=90");
        scene.Command("60 Vertical=1");
        // One frame of MouseX=90 turns the body a quarter turn, so walking forward now moves along
        // x.
        Assert.Equal(6, body.position.x, 3);
        Assert.Equal(19.5, body.position.z, 3);
    }

    [Fact]
    public void JumpRisesAndLandsWithoutASecondJumpInTheAir()
    {
        Scene scene = Hosting();
        CharacterController controller = scene.localPlayer.GetComponent<CharacterController>();
        // Space is held for ten frames but counts as pressed only in the first.
        scene.Command("10 Space");
        Assert.True(controller.transform.position.y > 1);
        Assert.Equal(90, controller.slopeLimit);
        scene.Command("1");
        scene.Command("1 Space");
        scene.Command("30");
        Assert.Equal(0, controller.transform.position.y);
        Assert.Equal(45, controller.slopeLimit);
    }

    [Fact]
    public void LookTurnsTheBodyAndPitchesTheCameraUpToItsLimits()
    {
        Scene scene = Hosting();
        Transform camera = scene.localPlayer.GetComponentInChildren<Camera>().transform;
        scene.Command("1 MouseX=30");
        Assert.Equal(30, scene.localPlayer.transform.eulerAngles.y, 3);
        scene.Command("2 MouseY=60");
        // Two frames of 60 would give -120, but pitch stops at the camera's -90 limit.
        Assert.Equal(-90, camera.eulerAngles.x, 3);
        scene.Command("3 MouseY=-60");
        Assert.Equal(90, camera.eulerAngles.x, 3);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void AimBringsTheGunToItsMarkerAndZoomsUntilReleased()
    {
        Scene scene = Hosting();
        gunController gun = scene.localPlayer.GetComponentInChildren<gunController>();
        Camera camera = scene.localPlayer.GetComponentInChildren<Camera>();
        scene.Command("300 Mouse1");
        Assert.Equal(gun.aimMarker.position, gun.transform.position);
        Assert.Equal(gun.minFOV, camera.fieldOfView, 2);
        scene.Command("300");
        Assert.Equal(gun.sideMarker.position, gun.transform.position);
        Assert.Equal(60, camera.fieldOfView, 2);
    }

    [Fact]
    public void SkyChangesWithinItsHeights()
    {
        Scene scene = new Scene();
        Vector3[] before = scene.sky.GetComponent<MeshFilter>().mesh.vertices;
        // 120 frames are two seconds, the secToGenerate the scene sets, after which some vertex
        // height must differ.
        scene.Command("120");
        Vector3[] after = scene.sky.GetComponent<MeshFilter>().mesh.vertices;
        Assert.NotEqual(before, after);
        Assert.All(after, v => Assert.InRange(v.y, scene.sky.minHigh, scene.sky.maxHigh));
    }
}
