// Stand-in for Unity's Texture, Texture2D and RenderTexture: the pixels are kept in a Color array, nothing is drawn.
// EncodeToPNG writes a real PNG; EncodeToJPG, with no JPEG encoder here, writes the same PNG data.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5 }

	public class Texture : Object
	{
		Color[] px;
		internal int w, h;
		internal Color[] pixels
		{
			get
			{
				if (px == null) px = new Color[w * h];
				return px;
			}
		}
		public int width { get { return w; } }
		public int height { get { return h; } }
		internal void Init(int width, int height) { w = width; h = height; px = null; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		/// <summary>
		/// The depth argument is ignored, because this stub keeps no depth buffer.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { Init(width, height); }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { Init(width, height); }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Init(width, height); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || x + blockWidth > w || y + blockHeight > h) throw new UnityException("Texture rectangle is out of bounds");
			Color[] c = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				Array.Copy(pixels, (y + j) * w + x, c, j * blockWidth, blockWidth);
			}
			return c;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != pixels.Length) throw new UnityException("SetPixels: size of data to be filled was larger than the size of data in the texture");
			Array.Copy(colors, pixels, colors.Length);
		}

		/// <summary>
		/// Apply does nothing in this stub, because the pixels live only in the array; Unity
		/// uploads them to the GPU here.
		/// </summary>
		public void Apply() { }

		public void ReadPixels(Rect source, int destX, int destY)
		{
			Texture src = RenderTexture.active;
			// With no active RenderTexture this stub leaves the pixels unchanged, whereas Unity
			// reads from the screen.
			if (src == null) return;
			for (int j = 0; j < (int)source.height; j++)
			{
				for (int i = 0; i < (int)source.width; i++)
				{
					int sx = (int)source.x + i, sy = (int)source.y + j, dx = destX + i, dy = destY + j;
					if (sx < src.w && sy < src.h && dx < w && dy < h) pixels[dy * w + dx] = src.pixels[sy * src.w + sx];
				}
			}
		}

		public byte[] GetRawTextureData()
		{
			byte[] d = new byte[pixels.Length * 4];
			for (int i = 0; i < pixels.Length; i++)
			{
				Color32 c = pixels[i];
				d[i * 4] = c.a;
				d[i * 4 + 1] = c.r;
				d[i * 4 + 2] = c.g;
				d[i * 4 + 3] = c.b;
			}
			return d;
		}

		public void LoadRawTextureData(byte[] data)
		{
			if (data.Length < pixels.Length * 4) throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = new Color32(data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3], data[i * 4]);
			}
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color32 c = pixels[y * w + x];
					raw.WriteByte(c.r);
					raw.WriteByte(c.g);
					raw.WriteByte(c.b);
					raw.WriteByte(c.a);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 6, 0, 0, 0 });
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		public byte[] EncodeToJPG() { return EncodeToPNG(); }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
			WriteBigEndian(s, (uint)data.Length);
			s.Write(t);
			s.Write(data);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { t, data })
			{
				foreach (byte b in part)
				{
					crc ^= b;
					for (int k = 0; k < 8; k++)
					{
						crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
					}
				}
			}
			WriteBigEndian(s, ~crc);
		}

		static void WriteBigEndian(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
		{
			float scale = 1f;
			while (true)
			{
				for (int size = 32; size <= maximumAtlasSize; size *= 2)
				{
					Rect[] r = Shelf(textures, padding, size, scale);
					if (r == null) continue;
					Init(size, size);
					for (int i = 0; i < textures.Length; i++)
					{
						Blit(textures[i], r[i]);
					}
					for (int i = 0; i < r.Length; i++)
					{
						r[i] = new Rect(r[i].x / size, r[i].y / size, r[i].width / size, r[i].height / size);
					}
					return r;
				}
				scale *= 0.5f;
			}
		}

		static Rect[] Shelf(Texture2D[] textures, int padding, int size, float scale)
		{
			Rect[] r = new Rect[textures.Length];
			List<int> order = new List<int>();
			for (int i = 0; i < textures.Length; i++)
			{
				order.Add(i);
			}
			order.Sort((a, b) => textures[b].h.CompareTo(textures[a].h));
			int x = 0, y = 0, row = 0;
			foreach (int i in order)
			{
				int tw = Math.Max(1, (int)(textures[i].w * scale)), th = Math.Max(1, (int)(textures[i].h * scale));
				if (x + tw > size)
				{
					x = 0;
					y += row + padding;
					row = 0;
				}
				if (tw > size || y + th > size) return null;
				r[i] = new Rect(x, y, tw, th);
				x += tw + padding;
				row = Math.Max(row, th);
			}
			return r;
		}

		void Blit(Texture2D t, Rect r)
		{
			int rw = (int)r.width, rh = (int)r.height;
			for (int j = 0; j < rh; j++)
			{
				for (int i = 0; i < rw; i++)
				{
					pixels[((int)r.y + j) * w + (int)r.x + i] = t.pixels.Length == 0 ? new Color() : t.pixels[j * t.h / rh * t.w + i * t.w / rw];
				}
			}
		}
	}
}
