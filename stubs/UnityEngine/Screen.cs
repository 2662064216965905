// Stand-in for Unity's Screen, written for this project from its callers; plain: the 800 x 480 design size.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}
}
