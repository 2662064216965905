// The host's side of the Unity stand-in (not part of Unity): what the example program and the tests use to
// build levels, run frames, touch the screen and read what was shown. Written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> Print = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		public static List<GUIRecord> GUIDrawn = new List<GUIRecord>();

		public static string PrefsFile
		{
			get { return PlayerPrefs.File; }
			set { PlayerPrefs.File = value; }
		}

		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.All; } }
		public static IEnumerable<GameObject> SceneObjects { get { return Engine.SceneObjects(); } }

		public static void RegisterLevel(string name, Action build) { Engine.levels[name] = build; }

		public static void Start(string level)
		{
			Engine.pendingLevel = null;
			Engine.LoadLevel(level);
		}

		public static void Frame() { Engine.Frame(); }

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Engine.Frame();
		}

		public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds * 30 - 1e-4)); }

		public static void FingerDown(int finger, float x, float y) { Input.Queue(finger, 0, x, y); }
		public static void FingerMove(int finger, float x, float y) { Input.Queue(finger, 1, x, y); }
		public static void FingerUp(int finger) { Input.Queue(finger, 2, 0, 0); }
		public static void KeyUp(KeyCode key) { Input.QueueKeyUp(key); }

		public static void ApplicationPause(bool paused) { Engine.ApplicationPause(paused); }

		public static GameObject Prefab(GameObject go)
		{
			Engine.MakePrefab(go);
			return go;
		}

		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Random.seed = 0;
			QuitRequested = false;
			GUIDrawn = new List<GUIRecord>();
		}
	}
}
