// Stand-in for Unity's engine (UnityEngine): the scene's objects and components, with only the
// members that src/ and the example call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        /// <summary>The object joins the level that the player is loading.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Looks at the object itself first; no object here has children, so the search
        /// ends there.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield; the player resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Step(routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Texture2D : Object
    {
    }

    /// <summary>Plays no animation: it prints the parameter that it was given.</summary>
    public class Animator : Component
    {
        public void SetBool(string name, bool value)
        {
            Console.WriteLine("Animator of " + gameObject.name + ": " + name + " = " + value);
        }
    }

    /// <summary>Its object falls under gravity; the player moves it each frame.</summary>
    public class Rigidbody : Component
    {
        internal float fallSpeed;
    }
}
