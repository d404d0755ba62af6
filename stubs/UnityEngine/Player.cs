// Stand-in for Unity's player, the part of the engine that runs a built game: it loads a level from
// the builder that the example registers, runs frames, takes clicks and keeps what the last Repaint
// drew. Not part of Unity's API, and not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static Vector3? click;
        static int frames;

        /// <summary>What the last Repaint drew: label texts, "button NAME" and "texture NAME".</summary>
        public static readonly List<string> Drawn = new List<string>();

        public static void Register(string level, Action build)
        {
            levels[level] = build;
        }

        /// <summary>Replaces the objects with a fresh build of the level, then calls Awake on each
        /// behaviour.</summary>
        public static void Load(string level)
        {
            objects.Clear();
            routines.Clear();
            Application.loadedLevelName = level;
            levels[level]();
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, "Awake");
        }

        /// <summary>The next frame gets a mouse release at this screen point, origin bottom left.</summary>
        public static void Click(float x, float y)
        {
            click = new Vector3(x, y, 0);
        }

        /// <summary>One frame of 1/60 s: Start where due, Update, coroutines, gravity, then OnGUI
        /// for Layout, MouseUp where a click fell, and Repaint.</summary>
        public static void Frame()
        {
            Time.time = ++frames / 60f;
            Input.released = click.HasValue;
            if (click.HasValue)
                Input.mousePosition = click.Value;
            click = null;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
                Call(behaviour, "Update");
            foreach (IEnumerator routine in routines.Where(routine => Time.time >= routine.Value).Select(routine => routine.Key).ToList())
                Step(routine);
            foreach (GameObject falling in objects)
            {
                Rigidbody body = falling.GetComponent<Rigidbody>();
                if (body == null)
                    continue;
                body.fallSpeed += 9.81f / 60f;
                Vector3 position = falling.transform.position;
                falling.transform.position = new Vector3(position.x, position.y - body.fallSpeed / 60f, position.z);
            }
            foreach (EventType type in new[] { EventType.Layout, EventType.MouseUp, EventType.Repaint })
            {
                if (type == EventType.MouseUp && !Input.released)
                    continue;
                if (type == EventType.Repaint)
                    Drawn.Clear();
                Event.current = new Event { type = type };
                foreach (MonoBehaviour behaviour in behaviours)
                    Call(behaviour, "OnGUI");
            }
            if (Application.levelToLoad != null)
            {
                string level = Application.levelToLoad;
                Application.levelToLoad = null;
                Load(level);
            }
        }

        /// <summary>Runs the routine up to its next yield and notes when it is due again.</summary>
        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines[routine] = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            else
                routines.Remove(routine);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Awake, Start, Update and OnGUI are private, as in Unity.</summary>
        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}
