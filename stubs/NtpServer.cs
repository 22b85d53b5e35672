// Stand-in for an NTP time server: answers each 48-byte UDP request with the current UTC time
// as the NTP transmit timestamp (bytes 40-47), so no run asks a public time server.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class NtpServer : IDisposable
{
	Socket socket;

	/// Listens on address:port on a background thread; if the port is taken, prints it and does nothing.
	public static NtpServer Start(string address = "127.0.0.1", int port = 123)
	{
		NtpServer server = new NtpServer();
		Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
		try
		{
			s.Bind(new IPEndPoint(IPAddress.Parse(address), port));
		}
		catch (SocketException e)
		{
			s.Close();
			Console.WriteLine("NtpServer: " + address + ":" + port + " not available (" + e.SocketErrorCode + "), another server answers");
			return server;
		}
		server.socket = s;
		new Thread(() => Serve(s)) { IsBackground = true, Name = "NtpServer" }.Start();
		return server;
	}

	static void Serve(Socket socket)
	{
		byte[] buffer = new byte[512];
		EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
		try
		{
			while (true)
			{
				int n = socket.ReceiveFrom(buffer, ref remote);
				if (n == 48)
					socket.SendTo(Reply(DateTime.UtcNow), remote);
			}
		}
		catch (SocketException)
		{
		}
		catch (ObjectDisposedException)
		{
		}
	}

	/// Mode 4 (server), version 3, with time as big-endian seconds since 1900-01-01 and a 32-bit fraction.
	static byte[] Reply(DateTime utc)
	{
		byte[] data = new byte[48];
		data[0] = 0x1C;
		long ticks = (utc - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
		ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
		ulong fraction = (ulong)(ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
		for (int i = 0; i < 4; i++)
		{
			data[43 - i] = (byte)(seconds >> (8 * i));
			data[47 - i] = (byte)(fraction >> (8 * i));
		}
		return data;
	}

	public void Dispose()
	{
		socket?.Close();
		socket = null;
	}
}
