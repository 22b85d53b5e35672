// Stand-in for the Facebook SDK (sign-in/social service): posting a photo prints it and answers done on the next frame.
using System;

public static class FB
{
	public static void PostPhoto(byte[] image, string caption, Action<bool> onDone)
	{
		Console.WriteLine("Facebook: posted photo (" + (image == null ? 0 : image.Length) + " bytes) '" + caption + "'");
		SdkNextFrame.Run(() => onDone?.Invoke(true));
	}
}
