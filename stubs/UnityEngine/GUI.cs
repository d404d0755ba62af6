// Stand-in for Unity's engine (UnityEngine): the immediate-mode GUI, with only the members that src/
// and the example call. It renders nothing: a Repaint keeps what was drawn in Player.Drawn. Not
// Unity's code.
using System;

namespace UnityEngine
{
    public enum EventType { MouseUp, Repaint, Layout }

    public class Event
    {
        public static Event current;
        public EventType type;
    }

    public record RectOffset(int left, int right, int top, int bottom);

    public class GUIStyle
    {
        public string name;
        public RectOffset padding;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;

        public GUIStyle GetStyle(string styleName)
        {
            return Array.Find(customStyles, style => style.name == styleName);
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw(text);
        }

        /// <summary>True on a MouseUp whose position, top-left origin, lies in the rect.</summary>
        public static bool Button(Rect position, Texture2D image, GUIStyle style)
        {
            Draw("button " + image.name);
            Vector3 mouse = Input.mousePosition;
            return Event.current.type == EventType.MouseUp
                && position.Contains(new Vector3(mouse.x, Screen.height - mouse.y, 0));
        }

        internal static void Draw(string what)
        {
            if (Event.current.type == EventType.Repaint)
                Player.Drawn.Add(what);
        }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect position, Texture2D texture)
        {
            GUI.Draw("texture " + texture.name);
        }
    }
}
