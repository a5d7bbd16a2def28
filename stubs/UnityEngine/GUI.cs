// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUISkin, GUIStyle): each call
// is recorded as a line of what the frame drew, and a button reports the click the player asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Drawing calls only append a line to GUI.Lines, and Button returns true once, when its text
    /// matches the click Engine queued.
    /// </summary>
    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public class GUISkin : Object
    {
        private readonly GUIStyle _label = new GUIStyle();
        private readonly GUIStyle _window = new GUIStyle();

        public GUIStyle label { get { return _label; } }

        public GUIStyle window { get { return _window; } }
    }

    public static class GUI
    {
        internal static readonly List<string> Lines = new List<string>();
        internal static string PendingClick;

        public static GUISkin skin { get; set; } = new GUISkin();

        public static Matrix4x4 matrix { get; set; }

        public static Color color { get; set; } = Color.white;

        public static void Label(Rect position, string text) { Lines.Add("Label: " + text); }

        public static void Box(Rect position, Texture image) { Lines.Add("Box: " + NameOf(image)); }

        public static string TextArea(Rect position, string text)
        {
            // Nothing is edited here: the text comes back as given, where Unity returns the user's
            // edits.
            Lines.Add("TextArea: " + text);
            return text;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Lines.Add(string.Format("Texture: {0} (alpha {1:F2})", NameOf(image), color.a));
        }

        public static bool Button(Rect position, string text) { return Press(text); }

        public static bool Button(Rect position, Texture image) { return Press(NameOf(image)); }

        private static bool Press(string text)
        {
            Lines.Add("Button: " + text);
            if (PendingClick != text)
                return false;
            PendingClick = null;
            return true;
        }

        private static string NameOf(Texture image)
        {
            return image == null ? "(none)" : image.name;
        }

        internal static void Reset()
        {
            Lines.Clear();
            PendingClick = null;
            skin = new GUISkin();
            color = Color.white;
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GUI.Lines.Add("Window: " + text); }

        public static void EndArea() { }
    }
}
