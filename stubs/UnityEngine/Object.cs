// Stand-in for the Unity engine: Object, the base of everything the engine owns (naming,
// instantiation by deep copy, deferred destruction, lookup, destroyed-equals-null semantics).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// A null original fails with a NullReferenceException from original.GetType() in Clone,
		/// unlike Unity, which throws an ArgumentException.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return Clone(original, null, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null, Quaternion.identity);
		}

		/// Destroys at the end of the frame step: a Component alone, a GameObject with its hierarchy.
		public static void Destroy(Object o)
		{
			if (o) Host.pendingDestroy.Add(o);
		}

		public static void DestroyImmediate(Object o)
		{
			if (o is GameObject go) Host.DestroyObject(go);
			else if (o is Component c) Host.DestroyComponent(c);
			else if (o != null) o.destroyed = true;
		}

		/// Marks the root GameObject so LoadLevel keeps it.
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// This marks the root of whatever hierarchy holds the object, unlike Unity, which
			// applies DontDestroyOnLoad only to root GameObjects and logs a warning for any other.
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// First component of that type on an object active in hierarchy.
		public static Object FindObjectOfType(Type t)
		{
			foreach (GameObject go in Host.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (t.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components)
					if (t.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		static bool Dead(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !Dead(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// Deep copy of the original's GameObject hierarchy; references into the hierarchy are pointed
		/// at the copy's counterparts, everything else stays shared.
		static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// A plain asset (e.g. a Material): a shallow copy.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, original.GetType(), null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			GameObject root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			foreach (Component c in pairs)
			{
				var copy = (Component)map[c];
				if (c is Transform t)
				{
					var ct = (Transform)copy;
					ct.localPosition = t.localPosition;
					ct.localRotation = t.localRotation;
					ct.localScale = t.localScale;
				}
				else CopyFields(c, copy, c.GetType(), map);
			}
			if (position.HasValue)
			{
				root.transform.localPosition = position.Value;
				root.transform.localRotation = rotation;
			}
			root.activeSelf = src.activeSelf;
			Host.Refresh(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			var go = new GameObject(src.name, parent != null && src.activeSelf);
			go.tag = src.tag;
			go.layer = src.layer;
			if (parent != null)
			{
				go.transform.parentT = parent;
				parent.children.Add(go.transform);
			}
			map[src] = go;
			foreach (Component c in src.components)
			{
				Component copy = c is Transform ? go.transform : go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
				map[c] = copy;
				pairs.Add(c);
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// Copies every instance field, walking base classes, except the engine's own bookkeeping.
		static void CopyFields(object src, object dst, Type t, Dictionary<object, object> map)
		{
			// Private and non-serialized fields are copied too, unlike Unity, whose Instantiate
			// copies only serialized fields and leaves the others at their defaults.
			for (; t != typeof(Object); t = t.BaseType)
				if (t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour))
					foreach (FieldInfo f in t.GetFields(Fields))
						f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || map == null) return v;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			if (v is IDictionary d && t.IsGenericType)
			{
				var n = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) n[e.Key] = Remap(e.Value, map);
				return n;
			}
			return v;
		}
	}
}
