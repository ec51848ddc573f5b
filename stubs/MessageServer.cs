// Stands in for the game's message server (the `ServerUrl` that SytaVanDownload asks): an HTTP
// server on 127.0.0.1 that answers `<prefix>/Manager.aspx?data=<hex>` with the message it holds and
// serves `<prefix>/data/<file>` from a folder. Request and answer use the protocol's XOR-hex
// encoding (each byte XOR a random byte XOR the key, as two hex digits, the random byte last).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class MessageServer
{
	// The protocol key (the game's DecodeKey).
	const int Key = 0;
	// The message it holds; Status 0 means no message.
	public int Status = 1;
	public int Version = 1;
	public string FileName = string.Empty;
	public string Command = string.Empty;
	// Not 0: every request is answered with this HTTP status (a server error).
	public int ErrorCode = 0;
	// The last request, decoded ("CMD=Check\nGAMEID=...").
	public string LastRequest = string.Empty;
	readonly int Port;
	readonly string Folder;
	HttpListener mListener;

	public MessageServer(int port, string folder)
	{
		Port = port;
		Folder = folder;
	}

	// The address for ServerUrl.
	public string Url { get { return "http://127.0.0.1:" + Port + "/message"; } }

	public void Start()
	{
		mListener = new HttpListener();
		mListener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		mListener.Start();
		HttpListener l = mListener;
		Task.Run(() => Serve(l));
	}

	public void Stop()
	{
		if (mListener == null) return;
		mListener.Close();
		mListener = null;
	}

	async Task Serve(HttpListener l)
	{
		while (l.IsListening)
		{
			HttpListenerContext c;
			try { c = await l.GetContextAsync(); }
			catch (Exception) { return; }
			try { Answer(c); }
			catch (Exception e) { Console.Error.WriteLine("MessageServer: " + e.Message); c.Response.StatusCode = 500; }
			finally { c.Response.Close(); }
		}
	}

	void Answer(HttpListenerContext c)
	{
		if (ErrorCode != 0) { c.Response.StatusCode = ErrorCode; return; }
		string path = c.Request.Url.AbsolutePath;
		byte[] body;
		if (path.EndsWith("/Manager.aspx"))
		{
			LastRequest = Decode(c.Request.QueryString["data"] ?? string.Empty);
			bool check = LastRequest.ToUpper().Contains("CMD=CHECK");
			string msg = "Status=" + (check ? Status : 0) + "\nVersion=" + Version + "\nFileName=" + FileName + "\nCommand=" + Command;
			body = Encoding.ASCII.GetBytes(Encode(msg));
		}
		else
		{
			// Only files directly in the folder are served.
			int i = path.IndexOf("/data/");
			string file = i < 0 ? null : Path.Combine(Folder, Path.GetFileName(Uri.UnescapeDataString(path.Substring(i + 6))));
			if (file == null || !File.Exists(file)) { c.Response.StatusCode = 404; return; }
			body = File.ReadAllBytes(file);
		}
		c.Response.ContentLength64 = body.Length;
		c.Response.OutputStream.Write(body, 0, body.Length);
	}

	static string Encode(string s)
	{
		byte r = (byte)Random.Shared.Next(125);
		StringBuilder sb = new StringBuilder();
		foreach (byte b in Encoding.UTF8.GetBytes(s))
			sb.Append(((byte)(b ^ r ^ (Key % 127))).ToString("x2"));
		return sb.Append(r.ToString("x2")).ToString();
	}

	static string Decode(string hex)
	{
		if (hex.Length < 4) return string.Empty;
		byte r = Convert.ToByte(hex.Substring(hex.Length - 2), 16);
		byte[] b = new byte[hex.Length / 2 - 1];
		for (int i = 0; i < b.Length; i++)
			b[i] = (byte)(Convert.ToByte(hex.Substring(i * 2, 2), 16) ^ r ^ (Key % 127));
		return Encoding.UTF8.GetString(b);
	}
}
