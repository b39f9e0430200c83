// Outside Unity's API: the host's part of the Unity engine stand-in, for the example and the tests.
// RunFrame runs one frame; Reset clears all engine state, calling every stand-in class's `internal static void Clear()`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		public static bool isPlaying = true;
		public static bool isEditor;
		public static string loadedScene { get; internal set; }
		public static bool quitRequested { get; internal set; }
		public static Exception lastException { get; private set; }
		// outside Unity's API: the build's scene list, which the host gives (a scene's index there is its build index)
		public static string[] buildScenes = new string[0];
		// outside Unity's API: the text drawn in the last frame's Repaint pass (the stand-in's screen)
		public static readonly List<string> drawnText = new List<string>();
		internal static string pendingScene;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void RunFrame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.fixedTime = Time.time;
			Time.frameCount++;
			drawnText.Clear();
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!Live(mb) || mb.started) continue;
				mb.started = true;
				if (Call(mb, "Start") is IEnumerator routine) StartRoutine(mb, routine);
			}
			// No FixedUpdate pass runs in this stub, unlike Unity. Time.fixedTime simply follows
			// Time.time.
			Pass("Update");
			StepRoutines(false);
			Pass("LateUpdate");
			Event.current.type = EventType.Layout;
			Pass("OnGUI");
			Event.current.type = EventType.Repaint;
			Pass("OnGUI");
			StepRoutines(true);
			while (true)
			{
				int i = pendingDestroys.FindIndex(p => p.Value <= Time.time);
				if (i < 0) break;
				Object o = pendingDestroys[i].Key;
				pendingDestroys.RemoveAt(i);
				DestroyNow(o);
			}
			Input.EndFrame();
			GUILayout.pressedButtons.Clear();
			if (pendingScene != null) LoadScene();
		}

		// The load of the frame's requested scene: the objects not kept are destroyed, then the live scripts hear of it.
		static void LoadScene()
		{
			// Nothing of the new scene is built here, unlike Unity. The stub only destroys the old
			// root objects that are not kept and then sends OnLevelWasLoaded with the build index,
			// so the host must add the new scene's objects itself.
			loadedScene = pendingScene;
			pendingScene = null;
			foreach (GameObject g in scene.ToArray())
			{
				if (!g.destroyed && !g.keptOnLoad && g.transform.parentValue == null) DestroyNow(g);
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Live(mb)) SendWith(mb, "OnLevelWasLoaded", Array.IndexOf(buildScenes, loadedScene));
			}
		}

		public static void RegisterResource(string path, Object asset)
		{
			resources[path] = asset;
			GameObject g = asset as GameObject ?? (asset as Component)?.gameObject;
			if (g != null) MakeAsset(g);
		}

		public static GameObject NewAsset(string name)
		{
			GameObject g = new GameObject(name);
			MakeAsset(g);
			return g;
		}

		public static void Reset()
		{
			foreach (GameObject g in scene) MarkDestroyed(g);
			foreach (Object o in resources.Values)
			{
				GameObject g = o as GameObject ?? (o as Component)?.gameObject;
				if (g != null) DestroyTreeMark(g);
				else o.destroyed = true;
			}
			scene.Clear();
			behaviours.Clear();
			resources.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			PlayerPrefs.store.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.fixedTime = 0f;
			Time.fixedDeltaTime = 0.02f;
			Time.frameCount = 0;
			Random.seed = 0;
			loadedScene = null;
			pendingScene = null;
			buildScenes = new string[0];
			drawnText.Clear();
			quitRequested = false;
			lastException = null;
			isPlaying = true;
			isEditor = false;
			foreach (Type t in typeof(StandIn).Assembly.GetTypes())
			{
				t.GetMethod("Clear", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null)?.Invoke(null, null);
			}
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
		}

		static void DestroyTreeMark(GameObject g)
		{
			MarkDestroyed(g);
			foreach (Transform t in g.transform.children) DestroyTreeMark(t.gameObject);
		}

		static void MakeAsset(GameObject g)
		{
			g.isAsset = true;
			scene.Remove(g);
			foreach (Component c in g.components)
			{
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			foreach (Transform t in g.transform.children) MakeAsset(t.gameObject);
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.isEnabled && mb.go.activeInHierarchy;
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Live(mb) && mb.started) Call(mb, message);
			}
		}

		internal static void Send(Object o, string message)
		{
			Call(o, message);
		}

		internal static bool SendWith(Object o, string message, object value)
		{
			MethodInfo none = Find(o.GetType(), message, 0);
			MethodInfo one = Find(o.GetType(), message, 1);
			if (one != null && (value == null ? none == null : one.GetParameters()[0].ParameterType.IsInstanceOfType(value))) Call(o, one, new object[] { value });
			else if (none != null) Call(o, none, null);
			else return false;
			return true;
		}

		static object Call(Object o, string message)
		{
			MethodInfo m = Find(o.GetType(), message, 0);
			return m == null ? null : Call(o, m, null);
		}

		static object Call(Object o, MethodInfo m, object[] args)
		{
			if (args != null && args[0] == null && m.GetParameters()[0].ParameterType.IsValueType)
			{
				args[0] = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
			}
			try
			{
				return m.Invoke(o, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static void Report(Exception e)
		{
			lastException = e;
			Debug.LogException(e);
		}

		static MethodInfo Find(Type type, string message, int argc)
		{
			string key = type.AssemblyQualifiedName + "|" + message + "|" + argc;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			if (typeof(MonoBehaviour).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc)
						{
							found = m;
							break;
						}
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static void Wake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Send(c, "Awake");
			if (c is Behaviour b && b.isEnabled && !c.destroyed && c.go.activeInHierarchy) Send(c, "OnEnable");
		}

		static void WakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Wake(c);
			foreach (Transform t in g.transform.children.ToArray()) WakeTree(t.gameObject);
		}

		internal static void ActivationChanged(GameObject g, bool active)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c.destroyed) continue;
				if (active)
				{
					if (!c.awoken) Wake(c);
					else if (c is Behaviour b && b.isEnabled) Send(c, "OnEnable");
				}
				else
				{
					if (c.awoken && c is Behaviour b && b.isEnabled) Send(c, "OnDisable");
					if (c is MonoBehaviour mb) StopRoutines(mb);
				}
			}
			foreach (Transform t in g.transform.children.ToArray())
			{
				if (t.gameObject.activeSelfValue) ActivationChanged(t.gameObject, active);
			}
		}

		internal static void ParentChanged(GameObject g, bool wasActive)
		{
			Transform p = g.transform.parentValue;
			if (p != null && p.gameObject.isAsset && !g.isAsset) MakeAsset(g);
			else if (!g.isAsset && wasActive != g.activeInHierarchy) ActivationChanged(g, !wasActive);
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject g in scene.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components)
				{
					if (type.IsInstanceOfType(c)) yield return c;
				}
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				DestroyTree(g);
				Transform p = g.transform.parentValue;
				if (p != null) p.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored here. Unity also refuses to destroy
				// it, but logs an error.
				if (c is Transform) return;
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else
			{
				Send(o, "OnDisable");
				Send(o, "OnDestroy");
				o.destroyed = true;
			}
		}

		// Every component of the object gets its calls while its siblings still exist, as in Unity.
		static void DestroyTree(GameObject g)
		{
			Component[] all = g.components.ToArray();
			foreach (Component c in all) Farewell(c);
			foreach (Component c in all) Drop(c);
			foreach (Transform t in g.transform.children.ToArray()) DestroyTree(t.gameObject);
			g.destroyed = true;
			scene.Remove(g);
		}

		static void DestroyComponent(Component c)
		{
			Farewell(c);
			Drop(c);
		}

		static void Farewell(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken && c is Behaviour b && b.isEnabled && c.go.activeInHierarchy) Send(c, "OnDisable");
			if (c.awoken) Send(c, "OnDestroy");
		}

		static void Drop(Component c)
		{
			if (c.destroyed) return;
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				behaviours.Remove(mb);
				StopRoutines(mb);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void StopRoutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner != mb) continue;
				co.done = true;
				coroutines.Remove(co);
			}
		}

		static void StepRoutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				object w = co.waitFor;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.waitUntil;
				else ready = Time.frameCount >= co.waitFrame;
				if (ready) Step(co);
			}
		}

		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					break;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitFor = y;
				co.waitFrame = Time.frameCount + 1;
				if (y is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		internal static Object Clone(Object original)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Dictionary<Object, Object> single = new Dictionary<Object, Object>();
				single[original] = copy;
				CopyFields(original, copy, single);
				copy.objName = original.objName + "(Clone)";
				return copy;
			}
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			return Clone(original, src.transform.position, src.transform.rotation);
		}

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.objName = src.objName + "(Clone)";
			root.transform.localPosition = position;
			root.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			WakeTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.objName);
			if (src.transform is RectTransform) g.AddComponent<RectTransform>();
			g.transform.CopyLocal(src.transform);
			g.activeSelfValue = src.activeSelfValue;
			g.tag = src.tag;
			g.layer = src.layer;
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent != null)
			{
				g.transform.parentValue = parent;
				parent.children.Add(g.transform);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
				g.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform t in src.transform.children) CloneTree(t.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool stored = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Namespace == "UnityEngine" || (t.Namespace ?? "").StartsWith("UnityEngine.");
					if (stored && Serialized(f.FieldType)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (depth > 7 || !Serialized(v.GetType())) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(CopyValue(e, map, depth + 1));
				return copy;
			}
			if (v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return v;
			object clone = Activator.CreateInstance(v.GetType(), true);
			// A UnityEvent field comes out of the copy with none of the original's listeners.
			// Unity's Instantiate keeps the persistent listeners set in the inspector and drops
			// only those added from code.
			if (!(v is Events.UnityEventBase)) CopyFields(v, clone, map);
			return clone;
		}
	}
}
