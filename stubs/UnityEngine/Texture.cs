// Stand-in for Unity's Texture and Texture2D, written for this project from its callers; plain, does the work the
// scripts rely on. Blank placeholders: a name and a size.

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
