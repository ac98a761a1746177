// Stand-in for the game's web time server "http://telbezo.example/dateTime.php" (ButtonOpenFree's free daily key), not
// a Unity type: a small HTTP server on 127.0.0.1 that answers GET .../dateTime.php with "<day counter>;<HHMMSS left in
// the day>", from the clock: days since 1970-01-01 (UTC) and the time left until the next UTC midnight.
// TimeServer.Start(port) starts it, TimeServer.Stop() stops it. The game's server address is pointed at it by the
// environment variable PIXELFORCE_SERVER="http://127.0.0.1:<port>" (read by the engine stand-in's WWW).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
	static TcpListener listener;

	public static void Start(int port)
	{
		Stop();
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		TcpListener current = listener;
		Thread thread = new Thread(() => serve(current));
		thread.IsBackground = true;
		thread.Start();
	}

	public static void Stop()
	{
		if (listener != null) {
			listener.Stop();
			listener = null;
		}
	}

	static string answer()
	{
		DateTime now = DateTime.UtcNow;
		int day = (int)(now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalDays;
		TimeSpan left = now.Date.AddDays(1) - now;
		return day + ";" + string.Format("{0:D2}{1:D2}{2:D2}", left.Hours, left.Minutes, left.Seconds);
	}

	static void serve(TcpListener server)
	{
		while (true) {
			TcpClient client;
			try {
				client = server.AcceptTcpClient();
			} catch (Exception) {
				return;
			}
			try {
				using (client) {
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					string requestLine = reader.ReadLine() ?? string.Empty;
					string line;
					while (!string.IsNullOrEmpty(line = reader.ReadLine())) {
					}
					string[] parts = requestLine.Split(' ');
					string path = parts.Length > 1 ? parts[1].Split('?')[0] : string.Empty;
					bool found = parts[0] == "GET" && path.EndsWith("/dateTime.php");
					byte[] body = Encoding.ASCII.GetBytes(found ? answer() : "Not found");
					string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: "
						+ body.Length + "\r\nConnection: close\r\n\r\n";
					byte[] headBytes = Encoding.ASCII.GetBytes(head);
					stream.Write(headBytes, 0, headBytes.Length);
					stream.Write(body, 0, body.Length);
				}
			} catch (Exception) {
			}
		}
	}
}
