// Stand-in for NGUI (the UI toolkit): the widgets, tweens, callbacks and helpers the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// Base of NGUI's rectangles: four anchors whose offsets give its edges.
public class UIRect : MonoBehaviour
{
	/// One edge's anchor: an offset in pixels from the screen's edge.
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	/// Edges in pixels as UpdateAnchors last computed them.
	public float left, right, bottom, top;

	/// Recomputes the edges from the screen's edges and the offsets.
	public void UpdateAnchors()
	{
		left = leftAnchor.absolute;
		right = Screen.width + rightAnchor.absolute;
		bottom = bottomAnchor.absolute;
		top = Screen.height + topAnchor.absolute;
	}
}

/// A drawable rectangle with a colour.
public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	public AspectRatioSource keepAspectRatio;
}

public class UIPanel : UIRect
{
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UIAtlas : MonoBehaviour
{
}

/// Lays out its children; GetChild gives the index-th one.
public class UIGrid : MonoBehaviour
{
	public Transform GetChild(int index)
	{
		return transform.GetChild(index);
	}
}

/// A scrolled area; ResetPosition scrolls back to where it started.
public class UIScrollView : MonoBehaviour
{
	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}
}

/// Springs an object's local position toward a target, then switches itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 p = Vector3.Lerp(transform.localPosition, target, Mathf.Clamp01(strength * Time.deltaTime));
		if ((target - p).magnitude < 0.01f)
		{
			p = target;
			enabled = false;
		}
		transform.localPosition = p;
	}
}

/// NGUI's callback: a method of a behaviour, by name, or a plain delegate.
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback call;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public EventDelegate(Callback call)
	{
		this.call = call;
	}

	/// Calls the delegate, or the named method with its optional parameters at their defaults.
	public void Execute()
	{
		if (call != null)
		{
			call();
			return;
		}
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		ParameterInfo[] ps = m.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
			args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
		m.Invoke(target, args);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
			list[i].Execute();
	}
}

/// Base of the tweens: runs tweenFactor 0 to 1 over duration, each frame while enabled.
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public float duration = 1f;
	public Style style;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float tweenFactor;
	float direction = 1f;

	/// Back to the start (factor 0), applied at once.
	public void ResetToBeginning()
	{
		tweenFactor = 0f;
		direction = 1f;
		OnUpdate(0f);
	}

	void Update()
	{
		tweenFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;
		if (style == Style.Once && tweenFactor >= 1f)
		{
			tweenFactor = 1f;
			OnUpdate(1f);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		if (style == Style.Loop && tweenFactor > 1f)
			tweenFactor -= (int)tweenFactor;
		else if (style == Style.PingPong && (tweenFactor > 1f || tweenFactor < 0f))
		{
			tweenFactor = tweenFactor > 1f ? 2f - tweenFactor : -tweenFactor;
			direction = -direction;
		}
		OnUpdate(tweenFactor);
	}

	protected abstract void OnUpdate(float factor);
}

/// Tweens the colour of the widget on its object.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor)
	{
		GetComponent<UIWidget>().color = Color.Lerp(from, to, factor);
	}
}

/// Tweens its transform's local scale.
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

/// Moves its own transform from one transform's position, rotation and scale to another's.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor)
	{
		if (from == null || to == null)
			return;
		transform.position = Vector3.Lerp(from.position, to.position, factor);
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, factor);
	}
}

/// Activates or deactivates its target when tapped.
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null)
			NGUITools.SetActive(target, state);
	}
}

/// A colour picker: a new value is reported to onChange, with current set to the picker.
public class UIColorPicker : MonoBehaviour
{
	public static UIColorPicker current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	Color mValue = Color.white;

	/// Starting, the picker reports its starting value once.
	void Start()
	{
		Notify();
	}

	public Color value
	{
		get { return mValue; }
		set
		{
			if (mValue == value)
				return;
			mValue = value;
			Notify();
		}
	}

	void Notify()
	{
		UIColorPicker old = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = old;
	}
}

/// NGUI's helpers.
public static class NGUITools
{
	public static Vector2 screenSize => new Vector2(Screen.width, Screen.height);

	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		if (c == null)
			c = go.AddComponent<T>();
		return c;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	/// Destroys obj; a GameObject is first taken out of its parent.
	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null)
			return;
		GameObject go = obj as GameObject;
		if (go != null)
			go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}
}

/// Texts by key, read once from Localization.txt beside the program (lines "key,text" under a "KEY,English" header).
public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
			Load();
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}

	static void Load()
	{
		texts = new Dictionary<string, string>();
		string path = Path.Combine(AppContext.BaseDirectory, "Localization.txt");
		if (!File.Exists(path))
			return;
		string[] lines = File.ReadAllLines(path);
		for (int i = 1; i < lines.Length; i++)
		{
			int comma = lines[i].IndexOf(',');
			if (comma > 0)
				texts[lines[i].Substring(0, comma)] = lines[i].Substring(comma + 1).Replace("\\n", "\n");
		}
	}
}
