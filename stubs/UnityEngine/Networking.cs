// A plain stand-in for the Unity engine's networking and UI: the host listens on TCP and spawns a
// player for itself and for each client that connects; a client connects and spawns its own.
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public string networkAddress = "localhost";
        public int networkPort = 7777;

        /// <summary>
        /// Builds one player, as the prefab does when it is spawned.
        /// </summary>
        public Func<GameObject> playerPrefab;

        TcpListener listener;
        List<TcpClient> connections = new List<TcpClient>();

        void Awake()
        {
            singleton = this;
        }

        void Update()
        {
            while (listener != null && listener.Pending())
            {
                connections.Add(listener.AcceptTcpClient());
                Spawn(false);
            }
        }

        public void StartHost()
        {
            listener = TcpListener.Create(networkPort);
            listener.Start();
            Spawn(true);
        }

        public void StartClient()
        {
            try
            {
                connections.Add(new TcpClient(networkAddress, networkPort));
                Spawn(true);
            }
            catch (Exception e) when (e is SocketException || e is ArgumentException)
            {
                Console.Error.WriteLine("Could not connect to " + networkAddress + ":" + networkPort + ": " + e.Message);
            }
        }

        void Spawn(bool localPlayer)
        {
            foreach (NetworkBehaviour behaviour in playerPrefab().transform.GetComponentsInChildren<NetworkBehaviour>())
            {
                behaviour.isLocalPlayer = localPlayer;
            }
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
