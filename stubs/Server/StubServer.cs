// Stand-in for the game's servers: the web hosts (daily text, version table, ad switch) over HTTP, and the game server that receives packages over TCP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public static class StubServer
{
	static string Data(string file) { return Path.Combine(Path.GetDirectoryName(typeof(StubServer).Assembly.Location), "data", file); }

	/// <summary>Lines of a data file without blank lines and # comments.</summary>
	static string[] Lines(string file)
	{
		return File.ReadAllLines(Data(file)).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
	}

	/// <summary>Listens on 127.0.0.1: HTTP on httpPort, TCP on tcpPort; writes a line to log for each request and package. Dispose stops both.</summary>
	public static IDisposable Start(int httpPort, int tcpPort, TextWriter log)
	{
		var http = new HttpListener();
		http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
		http.Start();
		var tcp = new TcpListener(IPAddress.Loopback, tcpPort);
		tcp.Start();
		Task.Run(async () => { while (true) { var c = await http.GetContextAsync(); _ = Task.Run(() => Answer(c, log)); } });
		Task.Run(async () => { while (true) { var c = await tcp.AcceptTcpClientAsync(); _ = Task.Run(() => Receive(c, log)); } });
		return new Stopper(() => { http.Close(); tcp.Stop(); });
	}

	static void Answer(HttpListenerContext c, TextWriter log)
	{
		int status = 200;
		string body;
		var q = c.Request.QueryString;
		try
		{
			switch (c.Request.Url.AbsolutePath)
			{
				case "/daily":
					var lines = Lines("daily.txt");
					var japanDay = (DateTime.UtcNow + TimeSpan.FromHours(9)).Date;
					body = lines[(int)((japanDay - DateTime.MinValue).TotalDays % lines.Length)];
					break;
				case "/version_table/row":
					JsonElement row;
					using (var table = JsonDocument.Parse(File.ReadAllText(Data("version_table.json"))))
						if (table.RootElement.GetProperty("rows").TryGetProperty(q["version"] ?? "", out row)) body = row.GetRawText();
						else { status = 404; body = "no row for version " + q["version"]; }
					break;
				case "/wadctrl.php":
					var key = new[] { q["name"] ?? "", q["version"] ?? "", q["type"] ?? "" };
					body = Lines("adcontrol.txt").Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
						.First(r => Enumerable.Range(0, 3).All(i => r[i] == "*" || r[i] == key[i]))[3];
					break;
				default:
					status = 404;
					body = "not found";
					break;
			}
		}
		catch (Exception e) { status = 500; body = e.Message; }
		Write(log, "GET " + c.Request.Url.PathAndQuery + " -> " + status + " " + body);
		var bytes = Encoding.UTF8.GetBytes(body);
		c.Response.StatusCode = status;
		c.Response.ContentType = "text/plain; charset=utf-8";
		c.Response.ContentLength64 = bytes.Length;
		c.Response.OutputStream.Write(bytes, 0, bytes.Length);
		c.Response.Close();
	}

	/// <summary>Reads packages as NetworkManager writes them: int32 id, int32 length, the bytes (little endian).</summary>
	static void Receive(TcpClient client, TextWriter log)
	{
		using (client)
		using (var reader = new BinaryReader(client.GetStream()))
		{
			try
			{
				while (true)
				{
					int id = reader.ReadInt32();
					var bytes = reader.ReadBytes(reader.ReadInt32());
					Write(log, "package id=" + id + " bytes=" + BitConverter.ToString(bytes).Replace('-', ' '));
				}
			}
			catch (EndOfStreamException) { }
		}
	}

	static void Write(TextWriter log, string line)
	{
		lock (log) { log.WriteLine(line); log.Flush(); }
	}

	class Stopper : IDisposable
	{
		readonly Action stop;
		public Stopper(Action stop) { this.stop = stop; }
		public void Dispose() { stop(); }
	}
}
