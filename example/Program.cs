// Does the Unity engine's part for the game's scripts: loads the scene in code, runs frames of
// typed input and prints what the local player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code and turns each typed line into a menu click or a run of frames, keeping
/// the spawned players so Status can read them.
/// </summary>
public class Scene
{
    /// <summary>
    /// Side of the square sky grid in vertices: 21 by 21 gives 441.
    /// </summary>
    public const int skySize = 21;
    public NetworkManager_custom networkManager;
    public menuButtonsActions menu;
    public generateSky sky;
    public List<PlayerManager> players = new List<PlayerManager>();
    public bool quit;

    public Scene()
    {
        // Engine state is static, so each new Scene first empties objects, coroutines and held
        // input left by an earlier one.
        Engine.Reset();
        networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager_custom>();
        networkManager.ipText = new GameObject("ipText").AddComponent<Text>();
        // A method group: every spawn calls Player and gets a fresh player hierarchy added to
        // players.
        networkManager.playerPrefab = Player;
        menu = new GameObject("menu").AddComponent<menuButtonsActions>();
        GameObject skyObject = new GameObject("sky");
        Vector3[] grid = new Vector3[skySize * skySize];
        for (int i = 0; i < grid.Length; i++)
        {
            // Vertex i lies at x = i % 21, z = i / 21, height 0; i = 22 gives (1, 0, 1).
            grid[i] = new Vector3(i % skySize, 0, i / skySize);
        }
        skyObject.AddComponent<MeshFilter>().mesh = new Mesh { vertices = grid };
        sky = skyObject.AddComponent<generateSky>();
        sky.gridSize = skySize;
        sky.secToGenerate = 2;
        Application.quitting += () => quit = true;
        // One frame so every script added above gets Awake and Start before any command.
        Engine.Frame(1 / 60f);
    }

    public PlayerManager localPlayer
    {
        get { return players.FirstOrDefault(p => p.getLocalConfirmation); }
    }

    GameObject Player()
    {
        GameObject root = new GameObject("player");
        root.AddComponent<CharacterController>();
        playerMove move = root.AddComponent<playerMove>();
        move.horizontalInputName = "Horizontal";
        move.verticalInputName = "Vertical";
        move.moveSpeed = 6;
        // Linear here: 1 at time 0 down to 0 at 0.5, held after, so Evaluate(0.25) gives 0.5.
        move.jumpFallOff = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0));
        move.jumpMultiplier = 8;
        move.jumpKey = KeyCode.Space;
        players.Add(root.AddComponent<PlayerManager>());
        Child("playerBody", root).AddComponent<MeshRenderer>();
        GameObject camera = Child("camera", root);
        camera.AddComponent<Camera>();
        playerLook look = camera.AddComponent<playerLook>();
        look.mouseXInputName = "MouseX";
        look.mouseYInputName = "MouseY";
        look.mouseSensitivity = 60;
        look.minXAxisAngle = -90;
        look.maxXAxisAngle = 90;
        look.playerBody = root.transform;
        gunController gun = Child("gun", camera).AddComponent<gunController>();
        gun.sideMarker = Child("sideMarker", camera).transform;
        // World positions: this Transform does not move children with their parent, so these
        // points are absolute.
        gun.sideMarker.position = new Vector3(0.3f, 1.4f, 0.5f);
        gun.aimMarker = Child("aimMarker", camera).transform;
        gun.aimMarker.position = new Vector3(0, 1.5f, 0.5f);
        gun.transform.position = gun.sideMarker.position;
        return root;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Carries out one typed command; after frames, returns the status line.
    /// </summary>
    public string Command(string line)
    {
        // Empty entries are dropped, so a blank line gives no words and returns null without a
        // frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return null;
            case "play":
                menu.onPlayClick();
                return null;
            case "connect":
                networkManager.ipText.text = words.Length > 1 ? words[1] : "";
                menu.onConnectClick();
                return null;
            case "options":
                menu.onOptionsClick();
                return null;
            case "quit":
                menu.onQuitClick();
                return null;
        }
        // Any other first word must be a frame count; "jump" makes int.Parse throw
        // FormatException, which Main reports as an unknown command.
        int frames = int.Parse(words[0]);
        List<KeyCode> keys = new List<KeyCode>();
        Dictionary<string, float> axes = new Dictionary<string, float>();
        foreach (string word in words.Skip(1))
        {
            string[] axis = word.Split('=');
            // Exactly one '=' makes an axis: "MouseX=90" sets MouseX to 90, read in the invariant
            // culture; a repeated axis keeps its last value.
            if (axis.Length == 2)
            {
                axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            }
            else
            {
                // Anything else must name a KeyCode, "a=b=c" included; an unknown name throws
                // ArgumentException.
                keys.Add(Enum.Parse<KeyCode>(word));
            }
        }
        for (int i = 0; i < frames; i++)
        {
            // Hold moves the last frame's keys aside, so keys held the same in every frame count
            // as pressed down only in the first: "10 Space" presses Space once and keeps it held
            // for the other nine frames.
            Input.Hold(keys, axes);
            Engine.Frame(1 / 60f);
        }
        return Status();
    }

    string Status()
    {
        string status = "players " + players.Count + "; ";
        PlayerManager player = localPlayer;
        if (player == null)
        {
            status += "no local player";
        }
        else
        {
            Camera camera = player.GetComponentInChildren<Camera>();
            // Pitch up is a negative angle about x.
            status += string.Format(CultureInfo.InvariantCulture, "local at {0} yaw {1:F2} pitch {2:F2} gun {3} fov {4:F2} body {5}",
                player.transform.position, player.transform.eulerAngles.y, 0 - camera.transform.eulerAngles.x,
                player.GetComponentInChildren<gunController>().transform.position, camera.fieldOfView,
                player.GetComponentInChildren<MeshRenderer>().enabled ? "shown" : "hidden");
        }
        // Length / 2 is 220 of 441, the grid point at x 10, z 10.
        Vector3[] vertices = sky.GetComponent<MeshFilter>().mesh.vertices;
        return status + string.Format(CultureInfo.InvariantCulture, "; cursor {0}; sky centre {1:F2}", Cursor.lockState, vertices[vertices.Length / 2].y);
    }
}

public static class Program
{
    public static void Main()
    {
        Scene scene = new Scene();
        string line;
        // quit is checked before each read, so once the quitting event sets it no further line is
        // read.
        while (!scene.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                string status = scene.Command(line);
                if (status != null)
                {
                    Console.WriteLine(status);
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                // Only FormatException and ArgumentException are caught, whichever step throws
                // them; any other exception ends the program.
                Console.WriteLine("unknown command: " + line);
            }
        }
    }
}
