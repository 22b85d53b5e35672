// Stand-in for NativeToolkit (the device's local notifications): keeps and prints what is scheduled.
using System;
using System.Collections.Generic;

public static class NativeToolkit
{
	/// A scheduled notification.
	public class Notification
	{
		public int id;
		public string title;
		public string message;
		public int delayInMinutes;
	}

	/// The scheduled notifications by id.
	public static Dictionary<int, Notification> scheduled = new Dictionary<int, Notification>();

	/// <summary>
	/// Always false in this stub.
	/// </summary>
	public static bool WasLaunchedFromNotification()
	{
		return false;
	}

	/// <summary>
	/// Sound, vibrate and both icons are ignored here, and nothing reaches a device.
	/// </summary>
	public static void ScheduleLocalNotification(string title, string message, int id, int delayInMinutes, string sound, bool vibrate, string smallIcon, string largeIcon)
	{
		scheduled[id] = new Notification { id = id, title = title, message = message, delayInMinutes = delayInMinutes };
		Console.WriteLine("NativeToolkit: scheduled notification " + id + " '" + title + "' in " + delayInMinutes + " minutes");
	}

	public static void ClearLocalNotification(int id)
	{
		scheduled.Remove(id);
		Console.WriteLine("NativeToolkit: cleared notification " + id);
	}

	public static void ClearAllLocalNotifications()
	{
		scheduled.Clear();
		Console.WriteLine("NativeToolkit: cleared all notifications");
	}
}
