using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

/// <summary>
/// The typed commands of the example: taps, keys, triggers, the colour picker and reflection on
/// the objects of the world.
/// </summary>
public static class Commands
{
	public const float FRAME = 1f / 30f;

	/// <summary>
	/// Runs one command line, then one frame; a name with spaces is written in quotes. Returns false
	/// on quit.
	/// </summary>
	public static bool Run(string line)
	{
		string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (words.Length == 0)
		{
			return true;
		}
		try
		{
			switch (words[0])
			{
				case "quit":
					Host.Quit();
					return false;
				case "wait":
					Wait(Number(words[1]));
					return true;
				case "key":
					Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					break;
				case "click":
					Click(string.Join(" ", words.Skip(1)));
					break;
				case "enter":
				case "exit":
					Trigger(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", words[1], words[2]);
					break;
				case "pick":
					Host.StartPending();
					UnityEngine.Object.FindObjectOfType<UIColorPicker>().value = new Color(Number(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "send":
					Send(Find(words[1], true), words[2], words.Skip(3).ToArray());
					break;
				case "get":
					Console.WriteLine(words[2] + " = " + Text(Resolve(Find(words[1], true), words[2], null)));
					break;
				case "set":
					Resolve(Find(words[1], true), words[2], string.Join(" ", words.Skip(3)));
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		catch (Exception e) when (!Host.rethrowExceptions)
		{
			Console.WriteLine(words[0] + ": " + (e.InnerException ?? e).Message);
		}
		Host.Frame(FRAME);
		return true;
	}

	/// <summary>
	/// Runs frames for that many seconds of real time.
	/// </summary>
	public static void Wait(float seconds)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		while (DateTime.UtcNow < end)
		{
			Host.Frame(FRAME);
			Thread.Sleep((int)(FRAME * 1000));
		}
	}

	/// <summary>
	/// An object by name or by path ("Camera/pnStore/Scroll View"), inactive ones only when asked,
	/// else by tag or by the type of one of its components.
	/// </summary>
	public static GameObject Find(string path, bool includeInactive)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (GameObject go in Host.Objects.ToArray())
		{
			if (go.name != parts[0] || !(includeInactive || go.activeInHierarchy))
			{
				continue;
			}
			Transform found = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
			if (found != null && (includeInactive || found.gameObject.activeInHierarchy))
			{
				return found.gameObject;
			}
		}
		// A name with no object of its own may name a tag ("Car": the player's car, the first one)
		// or a component type ("GUIWorkshopLogic").
		GameObject tagged = GameObject.FindGameObjectWithTag(path);
		if (tagged != null)
		{
			return tagged;
		}
		foreach (GameObject go in Host.Objects.ToArray())
		{
			if ((includeInactive || go.activeInHierarchy) && go.GetComponents<Component>().Any(c => c.GetType().Name == path))
			{
				return go;
			}
		}
		throw new ArgumentException(path + " not found" + (includeInactive ? "" : " or inactive"));
	}

	private static void Click(string path)
	{
		Host.StartPending();
		Host.Send(Find(path, false), "OnClick");
	}

	private static void Trigger(string message, string trigger, string body)
	{
		Host.Send(Find(trigger, false), message, Find(body, false).GetComponent<Collider>());
	}

	private static void Send(GameObject go, string method, string[] args)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m != null)
			{
				object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
				object result = m.Invoke(c, values);
				Console.WriteLine(method + (m.ReturnType == typeof(void) ? " done" : " = " + Text(result)));
				return;
			}
		}
		throw new ArgumentException(go.name + " has no " + method);
	}

	/// <summary>
	/// Reads a dotted member of the object or of one of its components; writes it when a value is
	/// given.
	/// </summary>
	private static object Resolve(GameObject go, string path, string value)
	{
		string[] names = path.Split('.');
		object target = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == names[0]);
		int start = target == null ? 0 : 1;
		if (target == null)
		{
			target = new object[] { go }.Concat(go.GetComponents<Component>()).First(o => Member(o.GetType(), names[0]) != null);
		}
		object[] owners = new object[names.Length];
		for (int i = start; i < names.Length; i++)
		{
			owners[i] = target;
			MemberInfo member = Member(target.GetType(), names[i]);
			if (i == names.Length - 1 && value != null)
			{
				Assign(target, member, value);
				// A struct on the path is a copy: it is written back to its owner, up to an object.
				for (int j = i - 1; j >= start && target.GetType().IsValueType; j--)
				{
					Assign(owners[j], Member(owners[j].GetType(), names[j]), target);
					target = owners[j];
				}
				Console.WriteLine(path + " = " + Text(Resolve(go, path, null)));
				return null;
			}
			target = Get(target, member);
		}
		return target;
	}

	private static MemberInfo Member(Type type, string name)
	{
		return (MemberInfo)type.GetField(name) ?? type.GetProperty(name);
	}

	private static object Get(object target, MemberInfo member)
	{
		return member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
	}

	/// <summary>
	/// Writes a member: typed text is converted to its type, any other value is written as it is.
	/// </summary>
	private static void Assign(object target, MemberInfo member, object value)
	{
		if (member is FieldInfo field)
		{
			field.SetValue(target, value is string text ? Convert(text, field.FieldType) : value);
		}
		else
		{
			PropertyInfo property = (PropertyInfo)member;
			property.SetValue(target, value is string text ? Convert(text, property.PropertyType) : value);
		}
	}

	private static object Convert(string value, Type type)
	{
		if (type.IsEnum)
		{
			return Enum.Parse(type, value);
		}
		if (type == typeof(Color))
		{
			float[] c = value.Split(' ', ',').Where(s => s.Length > 0).Select(Number).ToArray();
			return new Color(c[0], c[1], c[2]);
		}
		if (type.IsArray)
		{
			string[] items = value.Split(',', StringSplitOptions.RemoveEmptyEntries);
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++)
			{
				array.SetValue(Convert(items[i].Trim(), type.GetElementType()), i);
			}
			return array;
		}
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	private static float Number(string value)
	{
		return float.Parse(value, CultureInfo.InvariantCulture);
	}

	private static string Text(object value)
	{
		if (value is System.Collections.IEnumerable list && !(value is string))
		{
			return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
		}
		return value == null ? "null" : System.Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints each active panel and label by path, a label with its text.
	/// </summary>
	public static void Show()
	{
		foreach (GameObject go in Host.Objects.ToArray())
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			UILabel label = go.GetComponent<UILabel>();
			if (go.GetComponent<UIPanel>() != null)
			{
				Console.WriteLine("[" + Path(go.transform) + "]");
			}
			else if (label != null)
			{
				Console.WriteLine("  " + Path(go.transform) + ": " + label.text);
			}
		}
	}

	public static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
