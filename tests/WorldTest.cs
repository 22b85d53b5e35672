using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the example's world with empty prefs and sends it the example's commands.
/// </summary>
public abstract class WorldTest
{
	protected WorldTest()
	{
		Host.rethrowExceptions = true;
		World.Boot(null);
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	protected static string Run(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string line in lines)
			{
				Commands.Run(line);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Runs frames of game time quickly.
	/// </summary>
	protected static void Frames(int count, float deltaTime = Commands.FRAME)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame(deltaTime);
		}
	}

	protected static T Find<T>(string name) where T : Component
	{
		return Commands.Find(name, true).GetComponent<T>();
	}

	protected static bool Active(string name)
	{
		return Commands.Find(name, true).activeInHierarchy;
	}

	protected static string Text(string name)
	{
		return Find<UILabel>(name).text;
	}

	protected static decimal Credits
	{
		get { return Unibiller.GetCurrencyBalance("credits"); }
		set { Unibiller.CreditBalance("credits", value - Unibiller.GetCurrencyBalance("credits")); }
	}
}
