// Stand-in for Unity's Time, written for this project from its callers; plain: a fixed 1/30 s frame
// step scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float step = 1f / 30f;
		internal static float realTime;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float timeScale { get; set; }
		public static int frameCount { get; internal set; }

		static Time() { Reset(); }

		internal static void Reset()
		{
			time = 0;
			deltaTime = step;
			fixedDeltaTime = 0.02f;
			timeScale = 1;
			frameCount = 0;
			realTime = 0;
		}
	}
}
