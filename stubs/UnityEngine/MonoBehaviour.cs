// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions, written for this project from
// its callers; plain, does the work the scripts rely on.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		float resumeAt = -1;
		int resumeFrame;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (waitFor != null && !waitFor.done) return false;
				return Time.frameCount >= resumeFrame && Time.time >= resumeAt;
			}
		}

		// runs the routine to its next yield
		internal void Step()
		{
			waitFor = null;
			resumeAt = -1;
			resumeFrame = Time.frameCount + 1;
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e)
				{
					Engine.Report(e, owner.GetType().Name + " coroutine");
					done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				if (done) return;
				object y = top.Current;
				if (y is IEnumerator)
				{
					stack.Push((IEnumerator)y);
					continue;
				}
				if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) waitFor = (Coroutine)y;
				return;
			}
			done = true;
		}

		internal void Stop() { done = true; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			object r = Engine.Call(this, m, null);
			return r is IEnumerator ? Begin((IEnumerator)r) : null;
		}

		Coroutine Begin(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			if (destroyed || go == null || !go.active)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.Stop();
				return c;
			}
			coroutines.Add(c);
			c.Step();
			if (c.done) coroutines.Remove(c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines) c.Stop();
			coroutines.Clear();
		}

		// before the Updates of each frame (PlayMakerFSM re-enters its start state here)
		internal virtual void HostPreUpdate() { }

		internal void RunCoroutines()
		{
			if (coroutines.Count == 0) return;
			foreach (var c in coroutines.ToArray())
			{
				if (c.done || !c.Ready) continue;
				if (destroyed || !go.active) break;
				c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
