// Stand-in for the Unity player loop, written for this project from its callers; plain, does the work the
// scripts rely on: life cycle by name, Unity 3 activation, frames, Destroy, Instantiate, level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		static long seq;
		internal static bool building;
		internal static bool inFrame;
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static bool loading;
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static float fixedTime;

		internal static void Reset()
		{
			foreach (var go in objects) go.destroyed = true;
			foreach (var c in components) c.destroyed = true;
			objects = new List<GameObject>();
			components = new List<Component>();
			building = false;
			inFrame = false;
			pendingLevel = null;
			loading = false;
			pendingDestroys.Clear();
			fixedTime = 0;
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.go = go;
			c.order = ++seq;
			go.components.Add(c);
			components.Add(c);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && !go.isPrefab) yield return go;
		}

		// components on active scene objects
		internal static IEnumerable<Component> LiveComponents()
		{
			foreach (var c in components.ToArray())
				if (!c.destroyed && InScene(c.go)) yield return c;
		}

		internal static bool InScene(GameObject go)
		{
			return go != null && !go.destroyed && !go.isPrefab && go.activeSelf;
		}

		internal static bool Runs(GameObject go)
		{
			return InScene(go) && !building;
		}

		internal static bool TypeNamed(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
				if (t.Name == name || t.FullName == name) return true;
			return false;
		}

		// ---- reflection ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						if (found == null || m.GetParameters().Length < found.GetParameters().Length) found = m;
					}
			byName[name] = found;
			return found;
		}

		internal static object Call(object target, MethodInfo m, object value)
		{
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
				else if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
					value = Convert.ChangeType(value, pt);
				args = new object[] { value };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e, target.GetType().Name + "." + m.Name);
				return null;
			}
		}

		internal static void Report(Exception e, string where)
		{
			string frame = "";
			if (e.StackTrace != null)
			{
				var lines = e.StackTrace.Split('\n');
				frame = " " + lines[0].Trim();
			}
			Host.Print("[exception] " + where + ": " + e.GetType().Name + ": " + e.Message + frame);
		}

		// a life-cycle message to a script; an IEnumerator result runs as a coroutine
		internal static void Life(Behaviour b, string name, object value = null)
		{
			var mb = b as MonoBehaviour;
			if (mb == null) return;
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			object r = Call(mb, m, value);
			if (r is IEnumerator && !mb.destroyed && mb.go.activeSelf) mb.StartCoroutine((IEnumerator)r);
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (go == null || go.destroyed || !go.activeSelf) return false;
			bool got = false;
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name);
				if (m == null) continue;
				got = true;
				object r = Call(mb, m, value);
				if (r is IEnumerator && go.activeSelf) mb.StartCoroutine((IEnumerator)r);
			}
			return got;
		}

		// ---- activation ----

		internal static void Wake(Behaviour b)
		{
			if (b.destroyed || !Runs(b.go)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Life(b, "Awake");
			}
			if (b.enabled && !b.live && !b.destroyed && Runs(b.go))
			{
				b.live = true;
				Life(b, "OnEnable");
			}
		}

		static void Sleep(Behaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Life(b, "OnDisable");
		}

		internal static void ActivateObject(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!Runs(go)) return;
				var b = c as Behaviour;
				if (b != null) Wake(b);
			}
		}

		internal static void DeactivateObject(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null) mb.StopAllCoroutines();
				var b = c as Behaviour;
				if (b != null) Sleep(b);
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.destroyed || go.activeSelf == value) return;
			go.activeSelf = value;
			if (building || go.isPrefab) return;
			if (value) ActivateObject(go);
			else DeactivateObject(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.destroyed || !Runs(b.go)) return;
			if (b.enabled) Wake(b);
			else Sleep(b);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			// Only the first required type is added here, whereas Unity's RequireComponent can
			// name up to three types and adds each one that is missing.
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			var b = c as Behaviour;
			if (b != null && Runs(go)) Wake(b);
			return c;
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			// Outside a frame the object goes at once here, whereas Unity always delays the actual
			// destruction until after the current Update loop.
			if (t > 0 || inFrame) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else DestroyNow(obj);
		}

		/// <summary>
		/// No OnDestroy message is sent here, unlike Unity, which calls OnDestroy on a destroyed
		/// script whose object had been active.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				if (!go.isPrefab && !building) DeactivateObject(go);
				foreach (var child in go.transform.ChildList()) DestroyNow(child.gameObject);
				go.transform.DetachForDestroy();
				foreach (var c in go.components) c.destroyed = true;
				go.destroyed = true;
				return;
			}
			var comp = obj as Component;
			if (comp != null)
			{
				// A Transform is silently kept here; Unity also refuses to destroy it but logs an
				// error.
				if (comp is Transform) return;
				var mb = comp as MonoBehaviour;
				if (mb != null) mb.StopAllCoroutines();
				var b = comp as Behaviour;
				if (b != null && !building) Sleep(b);
				comp.destroyed = true;
				if (comp.go != null) comp.go.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void RunDestroys()
		{
			if (pendingDestroys.Count == 0) return;
			var due = new List<Object>();
			pendingDestroys.RemoveAll(p =>
			{
				if (p.Value > Time.time + 1e-5f) return false;
				due.Add(p.Key);
				return true;
			});
			foreach (var o in due) DestroyNow(o);
		}

		static void Compact()
		{
			if (objects.Exists(o => o.destroyed)) objects.RemoveAll(o => o.destroyed);
			if (components.Exists(c => c.destroyed)) components.RemoveAll(c => c.destroyed);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, bool setPose, Vector3 pos, Quaternion rot)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneBranch(src, null, map, made, pairs);
			root.name = src.name + "(Clone)";
			if (setPose)
			{
				root.transform.position = pos;
				root.transform.rotation = rot;
			}
			else
			{
				root.transform.position = src.transform.position;
				root.transform.rotation = src.transform.rotation;
			}
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			foreach (var p in pairs) p.Value.HostCloned(p.Key);
			if (!building)
				foreach (var go in made)
					if (Runs(go)) ActivateObject(go);
			return (Object)map[original];
		}

		static GameObject CloneBranch(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			made.Add(go);
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (var child in src.transform.ChildList())
				if (!child.gameObject.destroyed) CloneBranch(child.gameObject, go.transform, map, made, pairs);
			return go;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		static List<FieldInfo> CopiedFields(Type type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject)) continue;
				// Every instance field is copied here, including private and non-serialized ones,
				// whereas Unity's Instantiate carries over only serialized fields and leaves the
				// rest at their defaults.
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(Behaviour) && f.FieldType == typeof(bool) && f.Name != "isEnabled") continue;
					list.Add(f);
				}
			}
			fieldCache[type] = list;
			return list;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (var f in CopiedFields(from.GetType()))
			{
				if (f.IsInitOnly && !(to is Component)) continue;
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			var o = v as Object;
			if (o != null)
			{
				object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is Type) return v;
			object done;
			if (!t.IsValueType && map.TryGetValue(v, out done)) return done;
			var arr = v as Array;
			if (arr != null && arr.Rank == 1)
			{
				var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				map[v] = copy;
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (var e in (IList)v) list.Add(CopyValue(e, map));
				return list;
			}
			if (t.IsValueType)
			{
				if (t.Namespace == "UnityEngine" && t.Assembly == typeof(Object).Assembly) return v;
				if (!t.IsSerializable || IsSystem(t)) return v;
				object boxed = RuntimeHelpers.GetUninitializedObject(t);
				CopyAllFields(v, boxed, map);
				return boxed;
			}
			if (IsSystem(t)) return v;
			if (t.IsSerializable || t.Assembly == typeof(Object).Assembly)
			{
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = copy;
				CopyAllFields(v, copy, map);
				return copy;
			}
			return v;
		}

		static bool IsSystem(Type t)
		{
			return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."));
		}

		static void CopyAllFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		// ---- Find ----

		internal static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			var parts = path.Trim('/').Split('/');
			string last = parts[parts.Length - 1];
			foreach (var go in SceneObjects())
			{
				if (!go.activeSelf || go.name != last) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.gameObject.name == parts[i];
				}
				if (ok && rooted && t.parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}

		// ---- frames ----

		// the scripts live when a pass begins: one switched on during the pass waits for the next
		static List<MonoBehaviour> LiveScripts()
		{
			var live = new List<MonoBehaviour>();
			foreach (var c in components)
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.live && !mb.destroyed && Runs(mb.go)) live.Add(mb);
			}
			return live;
		}

		static void RunStarts()
		{
			for (int round = 0; round < 20; round++)
			{
				bool any = false;
				foreach (var mb in LiveScripts())
				{
					if (mb.started || !mb.live || !Runs(mb.go)) continue;
					any = true;
					mb.started = true;
					Life(mb, "Start");
				}
				if (!any) break;
			}
		}

		static void Each(string message)
		{
			foreach (var mb in LiveScripts())
			{
				if (!mb.live || mb.destroyed || !Runs(mb.go)) continue;
				if (!mb.started)
				{
					if (message != "Update") continue;
					mb.started = true;
					Life(mb, "Start");
					if (!mb.live || mb.destroyed || !Runs(mb.go)) continue;
				}
				Life(mb, message);
			}
		}

		internal static void Frame()
		{
			inFrame = true;
			try
			{
				float dt = Time.step * Time.timeScale;
				Time.deltaTime = dt;
				Time.time += dt;
				Time.frameCount++;
				Time.realTime += Time.step;
				Input.BeginFrame();

				RunStarts();
				foreach (var mb in LiveScripts()) mb.HostPreUpdate();

				while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
				{
					fixedTime += Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Each("FixedUpdate");
					Time.deltaTime = dt;
				}

				Each("Update");

				foreach (var c in components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && Runs(mb.go)) mb.RunCoroutines();
				}

				Each("LateUpdate");

				foreach (var c in LiveComponents())
					if (!c.destroyed && Runs(c.go)) c.HostFrame(dt);

				Host.GUIDrawn = new List<GUIRecord>();
				// OnGUI runs once per frame here, while Unity calls it several times a frame, for
				// layout, repaint and each input event.
				Each("OnGUI");

				RunDestroys();
				Input.EndFrame();
			}
			finally
			{
				inFrame = false;
			}
			Compact();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		// ---- levels ----

		internal static void LoadLevel(string name)
		{
			if (inFrame || loading)
			{
				pendingLevel = name;
				return;
			}
			Action build;
			if (!levels.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' is not registered");
				return;
			}
			loading = true;
			try
			{
				foreach (var c in components.ToArray())
				{
					var b = c as Behaviour;
					// Scripts of the old scene get OnDisable but never OnDestroy here, unlike
					// Unity, which sends both when a level replaces the scene.
					if (b != null && !b.destroyed && b.live && !b.go.isPrefab) Sleep(b);
				}
				foreach (var go in objects)
					if (!go.isPrefab)
					{
						foreach (var c in go.components)
						{
							var mb = c as MonoBehaviour;
							if (mb != null) mb.StopAllCoroutines();
							c.destroyed = true;
						}
						go.transform.DetachForDestroy();
						go.destroyed = true;
					}
				pendingDestroys.Clear();
				Compact();
				Host.Print("[level] " + name);
				building = true;
				try { build(); }
				finally { building = false; }
				foreach (var c in components.ToArray())
				{
					var b = c as Behaviour;
					if (b != null && Runs(b.go)) Wake(b);
				}
			}
			finally
			{
				loading = false;
			}
		}

		internal static void ApplicationPause(bool paused)
		{
			foreach (var mb in LiveScripts())
				if (mb.live && Runs(mb.go)) Life(mb, "OnApplicationPause", paused);
		}

		internal static void MakePrefab(GameObject go)
		{
			if (!go.isPrefab && !building && go.activeSelf && !go.destroyed) DeactivateObject(go);
			go.isPrefab = true;
			foreach (var c in go.transform.ChildList()) MakePrefab(c.gameObject);
		}
	}
}
