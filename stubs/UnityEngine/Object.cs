// Stand-in for Unity's Object, GameObject and Component, written for this project from its callers;
// plain, does the work the scripts rely on (Unity 3 activation, Find, SendMessage, Destroy, Instantiate).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		internal bool Alive { get { return !destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns only the name, where Unity's ToString also appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, true, position, rotation); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var c in Engine.LiveComponents())
				if (type.IsInstanceOfType(c)) list.Add(c);
			if (type == typeof(GameObject) || type.IsSubclassOf(typeof(GameObject)))
				foreach (var go in Engine.SceneObjects())
					if (go.active) list.Add(go);
			return list.ToArray();
		}
	}

	public partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		Transform trans;

		/// <summary>
		/// Tag and layer take any value here, where Unity rejects a tag not defined in the project
		/// and a layer outside 0 to 31.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			trans = new Transform();
			Engine.Attach(this, trans);
		}

		public Transform transform { get { return trans; } }

		// Unity 3: switches only this object; a parent's activity does not matter
		public bool active
		{
			get { return activeSelf && !destroyed; }
			set { Engine.SetActive(this, value); }
		}

		public void SetActiveRecursively(bool state)
		{
			if (state)
			{
				foreach (var c in trans.ChildList()) c.gameObject.SetActiveRecursively(true);
				active = true;
			}
			else
			{
				active = false;
				foreach (var c in trans.ChildList()) c.gameObject.SetActiveRecursively(false);
			}
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(string type)
		{
			foreach (var c in components)
				if (!c.destroyed && Engine.TypeNamed(c.GetType(), type)) return c;
			return null;
		}

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

		public static GameObject Find(string name) { return Engine.Find(name); }
		/// <summary>
		/// Any tag, defined or not, is searched here and gives null, or an empty array below, when
		/// nothing matches, where Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in Engine.SceneObjects())
				if (go.active && go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var go in Engine.SceneObjects())
				if (go.active && go.tag == tag) list.Add(go);
			return list.ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool got = Engine.Send(this, methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			bool got = false;
			for (Transform t = trans; t != null; t = t.parent)
				got |= Engine.Send(t.gameObject, methodName, null);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver on " + name);
		}
	}

	public partial class Component : Object
	{
		internal GameObject go;
		internal long order;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }

		// called once per frame, after LateUpdate, for every component on an active scene object
		internal virtual void HostFrame(float dt) { }
		// called on a fresh clone after its fields were copied from the original and remapped into the clone
		internal virtual void HostCloned(Component original) { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// Only one required type is held here, where Unity's attribute also has m_Type1 and
		/// m_Type2, with two- and three-type constructors.
		/// </summary>
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
