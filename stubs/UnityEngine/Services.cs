// Stand-in for the Unity engine: the static services (Time, Input, Screen, Debug, Resources,
// Application, LayerMask), KeyCode and the inspector attributes.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		static Stopwatch clock = Stopwatch.StartNew();

		/// Game time, advanced by each frame.
		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		/// The real clock since start.
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public static class Input
	{
		/// True during the frame after the host pressed the key.
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keys.Contains(key);
		}
	}

	public static class Screen
	{
		public static float dpi = 326;
		public static int width = 1136;
		public static int height = 640;
	}

	/// Writes to standard output.
	public static class Debug
	{
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) { Console.Out.WriteLine(message ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	public static class Resources
	{
		/// The asset the host registered under that name, or null.
		public static Object Load(string path)
		{
			return Host.assets.TryGetValue(path, out Object o) ? o : null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;

		/// Queued: at the end of the frame step the scene's roots not kept by DontDestroyOnLoad go and
		/// the host's builder for that level runs.
		public static void LoadLevel(int index) { Queue(index, false); }
		public static void LoadLevelAdditive(int index) { Queue(index, true); }

		static void Queue(int index, bool additive)
		{
			if (Host.levels.ContainsKey(index)) Host.loads.Add((index, additive));
			else Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		/// Writes a blank 1x1 white PNG as the screenshot.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
		}
	}

	public static class LayerMask
	{
		/// The layer the host named, -1 when unknown.
		public static int NameToLayer(string layerName)
		{
			return Host.layers.TryGetValue(layerName, out int l) ? l : -1;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	/// AddComponent adds the required component first when it is missing.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.UI
{
	// The scripts only import this namespace; a namespace exists once it holds a type.
	internal static class Placeholder
	{
	}
}
