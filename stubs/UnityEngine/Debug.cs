// Stand-in for Unity's Debug and Resources, written for this project from its callers; plain: log lines
// are printed, unloading assets frees nothing here.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Host.Print("[log] " + message); }
		public static void LogError(object message) { Host.Print("[error] " + message); }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}
}
