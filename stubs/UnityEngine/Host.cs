// Stand-in for the Unity engine: the engine's own loop and bookkeeping. Host is the stand-in's
// own surface for the program hosting it (run a frame, press a key, register assets and level
// builders, reset the world); it is not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<(int index, bool additive)> loads = new List<(int, bool)>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static Dictionary<string, int> layers = new Dictionary<string, int>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// When true, exceptions from messages and coroutines propagate instead of being logged.
		public static bool rethrowExceptions;

		/// Every live GameObject of the scene, in creation order (registered assets excluded).
		public static IEnumerable<GameObject> Objects
		{
			get { return objects.Where(o => !o.transform.root.gameObject.isAsset).ToArray(); }
		}

		/// Empties the world (the scene's scripts get OnDisable and OnDestroy, also objects that
		/// they create meanwhile) and restores every engine default.
		public static void Reset()
		{
			for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parentT == null) DestroyObject(go);
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			invokes.Clear();
			loads.Clear();
			assets.Clear();
			levels.Clear();
			layers.Clear();
			keys.Clear();
			pressed.Clear();
			PlayerPrefs.values.Clear();
			PlayerPrefs.path = null;
			Time.timeD = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Screen.dpi = 326;
			Screen.width = 1136;
			Screen.height = 640;
			Debug.isDebugBuild = false;
			Application.loadedLevel = -1;
		}

		/// A root GameObject registered here becomes an asset: out of the scene, never sent messages.
		public static void RegisterAsset(string name, Object asset)
		{
			assets[name] = asset;
			if (asset is GameObject go && go.transform.parentT == null)
			{
				go.isAsset = true;
				Refresh(go);
			}
		}

		public static void RegisterLevel(int index, Action build) { levels[index] = build; }
		public static void SetLayer(string name, int layer) { layers[name] = layer; }

		/// GetKeyDown(key) is true during the next frame only.
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		/// One frame step: Start, FixedUpdate, Update, due Invokes, coroutines, deferred Destroys,
		/// queued level loads.
		public static void Frame(float deltaTime = 1f / 30f)
		{
			Time.timeD += deltaTime;
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			keys.UnionWith(pressed);
			pressed.Clear();
			MonoBehaviour[] all = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
			StartPending();
			foreach (MonoBehaviour m in all)
				if (m.live && m.started) Call(m, "FixedUpdate");
			foreach (MonoBehaviour m in all)
				if (m.live && m.started) Call(m, "Update");
			foreach (Invocation i in invokes.ToArray())
				if (i.frame < Time.frameCount && i.due <= Time.timeD && invokes.Remove(i) && i.target)
				{
					MethodInfo mi = Method(i.target.GetType(), i.method, 0);
					if (mi == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
					else Guard(() => mi.Invoke(i.target, null));
				}
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && Time.frameCount >= c.minFrame && (c.waitFor == null ? Time.timeD >= c.until : c.waitFor.done && Time.frameCount > c.waitFor.doneFrame))
					Step(c);
			Object[] dead = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in dead) Object.DestroyImmediate(o);
			var todo = loads.ToArray();
			loads.Clear();
			foreach (var (index, additive) in todo)
			{
				if (!additive)
				{
					foreach (GameObject go in objects.ToArray())
						if (go.transform.parentT == null && !go.keep && !go.isAsset) DestroyObject(go);
					Application.loadedLevel = index;
				}
				Guard(levels[index]);
			}
			keys.Clear();
		}

		/// Host surface: Start on the live scripts not started yet, as a frame does before a tap reaches them.
		public static void StartPending()
		{
			foreach (MonoBehaviour m in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
				if (m.live && !m.started)
				{
					m.started = true;
					Call(m, "Start");
				}
		}

		/// OnApplicationQuit on every component, then PlayerPrefs are saved.
		public static void Quit()
		{
			foreach (GameObject go in Objects)
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
					Call(m, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// Like SendMessage: calls the method on every script of go that has it; returns the last result.
		public static object Send(GameObject go, string method, params object[] args)
		{
			object result = null;
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo mi = Method(m.GetType(), method, args.Length);
				if (mi != null) Guard(() => result = Started(m, mi.Invoke(m, args)));
			}
			return result;
		}

		internal static MethodInfo Method(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(all).FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argc);
			return methods[(type, name, argc)] = found;
		}

		/// A message returning IEnumerator runs as a coroutine, like Unity.
		static object Started(MonoBehaviour m, object result)
		{
			if (result is IEnumerator e) m.StartCoroutine(e);
			return result;
		}

		static void Call(MonoBehaviour m, string message)
		{
			MethodInfo mi = Method(m.GetType(), message, 0);
			if (mi != null) Guard(() => Started(m, mi.Invoke(m, null)));
		}

		/// Logs an exception and goes on, unless rethrowExceptions.
		static void Guard(Action a)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			if (rethrowExceptions) ExceptionDispatchInfo.Capture(e).Throw();
			Debug.LogError("Exception: " + e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0].Trim());
		}

		/// Sends Awake, OnEnable and OnDisable to a component as its state requires.
		internal static void Refresh(Component c)
		{
			if (!(c is MonoBehaviour m)) return;
			if (!m.awoken && m.go.activeInHierarchy && !m.destroyed)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
			bool want = m.awoken && m.enabledField && m.go.activeInHierarchy && !m.destroyed;
			if (want && !m.live)
			{
				m.live = true;
				Call(m, "OnEnable");
			}
			else if (!want && m.live)
			{
				m.live = false;
				Call(m, "OnDisable");
			}
		}

		/// Refreshes a whole hierarchy after its activity may have changed; an inactive object's
		/// coroutines stop.
		internal static void Refresh(GameObject go)
		{
			foreach (GameObject g in Tree(go))
			{
				foreach (Component c in g.components.ToArray()) Refresh(c);
				if (!g.activeInHierarchy)
					foreach (Coroutine r in routines.ToArray())
						if (r.owner.go == g) Finish(r);
			}
		}

		static List<GameObject> Tree(GameObject go, List<GameObject> l = null)
		{
			l = l ?? new List<GameObject>();
			l.Add(go);
			foreach (Transform t in go.transform.children) Tree(t.gameObject, l);
			return l;
		}

		/// Runs a coroutine to its next yield and notes what it waits for.
		internal static void Step(Coroutine c)
		{
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Finish(c);
				Report(e);
			}
			if (c.done) return;
			if (!more)
			{
				Finish(c);
				return;
			}
			object y = c.routine.Current;
			c.minFrame = Time.frameCount + 1;
			c.waitFor = null;
			c.until = 0;
			if (y is WaitForSeconds w) c.until = Time.timeD + w.seconds;
			else if (y is Coroutine k) c.waitFor = k;
			else if (y is IEnumerator e) c.waitFor = c.owner.StartCoroutine(e);
		}

		internal static void Finish(Coroutine c)
		{
			routines.Remove(c);
			if (c.done) return;
			c.done = true;
			c.doneFrame = Time.frameCount;
		}

		/// Destroys a hierarchy now: OnDisable, then OnDestroy, then it leaves the scene.
		internal static void DestroyObject(GameObject go)
		{
			if (go.destroyed) return;
			List<GameObject> tree = Tree(go);
			var scripts = tree.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour m in scripts)
				if (m.live)
				{
					m.live = false;
					Call(m, "OnDisable");
				}
			foreach (MonoBehaviour m in scripts) Forget(m);
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			go.transform.parentT = null;
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed || c is Transform) return;
			if (c is MonoBehaviour m)
			{
				if (m.live)
				{
					m.live = false;
					Call(m, "OnDisable");
				}
				Forget(m);
			}
			c.destroyed = true;
			c.go.components.Remove(c);
		}

		/// OnDestroy (for scripts that woke) and the end of its coroutines and Invokes.
		static void Forget(MonoBehaviour m)
		{
			if (m.awoken) Call(m, "OnDestroy");
			m.StopAllCoroutines();
			m.CancelInvoke();
		}
	}
}
