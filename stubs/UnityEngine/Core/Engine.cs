// Stand-in for Unity's engine loop: object registry, lifecycle messages, frames, end-of-frame Destroy and scene loads, prefabs, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal interface IEngineTick { void EngineTick(); }

	internal static class GuiRecorder
	{
		internal static Component current;
		internal static readonly Dictionary<Component, List<string>> labels = new Dictionary<Component, List<string>>();

		internal static void Label(string text)
		{
			if (current == null) return;
			if (!labels.TryGetValue(current, out List<string> list)) labels[current] = list = new List<string>();
			list.Add(text);
		}
	}
}

namespace UnityEngine.StandIn
{
	/// <summary>The host's handle on the engine stand-in: scenes, prefabs, frames.</summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> pendingAwake = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferDepth, assetDepth;
		static string pendingScene;

		public static int FrameCount { get; private set; }
		public static string CurrentScene { get; private set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		public static IEnumerable<GameObject> AllObjects() { return LiveObjects(); }

		internal static GameObject[] LiveObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

		public static IReadOnlyList<string> GuiLabels(Component c) { return GuiRecorder.labels.TryGetValue(c, out List<string> l) ? l : new List<string>(); }

		/// <summary>Loads the registered prefab at a Resources path ("Prefabs/..."), built once as an asset that no lifecycle runs on.</summary>
		public static GameObject LoadPrefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject go) && go != null) return go;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			assetDepth++;
			try { go = build(); }
			finally { assetDepth--; }
			prefabs[path] = go;
			return go;
		}

		/// <summary>Runs code that creates objects as a scene load does: every Awake comes after all of them exist.</summary>
		public static void Build(Action build)
		{
			deferDepth++;
			try { build(); }
			finally { if (--deferDepth == 0) FlushAwake(); }
		}

		internal static void Register(GameObject go, Transform t)
		{
			t.owner = go;
			t.awoken = true;
			go.SetTransform(t);
			go.components.Add(t);
			if (assetDepth > 0) { go.isAsset = true; return; }
			objects.Add(go);
			if (deferDepth > 0) pendingAwake.Add(go);
		}

		static void FlushAwake()
		{
			GameObject[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (GameObject go in list)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.awoken && !c.destroyed) Awaken(c);
		}

		static bool Pending(GameObject go) { return go.isAsset || pendingAwake.Contains(go); }

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.transform is RectTransform)) return ReplaceTransform(go);
				return go.transform;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (!Pending(go) && go.activeInHierarchy) Awaken(c);
			return c;
		}

		static RectTransform ReplaceTransform(GameObject go)
		{
			Transform old = go.transform;
			var rt = new RectTransform { owner = go, awoken = true, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
			rt.parentValue = old.parentValue;
			if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = rt;
			foreach (Transform c in old.children) { c.parentValue = rt; rt.children.Add(c); }
			go.components[go.components.IndexOf(old)] = rt;
			go.SetTransform(rt);
			old.destroyed = true;
			return rt;
		}

		static bool Enabled(Component c) { return !(c is Behaviour b) || b.enabledValue; }

		static void Awaken(Component c)
		{
			c.awoken = true;
			Send(c, "Awake", null, false);
			if (!c.destroyed && Enabled(c) && c.owner.activeInHierarchy) Send(c, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (Pending(go)) return;
			Walk(go, was);
		}

		static void Walk(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (was == now) return;
			foreach (Component c in g.components.ToArray())
			{
				if (c.destroyed) continue;
				if (now)
				{
					if (!c.awoken) Awaken(c);
					else if (Enabled(c)) Send(c, "OnEnable", null, false);
				}
				else
				{
					if (c.awoken && Enabled(c)) Send(c, "OnDisable", null, false);
					foreach (Coroutine co in c.coroutines.ToArray()) co.Stop();
				}
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject.activeSelfValue) Walk(t.gameObject, was);
		}

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + ":" + name + ":" + withArg;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
				if (ms.Length == 0) continue;
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms[0];
				break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message method by name on one component; false when it has none.</summary>
		internal static bool Send(Component c, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(c.GetType(), name, withArg);
			if (m == null) return false;
			Invoke(c, m, arg);
			return true;
		}

		static object Invoke(Component c, MethodInfo m, object arg)
		{
			object result = null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				result = m.Invoke(c, args);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); }
			// Any message method that returns an IEnumerator is started as a coroutine here,
			// including Update and Awake, unlike Unity, which runs only some messages, such as
			// Start, as coroutines and does not run Update or Awake that way.
			if (result is IEnumerator routine && c is MonoBehaviour mb && m.Name != "StartCoroutine")
			{
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) return result;
				return Coroutine.Start(mb, routine);
			}
			return result;
		}

		static Component[] LiveComponents()
		{
			var list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (!c.destroyed) list.Add(c);
			return list.ToArray();
		}

		static void Phase(string name)
		{
			foreach (Component c in LiveComponents())
				if (c.started && c is Behaviour b && b.isActiveAndEnabled) Send(c, name, null, false);
		}

		/// <summary>Runs one frame: Start, FixedUpdate, physics, Update, coroutines, ticks, OnGUI, end of frame.</summary>
		public static void Step()
		{
			FrameCount++;
			Time.Advance();
			Input.BeginFrame();
			foreach (Component c in LiveComponents())
				if (!c.started && c.awoken && c is Behaviour b && b.isActiveAndEnabled) { c.started = true; Send(c, "Start", null, false); }
			// FixedUpdate and then Physics2D.Step run exactly once per Step here, unlike Unity,
			// where FixedUpdate and the physics step follow a fixed timestep and so can run zero,
			// one or several times in a frame.
			Phase("FixedUpdate");
			Physics2D.Step();
			// No LateUpdate phase follows Update here, so LateUpdate methods are never called,
			// unlike Unity, which calls LateUpdate on enabled behaviours after every Update.
			Phase("Update");
			Coroutine.ResumeAll();
			foreach (Component c in LiveComponents())
				if (c is IEngineTick tick && (!(c is Behaviour b) || b.isActiveAndEnabled)) tick.EngineTick();
			GuiRecorder.labels.Clear();
			// OnGUI is sent once per frame here, with labels recorded for GuiLabels, unlike Unity,
			// which calls OnGUI once per GUI event and so can call it several times in a frame.
			foreach (Component c in LiveComponents())
				if (c.started && c is Behaviour b && b.isActiveAndEnabled && FindMethod(c.GetType(), "OnGUI", false) != null)
				{
					GuiRecorder.current = c;
					Send(c, "OnGUI", null, false);
					GuiRecorder.current = null;
				}
			EndOfFrame();
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }

		static void EndOfFrame()
		{
			foreach (var entry in destroyQueue.ToArray())
				if (entry.Value <= Time.time + 1e-4f) { destroyQueue.Remove(entry); DestroyNow(entry.Key); }
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadSceneNow(name);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				bool was = go.activeInHierarchy;
				DestroyTree(go, was);
				Transform p = go.transform.parentValue;
				if (p != null) p.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c)
			{
				DestroyComponent(c, c.owner.activeInHierarchy);
				c.owner.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go, bool active)
		{
			foreach (Transform t in go.transform.children.ToArray())
				DestroyTree(t.gameObject, active && t.gameObject.activeSelfValue);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c.awoken && active && Enabled(c)) Send(c, "OnDisable", null, false);
			if (c.awoken && !(c is Transform)) Send(c, "OnDestroy", null, false);
			foreach (Coroutine co in c.coroutines.ToArray()) co.Stop();
			c.destroyed = true;
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Unloads the scene's objects (DontDestroyOnLoad ones stay) and runs the builder registered for the name.</summary>
		public static void LoadSceneNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			foreach (GameObject go in LiveObjects())
				if (go.transform.parentValue == null && !go.dontDestroyOnLoad && !go.destroyed) DestroyNow(go);
			destroyQueue.RemoveAll(e => e.Key.destroyed);
			CurrentScene = name;
			Build(build);
		}

		/// <summary>Drops every object, queued work and the clock, as a fresh start of the program would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in LiveObjects())
				if (go.transform.parentValue == null && !go.destroyed) DestroyNow(go);
			objects.Clear();
			pendingAwake.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			CurrentScene = null;
			FrameCount = 0;
			Time.Reset();
			Input.Reset();
			Coroutine.Reset();
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = null;
			deferDepth++;
			try
			{
				copy = CloneTree(source, map, pairs);
				foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), typeof(Component), map);
				copy.name = source.name + "(Clone)";
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { if (--deferDepth == 0) FlushAwake(); }
			return original is Component ? map[original] : copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.activeSelfValue = src.activeSelfValue;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component n = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) { n.owner = go; go.components.Add(n); }
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.children)
			{
				if (child.destroyed) continue;
				GameObject cc = CloneTree(child.gameObject, map, pairs);
				cc.transform.parentValue = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static bool IsStub(Type t) { return t.Assembly == typeof(Engine).Assembly; }

		static void CopyFields(object src, object dst, Type type, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					bool copy = IsStub(t) || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && Serializable(f.FieldType));
					if (copy) f.SetValue(dst, CloneValue(f.GetValue(src), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsStub(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CloneValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
			if (v is Events.UnityEventBase e) return e.CloneForInstantiate(x => x != null && map.TryGetValue(x, out Object mx) ? mx : x);
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(CloneValue(x, map));
				return n;
			}
			if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var n = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry x in d) n[x.Key] = CloneValue(x.Value, map);
				return n;
			}
			if (!t.IsValueType && !IsStub(t) && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, t, typeof(object), map);
				return n;
			}
			return v;
		}
	}
}
