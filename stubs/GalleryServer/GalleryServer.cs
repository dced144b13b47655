// Stand-in for the gallery's server (the address MenuGallery builds: the list of other tales and
// their tile images): a small HTTP server on 127.0.0.1 at a free port. It answers
// /news/stories.php (whatever its query) with stories.json, where "{server}" becomes its own
// address, and any other /NAME with the file NAME of this folder (the tiles); else 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class GalleryServer : IDisposable
{
	private static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "GalleryServer");
	private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

	public GalleryServer()
	{
		listener.Start();
		Address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
		Task.Run(Serve);
	}

	/// <summary>The server's root address, ending with '/'.</summary>
	public string Address { get; private set; }

	public void Dispose()
	{
		listener.Stop();
	}

	private async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return; // stopped
			}
			_ = Task.Run(() => Answer(client));
		}
	}

	private void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			// "GET /path?query HTTP/1.1", then the headers up to an empty line.
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string path = request.Length > 1 ? request[1].Split('?')[0] : "/";
			bool list = path == "/news/stories.php";
			string file = Path.Combine(Folder, list ? "stories.json" : Path.GetFileName(path));
			byte[] body = new byte[0];
			string status = "404 Not Found";
			if (File.Exists(file))
			{
				body = list ? Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{server}", Address)) : File.ReadAllBytes(file);
				status = "200 OK";
			}
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
