// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUIStyle), written for this project's scripts. Controls are recorded, not drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // Controls drawn in the running OnGUI pass and in the last finished one: kind, rect (top-left origin), caption.
        internal static List<(string kind, Rect rect, string text)> drawing = new List<(string, Rect, string)>(), drawn = new List<(string, Rect, string)>();

        public static void Label(Rect position, string text) => drawing.Add(("GUI.Label", position, text));
        // True in the frame a tap begins inside the rect (GUI y runs down from the top).
        public static bool Button(Rect position, string text)
        {
            drawing.Add(("GUI.Button", position, text));
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }
}
