// Stand-in for the Unity engine: immediate-mode GUI. What is drawn is kept (Host.Drawn) for the host
// to print; a button is clicked by a touch or mouse button released inside it in that frame.
namespace UnityEngine
{
    public static class GUI
    {
        internal static Vector2? click;

        public static int depth;
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => Host.Drawn.Add(new GUIDraw(image?.name, null, color));

        public static void Label(Rect position, string text, GUIStyle style) => Host.Drawn.Add(new GUIDraw(null, text, color));

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            if (!(click is Vector2 p) || !position.Contains(p)) return false;
            click = null;
            return true;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;

        public static void EndScrollView() { }
    }

    public sealed class GUIStyle
    {
        public int fontSize;
    }

    public enum ScaleMode { StretchToFill, ScaleToFit }

    // Host-only: one thing drawn by OnGUI, a texture or a text.
    public readonly record struct GUIDraw(string Texture, string Text, Color Color);
}
