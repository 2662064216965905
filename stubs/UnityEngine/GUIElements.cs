// Stand-in for Unity's GUITexture and GUIText (the Unity 3 screen-space elements), written for this project from
// their callers; plain, does the work the scripts rely on. A GUITexture's screen rectangle is its transform position
// as a fraction of the screen plus its pixelInset (screen pixels, origin bottom left).

namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
