// A plain stand-in for the Unity engine: objects, components and the frame that runs the scripts.
// No rendering and no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public static GameObject Find(string name)
        {
            // Any object matches here, where Unity's Find skips inactive ones; there is no active
            // flag.
            return all.FirstOrDefault(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Engine.Frame here, where Unity calls it inside
            // AddComponent.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GameObject.all.Where(o => Parents(o.transform).Contains(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return Parents(transform).SelectMany(t => t.gameObject.components.OfType<T>()).FirstOrDefault();
        }

        static IEnumerable<Transform> Parents(Transform transform)
        {
            for (; transform != null; transform = transform.parent)
            {
                yield return transform;
            }
        }
    }

    /// <summary>
    /// A position and euler angles in the world; the parent serves only to find components, children
    /// don't follow it.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        /// <summary>
        /// Kept as set and summed by Rotate, with no wrap, so -90 stays -90; Unity's eulerAngles
        /// reads back within 0 to 360.
        /// </summary>
        public Vector3 eulerAngles;

        public Vector3 forward
        {
            get
            {
                double yaw = eulerAngles.y * Math.PI / 180, pitch = eulerAngles.x * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }

        public Vector3 right
        {
            get
            {
                double yaw = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)Math.Cos(yaw), 0, (float)-Math.Sin(yaw));
            }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = eulerAngles + eulers;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine to its first yield; it goes on after each later frame's Updates.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add(routine);
            }
        }

        internal void Send(string message)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The engine's loop, called by the program that plays the scene.
    /// </summary>
    public static class Engine
    {
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// Empties the scene, before a new one is loaded.
        /// </summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            coroutines.Clear();
            Input.Hold(new KeyCode[0], new Dictionary<string, float>());
        }

        /// <summary>
        /// One frame: Awake of the components added since the last frame, Start of those enabled
        /// and not yet started, Update of each enabled one, then the waiting coroutines.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            IEnumerator[] waiting = coroutines.ToArray();
            MonoBehaviour[] scripts = GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    script.Send("Awake");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.enabled && !script.started)
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.enabled && script.started)
                {
                    script.Send("Update");
                }
            }
            foreach (IEnumerator routine in waiting)
            {
                if (!routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh
    {
        /// <summary>
        /// The stored array itself is handed out here, where Unity's vertices getter returns a new
        /// copy on each read.
        /// </summary>
        public Vector3[] vertices;

        public void SetVertices(List<Vector3> inVertices)
        {
            vertices = inVertices.ToArray();
        }
    }

    public enum CollisionFlags
    {
        None,
        Above,
        Below
    }

    /// <summary>
    /// The ground is the plane y = 0.
    /// </summary>
    public class CharacterController : Component
    {
        public float slopeLimit = 45;
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        float fallSpeed;

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 position = transform.position + motion;
            isGrounded = position.y <= 0;
            collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
            transform.position = new Vector3(position.x, Math.Max(position.y, 0), position.z);
            return collisionFlags;
        }

        /// <summary>
        /// Moves sideways by speed per second; gravity pulls while not grounded.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            fallSpeed = isGrounded ? 0 : fallSpeed + 9.81f * Time.deltaTime;
            Move(new Vector3(speed.x, -fallSpeed, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>
    /// Adds nothing here, where Unity's AddComponent also adds the required component.
    /// </summary>
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
