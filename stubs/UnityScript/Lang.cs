// Stand-in for the UnityScript runtime (UnityScript.Lang: Array, Extensions, UnityRuntimeServices),
// written for this project from its callers in the converted scripts; plain, does the work they rely on.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	// UnityScript's growable, untyped array
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public int length { get { return items.Count; } }
		public int Count { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Add(object value) { items.Add(value); }
		public void clear() { items.Clear(); }

		public IEnumerator GetEnumerator() { return new Enumerator(this); }

		internal class Enumerator : IEnumerator
		{
			readonly Array array;
			int index = -1;

			public Enumerator(Array array) { this.array = array; }
			public object Current { get { return array.items[index]; } }
			public bool MoveNext() { return ++index < array.items.Count; }
			public void Reset() { index = -1; }
			internal void Set(object value) { array.items[index] = value; }
		}
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) { return a.Length; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection)
		{
			if (collection == null) return new object[0].GetEnumerator();
			return ((IEnumerable)collection).GetEnumerator();
		}

		// writes a (possibly changed) loop value back into the collection being walked
		public static void Update(IEnumerator enumerator, object value)
		{
			var e = enumerator as Array.Enumerator;
			if (e != null) e.Set(value);
		}
	}
}
