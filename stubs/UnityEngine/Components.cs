// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (coroutines, Invoke) and the
// built-in components the scripts use (Animator, Rigidbody, ParticleSystem, Renderer, Camera, ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public Renderer renderer { get { return go.renderer; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		/// Turning it off sends OnDisable, on sends OnEnable (when its object is active in hierarchy).
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				Host.Refresh(this);
			}
		}
	}

	/// Base of scripts: receives the engine's messages by reflection, runs coroutines and Invokes.
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		/// Runs the routine at once up to its first yield; it then resumes once a frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			Host.routines.Add(c);
			Host.Step(c);
			return c;
		}

		/// Stops the running coroutine started with this same enumerator instance.
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Host.routines.ToArray())
				if (c.owner == this && c.routine == routine) Host.Finish(c);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this) Host.Finish(routine);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Host.routines.ToArray())
				if (c.owner == this) Host.Finish(c);
		}

		/// Calls the method by name once game time reaches now + time (at the earliest the next frame).
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.timeD + time, frame = Time.frameCount });
		}

		public void CancelInvoke()
		{
			Host.invokes.RemoveAll(i => i.target == this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int doneFrame, minFrame;
		internal double until;
		internal Coroutine waitFor;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<int, bool> bools = new Dictionary<int, bool>();
		Dictionary<int, float> floats = new Dictionary<int, float>();

		/// FNV-1a hash of the name.
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char ch in name) h = (h ^ ch) * 16777619;
			return (int)h;
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return bools.TryGetValue(id, out bool v) && v; }
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { floats[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return floats.TryGetValue(id, out float v) ? v : 0f; }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
		FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Only stored here: nothing moves the body by this velocity, unlike Unity's physics.
		/// </summary>
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Only the flag changes; no particles are emitted, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		Material instance;
		public Material sharedMaterial;
		public int lightmapIndex = -1;

		/// This renderer's own material: the first access copies the shared one.
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material();
					sharedMaterial = instance;
				}
				return instance;
			}
			set { sharedMaterial = instance = value; }
		}
	}

	public class Camera : Behaviour
	{
		/// The first enabled camera tagged MainCamera on an object active in hierarchy.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
					if (go.activeInHierarchy && go.tag == "MainCamera")
						foreach (Camera c in go.GetComponents<Camera>())
							if (c.enabled) return c;
				return null;
			}
		}
	}

	/// <summary>
	/// Only a marker here: it produces no collisions and sends no collision or trigger messages,
	/// unlike Unity's colliders.
	/// </summary>
	public class Collider : Component
	{
	}

	public class AudioSource : Behaviour
	{
		public bool ignoreListenerVolume;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Only the flag changes, and it stays true: no sound plays, and it never turns false when
		/// the clip ends, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
}
