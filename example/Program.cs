using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: boots the world with the prefs saved in the working directory, then runs frames and
/// one typed command a line until quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		World.Boot(World.PREFS_FILE);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				lines.Add(line);
			}
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();
		while (true)
		{
			string command;
			if (lines.TryTake(out command, (int)(Commands.FRAME * 1000)))
			{
				if (!Commands.Run(command))
				{
					return;
				}
			}
			else if (lines.IsCompleted)
			{
				Commands.Run("quit");
				return;
			}
			else
			{
				Host.Frame(Commands.FRAME);
			}
		}
	}
}
