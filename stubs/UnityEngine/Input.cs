// Stand-in for Unity's Input on a phone, written for this project from its callers; plain: the fingers the
// host puts down, moves and lifts become touches (the first one also acts as the mouse), keys released
// this frame answer GetKeyUp.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// This stub never assigns Canceled, so a touch here only ends through Ended, whereas Unity can
	/// report a touch as Canceled.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27, Menu = 319 }

	/// <summary>
	/// Unlike Unity's Touch, this one has no deltaTime member.
	/// </summary>
	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		enum Change { Down, Move, Up }

		class Finger
		{
			public int id;
			public Vector2 pos, delta;
			public TouchPhase phase;
			public int tapCount;
			public bool present;
			public readonly Queue<KeyValuePair<Change, Vector2>> queue = new Queue<KeyValuePair<Change, Vector2>>();
		}

		static readonly List<Finger> fingers = new List<Finger>();
		static readonly List<KeyCode> queuedKeys = new List<KeyCode>();
		static readonly List<KeyCode> keysUp = new List<KeyCode>();
		static Touch[] current = new Touch[0];
		static float lastBeganTime = -100;
		static Vector2 lastBeganPos;
		static int lastTapCount;
		static Vector3 mousePos;

		internal static void Reset()
		{
			fingers.Clear();
			queuedKeys.Clear();
			keysUp.Clear();
			current = new Touch[0];
			lastBeganTime = -100;
			lastTapCount = 0;
			mousePos = Vector3.zero;
		}

		static Finger Get(int id)
		{
			foreach (var f in fingers)
				if (f.id == id) return f;
			var n = new Finger { id = id };
			fingers.Add(n);
			return n;
		}

		internal static void Queue(int finger, int change, float x, float y)
		{
			Get(finger).queue.Enqueue(new KeyValuePair<Change, Vector2>((Change)change, new Vector2(x, y)));
		}
		internal static void QueueKeyUp(KeyCode key) { queuedKeys.Add(key); }

		internal static void BeginFrame()
		{
			keysUp.Clear();
			keysUp.AddRange(queuedKeys);
			queuedKeys.Clear();
			foreach (var f in fingers)
			{
				f.delta = Vector2.zero;
				if (f.queue.Count == 0)
				{
					if (f.present) f.phase = TouchPhase.Stationary;
					continue;
				}
				var ch = f.queue.Dequeue();
				Vector2 p = ch.Value;
				switch (ch.Key)
				{
				case Change.Down:
					if (f.present)
					{
						f.delta = p - f.pos;
						f.pos = p;
						f.phase = TouchPhase.Moved;
						break;
					}
					f.present = true;
					f.pos = p;
					f.phase = TouchPhase.Began;
					if (Time.realTime - lastBeganTime <= 0.5f + 1e-4f && Vector2.Distance(p, lastBeganPos) <= 50f) f.tapCount = lastTapCount + 1;
					else f.tapCount = 1;
					lastBeganTime = Time.realTime;
					lastBeganPos = p;
					lastTapCount = f.tapCount;
					break;
				case Change.Move:
					if (!f.present) break;
					f.delta = p - f.pos;
					f.pos = p;
					f.phase = TouchPhase.Moved;
					break;
				case Change.Up:
					if (f.present) f.phase = TouchPhase.Ended;
					break;
				}
			}
			var list = new List<Touch>();
			foreach (var f in fingers)
				if (f.present)
					list.Add(new Touch { fingerId = f.id, position = f.pos, deltaPosition = f.delta, tapCount = f.tapCount, phase = f.phase });
			current = list.ToArray();
			if (current.Length > 0) mousePos = new Vector3(current[0].position.x, current[0].position.y, 0);
		}

		internal static void EndFrame()
		{
			foreach (var f in fingers)
				if (f.present && f.phase == TouchPhase.Ended) f.present = false;
			fingers.RemoveAll(f => !f.present && f.queue.Count == 0);
		}

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static Vector3 mousePosition { get { return mousePos; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { return button == 0 && current.Length > 0 && current[0].phase != TouchPhase.Ended; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Ended; }

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}
}
