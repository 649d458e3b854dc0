// Stand-in for the game engine (UnityEngine 4.x): the immediate-mode GUI. It draws nothing: each
// frame it records what was drawn, and a click reaches the first enabled button under it, once.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		public static bool enabled = true;
		// What the last frame drew: the screen that the start prints.
		public static readonly List<Drawn> record = new List<Drawn>();
		internal static Vector2? click;

		public static void Box(Rect position, string text, GUIStyle style) => Draw("Box", position, text, null);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text, null);
		public static void DrawTexture(Rect position, Texture image) => Draw("Texture", position, null, image);

		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			Draw("TextArea", position, text, null);
			return text;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("Button", position, text, null);
			if (!enabled || click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		static void Draw(string kind, Rect rect, string text, Texture texture) =>
			record.Add(new Drawn { kind = kind, rect = rect, text = text, enabled = enabled, texture = texture?.name });
	}

	public class Drawn
	{
		public string kind, text, texture;
		public Rect rect;
		public bool enabled;

		public override string ToString() => kind + (text != null ? " \"" + text.Replace("\n", "\\n") + "\"" : "") +
			(texture != null ? " [" + texture + "]" : "") + " " + rect + (enabled ? "" : " disabled");
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}
}
