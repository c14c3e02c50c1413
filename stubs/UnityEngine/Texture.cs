// Stand-in for the Unity engine: Texture and Texture2D. A Texture2D keeps a real pixel array (row
// 0 at the bottom); PackTextures lays textures side by side; EncodeToPNG writes a valid PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w, h;

		public int width
		{
			get { return w; }
		}

		public int height
		{
			get { return h; }
		}
	}

	public sealed class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			resize(width, height);
		}

		void resize(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// If the array and the texture differ in size, only the shorter length is copied and the
		/// rest is left as it was. Unity instead rejects an array smaller than the texture.
		/// </summary>
		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		}

		/// <summary>The block's pixels, row by row from its bottom row; pixels outside are skipped.</summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					int k = j * blockWidth + i;
					if (x + i >= 0 && x + i < w && y + j >= 0 && y + j < h && k < colors.Length)
					{
						pixels[(y + j) * w + x + i] = colors[k];
					}
				}
			}
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[Math.Max(0, blockWidth * blockHeight)];
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					if (x + i >= 0 && x + i < w && y + j >= 0 && y + j < h)
					{
						block[j * blockWidth + i] = pixels[(y + j) * w + x + i];
					}
				}
			}
			return block;
		}

		/// <summary>
		/// Does nothing in this stub. Unity uploads the pixels to the GPU here, but GetPixels reads
		/// the same array either way.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// Lays the textures side by side from the left, padding pixels apart, resizes this one to
		/// hold them and returns each one's rect in normalized (0..1) coordinates.
		/// </summary>
		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			int width = 0, height = 0;
			foreach (Texture2D t in textures)
			{
				width += t.w;
				height = Math.Max(height, t.h);
			}
			width += textures.Length > 1 ? padding * (textures.Length - 1) : 0;
			resize(width, height);
			Rect[] rects = new Rect[textures.Length];
			int x = 0;
			for (int i = 0; i < textures.Length; i++)
			{
				Texture2D t = textures[i];
				SetPixels(x, 0, t.w, t.h, t.pixels);
				rects[i] = new Rect((float)x / Math.Max(1, width), 0, (float)t.w / Math.Max(1, width), (float)t.h / Math.Max(1, height));
				x += t.w + padding;
			}
			return rects;
		}

		/// <summary>An 8-bit RGBA PNG of the pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color c = pixels[y * w + x];
					raw.WriteByte(toByte(c.r));
					raw.WriteByte(toByte(c.g));
					raw.WriteByte(toByte(c.b));
					raw.WriteByte(toByte(c.a));
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
			{
				raw.WriteTo(z);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			bigEndian(header, 0, (uint)w);
			bigEndian(header, 4, (uint)h);
			header[8] = 8;
			header[9] = 6;
			chunk(png, "IHDR", header);
			chunk(png, "IDAT", packed.ToArray());
			chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte toByte(float v)
		{
			return (byte)Math.Round(Mathf.Clamp01(v) * 255);
		}

		static void bigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void chunk(Stream s, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			byte[] word = new byte[4];
			bigEndian(word, 0, (uint)data.Length);
			s.Write(word, 0, 4);
			s.Write(body, 0, body.Length);
			bigEndian(word, 0, ~crc);
			s.Write(word, 0, 4);
		}
	}
}
