// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is drawn; each frame's labels,
// buttons and textures are recorded with their rects, and GUI.Button answers a click that the
// host delivered inside its rect this frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter }
	public enum ScaleMode { ScaleToFit }
	public enum EventType { Repaint }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current = new Event ();
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public Font font;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle ();
	}

	/// <summary>One thing a frame's OnGUI drew: "label", "button", "texture" or "glyph".</summary>
	public class GuiItem
	{
		public string kind;
		public Rect rect;
		public string text;
		public Texture texture;
		/// <summary>For a glyph, the atlas cell drawn.</summary>
		public Rect cell;
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin ();
		/// <summary>What the last whole frame drew.</summary>
		public static List<GuiItem> drawn = new List<GuiItem> ();
		static List<GuiItem> drawing = new List<GuiItem> ();
		/// <summary>A click the host delivers in the next frame, in GUI coordinates.</summary>
		public static Vector2? click;

		static void Add (string kind, Rect r, string text, Texture t)
		{
			GuiItem i = new GuiItem ();
			i.kind = kind;
			i.rect = r;
			i.text = text;
			i.texture = t;
			drawing.Add (i);
		}

		public static bool Button (Rect position, Texture image, GUIStyle style)
		{
			Add ("button", position, image == null ? "" : image.name, image);
			if (click.HasValue && position.Contains (click.Value)) {
				click = null;
				return true;
			}
			return false;
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Add ("label", position, text, null);
		}

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Add ("texture", position, image == null ? "" : image.name, image);
		}

		public static void DrawTextureWithTexCoords (Rect position, Texture image, Rect texCoords, bool alphaBlend)
		{
			Add ("glyph", position, image == null ? "" : image.name, image);
			drawing [drawing.Count - 1].cell = texCoords;
		}

		internal static void BeginFrame ()
		{
			drawing = new List<GuiItem> ();
		}

		internal static void EndFrame ()
		{
			drawn = drawing;
			click = null;
		}
	}
}
