// Stand-in for the Unity engine (UnityEngine.WebCamTexture, WebCamDevice): one front-facing camera
// that shows a generated picture, a colour gradient that moves with Time.time while it plays, at the
// size asked for unless the host gives the size the camera delivers.
using System;

namespace UnityEngine
{
	public struct WebCamDevice
	{
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
	}

	public sealed class WebCamTexture : Texture
	{
		/// <summary>Host setting: the size the camera delivers whatever is asked for; zero for the size asked for.</summary>
		public static int DeliveredWidth, DeliveredHeight;

		private bool playing;
		private float stoppedAt;

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
		{
			textureWidth = DeliveredWidth > 0 ? DeliveredWidth : requestedWidth;
			textureHeight = DeliveredHeight > 0 ? DeliveredHeight : requestedHeight;
		}

		public static WebCamDevice[] devices
		{
			get { return new[] { new WebCamDevice { name = "Front Camera", isFrontFacing = true } }; }
		}

		public void Play()
		{
			playing = true;
		}

		/// <summary>The picture stays at the last frame shown.</summary>
		public void Stop()
		{
			if (playing) stoppedAt = Time.time;
			playing = false;
		}

		/// <summary>The current frame, row by row from the bottom: red across, green up, blue and the shift with time.</summary>
		public Color32[] GetPixels32()
		{
			float t = playing ? Time.time : stoppedAt;
			byte blue = (byte)(127.5f + 127.5f * Math.Sin(t));
			Color32[] pixels = new Color32[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					float across = (float)x / width + t * 0.25f;
					pixels[y * width + x] = new Color32((byte)(255 * (across - Math.Floor(across))), (byte)(255 * y / height), blue, 255);
				}
			return pixels;
		}
	}
}
