// Stand-in for the Unity engine: the immediate-mode GUI, GUI text, textures and sound. Nothing is
// rendered or heard: what is drawn and played is recorded for the host.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		public Texture (string name) { this.name = name; }
	}

	public class GUIStyle {
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle();
		public GUIStyle[] customStyles;
	}

	// Its transform's x and y are fractions of the screen.
	public class GUIText : Component {
		public string text;
		public int fontSize;
	}

	public class GUITexture : Component { }

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	// GUI y runs down from the top of the screen.
	public static class GUI {
		public struct Drawn {
			public string kind, text;
			public Rect rect;
		}

		// What the last OnGUI pass drew.
		public static List<Drawn> drawn = new List<Drawn>();
		static Stack<Vector3> groups = new Stack<Vector3>();
		static Vector3 offset;
		static bool clicked;

		internal static void Begin () {
			drawn.Clear();
			groups.Clear();
			offset = Vector3.zero;
			clicked = false;
		}

		static Rect Draw (string kind, Rect r, string text) {
			r.x += offset.x;
			r.y += offset.y;
			drawn.Add(new Drawn { kind = kind, text = text, rect = r });
			return r;
		}

		public static void Box (Rect position, string text, GUIStyle style) { Draw("box", position, text); }
		public static void Label (Rect position, string text, GUIStyle style) { Draw("label", position, text); }
		public static void DrawTexture (Rect position, Texture image) { Draw("texture", position, image.name); }
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static bool Button (Rect position, Texture image, GUIStyle style) { return Button(position, image.name); }
		public static bool Button (Rect position, string text, GUIStyle style) { return Button(position, text); }

		// True in the frame in which Fire1 went down inside it; the first button hit takes the click.
		public static bool Button (Rect position, string text) {
			Rect r = Draw("button", position, text);
			if (clicked || !Input.GetButtonDown("Fire1") || !r.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) return false;
			return clicked = true;
		}

		public static void BeginGroup (Rect position) {
			groups.Push(offset);
			offset = offset + new Vector3(position.x, position.y, 0);
		}

		public static void EndGroup () {
			if (groups.Count > 0) offset = groups.Pop();
			else Debug.LogError("GUI Error: EndGroup without BeginGroup");
		}
	}
}
