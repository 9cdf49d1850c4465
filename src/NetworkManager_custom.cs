/*
 * Menu-driven start of UNet networking: hosting writes the inspector port to the singleton
 * manager, while joining also copies the typed address, and each writes its settings before
 * starting.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class NetworkManager_custom : NetworkManager
{
    public Text ipText;
    public int port = 7777;

    public void StartupHost()
    {
        setPort();
        singleton.StartHost();
    }

    public void JoinGame()
    {
        setIpAddress();
        setPort();
        singleton.StartClient();
    }

    void setPort()
    {
        singleton.networkPort = port;
    }

    void setIpAddress()
    {
        singleton.networkAddress = ipText.text;
    }
}
