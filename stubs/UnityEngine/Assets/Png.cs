// Stand-in for the Unity engine: the PNG codec behind Texture2D.EncodeToPNG and LoadImage (Unity
// has it inside the engine). Writes 8-bit RGBA; reads 8-bit grey, grey with alpha, RGB and RGBA,
// not interlaced, with all five row filters. Pixels are RGBA bytes, rows top-down as in the file.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	internal static class Png
	{
		private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		private static uint[] crcTable;

		public static byte[] Encode(int width, int height, byte[] rgba)
		{
			MemoryStream file = new MemoryStream();
			file.Write(Signature, 0, Signature.Length);

			byte[] header = new byte[13];
			WriteInt(header, 0, (uint)width);
			WriteInt(header, 4, (uint)height);
			header[8] = 8;	// bit depth
			header[9] = 6;	// colour type: RGBA
			header[10] = 0;	// deflate
			header[11] = 0;	// adaptive filtering
			header[12] = 0;	// not interlaced
			WriteChunk(file, "IHDR", header);

			// Each row starts with its filter type; 0 (None) keeps the bytes as they are.
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
			{
				int stride = width * 4;
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(rgba, y * stride, stride);
				}
			}
			WriteChunk(file, "IDAT", packed.ToArray());
			WriteChunk(file, "IEND", new byte[0]);
			return file.ToArray();
		}

		/// <summary>The RGBA bytes of a PNG and its size, or null when the data is not a PNG this can read.</summary>
		public static byte[] Decode(byte[] data, out int width, out int height)
		{
			width = 0;
			height = 0;
			try
			{
				return DecodeOrThrow(data, out width, out height);
			}
			catch (Exception e) when (e is InvalidDataException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
			{
				width = 0;
				height = 0;
				return null;
			}
		}

		private static byte[] DecodeOrThrow(byte[] data, out int width, out int height)
		{
			width = 0;
			height = 0;
			// Anything that is not a PNG gives null, and so LoadImage fails, whereas Unity's
			// Texture2D.LoadImage also decodes JPG data.
			if (data == null || data.Length < Signature.Length) return null;
			for (int i = 0; i < Signature.Length; i++)
				if (data[i] != Signature[i]) return null;

			int bitDepth = 0, colourType = -1, interlace = 0;
			MemoryStream packed = new MemoryStream();
			int pos = Signature.Length;
			while (pos + 8 <= data.Length)
			{
				int length = (int)ReadInt(data, pos);
				string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
				int body = pos + 8;
				if (length < 0 || body + length + 4 > data.Length) return null;
				if (type == "IHDR")
				{
					width = (int)ReadInt(data, body);
					height = (int)ReadInt(data, body + 4);
					bitDepth = data[body + 8];
					colourType = data[body + 9];
					interlace = data[body + 12];
				}
				else if (type == "IDAT")
					packed.Write(data, body, length);
				else if (type == "IEND")
					break;
				pos = body + length + 4;
			}

			int channels;
			switch (colourType)
			{
				case 0: channels = 1; break;
				case 2: channels = 3; break;
				case 4: channels = 2; break;
				case 6: channels = 4; break;
				default: return null;
			}
			if (bitDepth != 8 || interlace != 0 || width <= 0 || height <= 0) return null;
			if ((long)width * height > 100000000L) return null;

			int stride = width * channels;
			byte[] raw = new byte[(long)(stride + 1) * height];
			packed.Position = 0;
			using (ZLibStream z = new ZLibStream(packed, CompressionMode.Decompress))
			{
				int read = 0;
				while (read < raw.Length)
				{
					int n = z.Read(raw, read, raw.Length - read);
					if (n == 0) return null;
					read += n;
				}
			}

			byte[] image = new byte[stride * height];
			for (int y = 0; y < height; y++)
			{
				int filter = raw[y * (stride + 1)];
				int src = y * (stride + 1) + 1;
				int row = y * stride;
				int previous = row - stride;
				for (int i = 0; i < stride; i++)
				{
					int a = i >= channels ? image[row + i - channels] : 0;
					int b = y > 0 ? image[previous + i] : 0;
					int c = i >= channels && y > 0 ? image[previous + i - channels] : 0;
					int x = raw[src + i];
					switch (filter)
					{
						case 0: break;
						case 1: x += a; break;
						case 2: x += b; break;
						case 3: x += (a + b) / 2; break;
						case 4: x += Paeth(a, b, c); break;
						default: return null;
					}
					image[row + i] = (byte)x;
				}
			}

			byte[] rgba = new byte[width * height * 4];
			for (int p = 0; p < width * height; p++)
			{
				int s = p * channels, t = p * 4;
				switch (channels)
				{
					case 1:
						rgba[t] = rgba[t + 1] = rgba[t + 2] = image[s];
						rgba[t + 3] = 255;
						break;
					case 2:
						rgba[t] = rgba[t + 1] = rgba[t + 2] = image[s];
						rgba[t + 3] = image[s + 1];
						break;
					case 3:
						rgba[t] = image[s];
						rgba[t + 1] = image[s + 1];
						rgba[t + 2] = image[s + 2];
						rgba[t + 3] = 255;
						break;
					default:
						Array.Copy(image, s, rgba, t, 4);
						break;
				}
			}
			return rgba;
		}

		private static int Paeth(int a, int b, int c)
		{
			int p = a + b - c;
			int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			if (pa <= pb && pa <= pc) return a;
			if (pb <= pc) return b;
			return c;
		}

		private static void WriteChunk(Stream file, string type, byte[] body)
		{
			byte[] head = new byte[8];
			WriteInt(head, 0, (uint)body.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			file.Write(head, 0, 8);
			file.Write(body, 0, body.Length);

			// The CRC covers the chunk type and body.
			uint crc = 0xFFFFFFFFu;
			crc = UpdateCrc(crc, head, 4, 4);
			crc = UpdateCrc(crc, body, 0, body.Length);
			byte[] tail = new byte[4];
			WriteInt(tail, 0, crc ^ 0xFFFFFFFFu);
			file.Write(tail, 0, 4);
		}

		private static uint UpdateCrc(uint crc, byte[] bytes, int offset, int count)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				crcTable = table;
			}
			for (int i = offset; i < offset + count; i++)
				crc = crcTable[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}

		private static void WriteInt(byte[] bytes, int offset, uint value)
		{
			bytes[offset] = (byte)(value >> 24);
			bytes[offset + 1] = (byte)(value >> 16);
			bytes[offset + 2] = (byte)(value >> 8);
			bytes[offset + 3] = (byte)value;
		}

		private static uint ReadInt(byte[] bytes, int offset)
		{
			return (uint)(bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3]);
		}
	}
}
