// Stand-in for the Unity engine: GameObject, a named, tagged, activatable holder of components
// with a Transform, and the scene lookups (Find, FindGameObjectWithTag).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep, isAsset;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the tag list.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// There is no range check here, unlike Unity, which accepts only layers 0 to 31.
		/// </summary>
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool active)
		{
			this.name = name;
			activeSelf = active;
			transform = (Transform)Attach(new Transform());
			Host.objects.Add(this);
		}

		/// Unity's GameObject is its own gameObject.
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get; internal set; }

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelf || destroyed) return false;
				Transform p = transform.parentT;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		/// Old API: the same as activeSelf / SetActive.
		public bool active { get { return activeSelf; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Host.Refresh(this);
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// Adds the RequireComponent types first; Awake and OnEnable run at once on an active object.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Host.Refresh(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (Component c in components)
				if (c is T t) l.Add(t);
			return l.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		/// Depth first, this object first; only objects active in hierarchy unless includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(this, includeInactive, l);
			return l.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> l)
		{
			if (includeInactive || go.activeInHierarchy)
				l.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, includeInactive, l);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parentT)
			{
				T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
				if (c != null) return c;
			}
			return default(T);
		}

		public bool CompareTag(string tag)
		{
			// This is a plain string comparison, so a tag that is not defined just gives false,
			// unlike Unity, which reports an error.
			return this.tag == tag;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// First object, in creation order, active in hierarchy with that name; "a/b" is a path from a root.
		public static GameObject Find(string name)
		{
			int slash = name.TrimStart('/').IndexOf('/');
			foreach (GameObject go in Host.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (slash < 0)
				{
					if (go.name == name) return go;
				}
				else if (go.transform.parentT == null && go.name == name.TrimStart('/').Substring(0, slash))
				{
					Transform t = go.transform.Find(name.TrimStart('/').Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined just gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
	}
}
