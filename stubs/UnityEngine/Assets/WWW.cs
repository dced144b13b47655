// Stand-in for the Unity engine (UnityEngine.WWW): an HTTP GET that runs on a background task
// while the game goes on. A coroutine that yields it waits until it is done. file:// addresses
// are read from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : YieldInstruction
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private readonly string address;
		private readonly Task download;
		private volatile bool done;
		private string failure;
		private byte[] body = new byte[0];

		public WWW(string url)
		{
			address = url;
			download = Task.Run(() => Download(url));
		}

		public string url { get { return address; } }

		public bool isDone { get { return done; } }

		/// <summary>Null when the download worked; otherwise what went wrong.</summary>
		public string error
		{
			get
			{
				Wait();
				return failure;
			}
		}

		/// <summary>The body; reading it before the download is done waits for it.</summary>
		public byte[] bytes
		{
			get
			{
				Wait();
				return body;
			}
		}

		/// <summary>The body read as UTF-8 text.</summary>
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>Unity 4's old name for text.</summary>
		public string data { get { return text; } }

		/// <summary>A new texture made from the body (PNG); a body that is not an image gives a blank 2x2 texture.</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D result = new Texture2D(2, 2);
				result.LoadImage(bytes);
				return result;
			}
		}

		/// <summary>A frame takes real time: a coroutine waiting on the download gives it up to one frame's time.</summary>
		internal override bool keepWaiting
		{
			get
			{
				if (!done) download.Wait(TimeSpan.FromSeconds(Time.deltaTime));
				return !done;
			}
		}

		private void Download(string url)
		{
			try
			{
				Uri uri;
				if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile)
				{
					body = File.ReadAllBytes(uri.LocalPath);
				}
				else
				{
					using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
					{
						body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (!response.IsSuccessStatusCode)
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				failure = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
			finally
			{
				done = true;
			}
		}

		private void Wait()
		{
			if (!done) download.Wait();
		}
	}
}
