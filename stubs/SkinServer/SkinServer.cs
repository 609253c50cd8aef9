// Stand-in for the three web services the game's LoadSkin reads (skin PNG host, random-player page, user list), answering on 127.0.0.1 as an HTTP proxy.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class SkinServer
{
	public static string[] Players;
	static string dir;

	public static int Start(int port)
	{
		dir = Path.Combine(AppContext.BaseDirectory, "data");
		if (Players == null) Players = File.ReadAllLines(Path.Combine(dir, "players.txt")).Where(s => s.Length > 0).ToArray();
		TcpListener l = new TcpListener(IPAddress.Loopback, port);
		l.Start();
		new Thread(() => {
			for (;;) {
				TcpClient c = l.AcceptTcpClient();
				new Thread(() => Serve(c)) { IsBackground = true }.Start();
			}
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)l.LocalEndpoint).Port;
	}

	static void Serve(TcpClient c)
	{
		using (c)
		try {
			NetworkStream s = c.GetStream();
			StreamReader r = new StreamReader(s, Encoding.ASCII);
			string[] req = (r.ReadLine() + " /").Split(' ');
			string host = "", line, url = req[1];
			while (!string.IsNullOrEmpty(line = r.ReadLine()))
				if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring(5).Trim();
			if (url.StartsWith("http://")) {
				url = url.Substring(7);
				int i = url.IndexOf('/');
				host = i < 0 ? url : url.Substring(0, i);
				url = i < 0 ? "/" : url.Substring(i);
			}
			host = host.Split(':')[0].ToLowerInvariant();
			int q = url.IndexOf('?');
			string path = q < 0 ? url : url.Substring(0, q), query = q < 0 ? "" : url.Substring(q + 1);
			byte[] body = null;
			string type = "text/html";
			string[] skins = Directory.GetFiles(Path.Combine(dir, "skins"), "*.png").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal).ToArray();
			if (host == "skins.minecraft.net" && path.StartsWith("/MinecraftSkins/") && path.EndsWith(".png")) {
				string n = path.Substring(16, path.Length - 20);
				if (skins.Contains(n)) {
					body = File.ReadAllBytes(Path.Combine(dir, "skins", n + ".png"));
					type = "image/png";
				}
			} else if (host == "random-player.example" && path == "/player/random") {
				body = Encoding.UTF8.GetBytes("<html><head><title>Profile - Player: " + Players[Random.Shared.Next(Players.Length)] + "</title></head></html>");
			} else if (host == "www.glizer.net" && path == "/users/index.php") {
				int start = 0;
				foreach (string p in query.Split('&'))
					if (p.StartsWith("start=")) int.TryParse(p.Substring(6), out start);
				int k = skins.Length;
				string t = "<html><body><table>";
				for (int i = 0; i < k; i++) {
					string n = skins[(start % k + k + i) % k];
					t += "<tr><td><a href=\"/u/" + n + "\">" + n + "</a></td><td></td><td>Warned</td></tr>";
				}
				body = Encoding.UTF8.GetBytes(t + "</table></body></html>");
			}
			// Any host or path other than the three answered here gets an empty 404; nothing is
			// forwarded onward as an HTTP proxy would.
			byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK\r\nContent-Type: " + type) + "\r\nContent-Length: " + (body = body ?? new byte[0]).Length + "\r\nConnection: close\r\n\r\n");
			s.Write(head, 0, head.Length);
			s.Write(body, 0, body.Length);
		} catch {
		}
	}

	static void Main(string[] args)
	{
		int port = Start(args.Length > 0 ? int.Parse(args[0]) : 8087);
		Console.WriteLine("SkinServer on 127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}
}
