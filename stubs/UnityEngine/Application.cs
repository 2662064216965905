// Stand-in for Unity's Application, written for this project from its callers; plain: levels the host
// registered, Quit and OpenURL printed, the platform is an Android phone.
namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isLoadingLevel { get { return Engine.loading || Engine.pendingLevel != null; } }

		// during a frame it happens at the end of that frame, else at once
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit()
		{
			Host.Print("[quit]");
			Host.QuitRequested = true;
		}

		public static void OpenURL(string url) { Host.Print("[url] " + url); }
	}
}
