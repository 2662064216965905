// Stand-in for Unity's immediate-mode GUI (GUI.Button, GUI.Label, GUI.DrawTexture), written for this project from its
// callers; plain, does the work the scripts rely on. GUI space has its origin at the top left of the screen. Every
// call is recorded in Host.GUIDrawn for the screen listing.

namespace UnityEngine
{
	public class GUIRecord
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public Texture Texture;
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			Record("Button", position, text, null);
			return Released(position);
		}

		public static void Label(Rect position, string text)
		{
			Record("Label", position, text, null);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("Texture", position, null, image);
		}

		// True when the first finger is lifted this frame inside the rectangle.
		private static bool Released(Rect position)
		{
			if (Input.touchCount == 0) return false;
			Touch touch = Input.GetTouch(0);
			if (touch.phase != TouchPhase.Ended) return false;
			return position.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y));
		}

		private static void Record(string kind, Rect position, string text, Texture image)
		{
			if (Host.GUIDrawn == null) Host.GUIDrawn = new System.Collections.Generic.List<GUIRecord>();
			Host.GUIDrawn.Add(new GUIRecord { Kind = kind, Rect = position, Text = text, Texture = image });
		}
	}
}
