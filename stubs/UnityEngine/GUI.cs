// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUIStyle, GUIUtility), GL, GUITexture,
// GUIText and Font. Nothing is drawn: a button answers a click the host made (Host.ClickGui), a
// text field the text the host typed (Host.EditGui); the rest keep their values.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft, MiddleRight,
	}

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
	}

	public static class GUI
	{
		internal static List<string> clicks = new List<string>();
		internal static List<KeyValuePair<string, string>> edits = new List<KeyValuePair<string, string>>();
		static List<string> shownClicks = new List<string>();
		static List<KeyValuePair<string, string>> shownEdits = new List<KeyValuePair<string, string>>();

		// The host's clicks and edits count in the next OnGUI pass only.
		internal static void begin()
		{
			shownClicks = clicks;
			clicks = new List<string>();
			shownEdits = edits;
			edits = new List<KeyValuePair<string, string>>();
		}

		internal static void end()
		{
			shownClicks.Clear();
			shownEdits.Clear();
		}

		internal static void clear()
		{
			clicks.Clear();
			edits.Clear();
			end();
		}

		/// <summary>True once for a caption the host clicked before this frame.</summary>
		public static bool Button(Rect position, string text)
		{
			return shownClicks.Remove(text);
		}

		public static string TextField(Rect position, string text)
		{
			int i = shownEdits.FindIndex(e => e.Key == text);
			if (i < 0)
			{
				return text;
			}
			string typed = shownEdits[i].Value;
			shownEdits.RemoveAt(i);
			return typed;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return value;
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			return value;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
		}
	}

	public static class GL
	{
		public const int LINES = 1;

		public static void Begin(int mode)
		{
		}

		public static void End()
		{
		}

		public static void Color(Color c)
		{
		}

		public static void Vertex(Vector3 v)
		{
		}
	}

	public class Font : Object
	{
		public Material material { get; set; }
	}

	public sealed class GUITexture : Behaviour
	{
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public Texture texture { get; set; }
	}

	public sealed class GUIText : Behaviour
	{
		Material materialField;

		public string text { get; set; } = "";
		public Font font { get; set; }
		public Vector2 pixelOffset { get; set; }

		/// <summary>Made on first use (a copy of the font's material, if any).</summary>
		public Material material
		{
			get
			{
				if (materialField == null)
				{
					materialField = font != null && font.material != null ? new Material(font.material) : new Material("GUI/Text Shader");
				}
				return materialField;
			}
			set { materialField = value; }
		}
	}
}
