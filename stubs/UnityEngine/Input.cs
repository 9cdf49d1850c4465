// A plain stand-in for the Unity engine: input, cursor, time, log and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space,
        LeftShift,
        Mouse0,
        Mouse1
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Set by the program that plays the scene before each frame: the keys and axes held in it.
        /// </summary>
        public static void Hold(IEnumerable<KeyCode> keys, Dictionary<string, float> heldAxes)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            axes = heldAxes;
        }

        public static float GetAxis(string axisName)
        {
            // An axis that is not held reads 0 here, whatever its name, where Unity throws an
            // ArgumentException for an axis that is not set up.
            return axes.GetValueOrDefault(axisName);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !heldBefore.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
