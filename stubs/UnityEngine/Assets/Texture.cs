// Stand-in for the Unity engine (UnityEngine.Texture, UnityEngine.Texture2D, UnityEngine.TextureFormat):
// a texture is a plain RGBA pixel store in memory. Nothing is drawn; the pixels can be read back,
// written as a PNG and loaded from a PNG. Rows go bottom-up as in Unity: pixel (0, 0) and index 0
// of GetPixels are the bottom-left corner.
using System;

namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32 = 5
	}

	public class Texture : Object
	{
		internal int textureWidth;
		internal int textureHeight;

		protected Texture()
		{
		}

		public virtual int width { get { return textureWidth; } }

		public virtual int height { get { return textureHeight; } }
	}

	public class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			Allocate(width, height);
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Allocate(width, height);
		}

		private void Allocate(int width, int height)
		{
			if (width < 0 || height < 0) throw new ArgumentException("Texture size can not be negative");
			textureWidth = width;
			textureHeight = height;
			pixels = new Color[width * height];
		}

		/// <summary>Every pixel, row by row from the bottom row up.</summary>
		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		/// <summary>Replaces every pixel; the array must hold at least width * height colours.</summary>
		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length < pixels.Length)
			{
				Debug.LogError("SetPixels called with invalid number of pixels in the array");
				return;
			}
			Array.Copy(colors, pixels, pixels.Length);
		}

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length < pixels.Length)
			{
				Debug.LogError("SetPixels32 called with invalid number of pixels in the array");
				return;
			}
			for (int i = 0; i < pixels.Length; i++)
			{
				Color32 c = colors[i];
				pixels[i] = new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
			}
		}

		/// <summary>Uploads the pixels to the graphics card in Unity; here the pixels are already live.</summary>
		public void Apply()
		{
		}

		/// <summary>The texture as an 8-bit RGBA PNG file.</summary>
		public byte[] EncodeToPNG()
		{
			byte[] rgba = new byte[pixels.Length * 4];
			for (int y = 0; y < textureHeight; y++)
			{
				// PNG rows go top-down.
				int source = (textureHeight - 1 - y) * textureWidth;
				int target = y * textureWidth * 4;
				for (int x = 0; x < textureWidth; x++)
				{
					Color c = pixels[source + x];
					rgba[target + x * 4] = ToByte(c.r);
					rgba[target + x * 4 + 1] = ToByte(c.g);
					rgba[target + x * 4 + 2] = ToByte(c.b);
					rgba[target + x * 4 + 3] = ToByte(c.a);
				}
			}
			return Png.Encode(textureWidth, textureHeight, rgba);
		}

		/// <summary>
		/// Decodes a PNG (8-bit grey, grey with alpha, RGB or RGBA, not interlaced) into this texture,
		/// which takes the size of the image. False, and the texture unchanged, for anything else.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			byte[] rgba = Png.Decode(data, out w, out h);
			if (rgba == null) return false;
			Allocate(w, h);
			for (int y = 0; y < h; y++)
			{
				int source = y * w * 4;
				int target = (h - 1 - y) * w;
				for (int x = 0; x < w; x++)
					pixels[target + x] = new Color(rgba[source + x * 4] / 255f, rgba[source + x * 4 + 1] / 255f,
						rgba[source + x * 4 + 2] / 255f, rgba[source + x * 4 + 3] / 255f);
			}
			return true;
		}

		private static byte ToByte(float v)
		{
			if (!(v > 0f)) return 0;
			if (v >= 1f) return 255;
			return (byte)Math.Round(v * 255f);
		}
	}
}
