// Stand-in for UnityEngine's GUI and GUILayout: nothing is drawn; what each pass shows is listed.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static Color contentColor = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        static GUI()
        {
            StandIn.Engine.Resetting += () =>
            {
                contentColor = Color.white;
                matrix = Matrix4x4.identity;
            };
        }
    }

    public static class GUILayout
    {
        static readonly List<string> pressed = new List<string>();

        // Not Unity API: the labels and button/toggle texts of the latest OnGUI pass, in order.
        public static List<string> Shown { get; private set; } = new List<string>();

        static GUILayout()
        {
            StandIn.Engine.Resetting += () =>
            {
                pressed.Clear();
                Shown = new List<string>();
            };
        }

        // Not Unity API: the next Button or Toggle drawn with this exact label is pressed once.
        public static void Click(string label)
        {
            pressed.Add(label);
        }

        // Not Unity API: drops a press that the latest pass did not draw; true when one was left.
        public static bool Drop(string label)
        {
            return pressed.Remove(label);
        }

        // Not Unity API: the core calls this once a frame before the OnGUI messages; a fresh list
        // leaves the previous pass's list whole for anyone still holding it.
        internal static void BeginPass()
        {
            Shown = new List<string>();
        }

        public static void Label(string text)
        {
            Shown.Add(text);
        }

        public static bool Button(string text)
        {
            Shown.Add(text);
            return pressed.Remove(text);
        }

        public static bool Toggle(bool value, string text)
        {
            return Button(text) ? !value : value;
        }
    }
}
