// Stand-in for Unity's engine (UnityEngine.Sprite, Renderer, SpriteRenderer, Material, Texture, Texture2D, RenderTexture): nothing is drawn; sizes, colours and a real PNG of a blank screen.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Sprite : Object
	{
		const float pixelsPerUnit = 100f;
		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }
		// Local bounds in units, centred on the pivot (the sprite's centre).
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }

		// A blank sprite of width x height pixels, as Resources makes from a placeholder image.
		public static Sprite Create(string name, float width, float height)
		{
			var tex = new Texture2D((int)width, (int)height) { name = name };
			return new Sprite { texture = tex, rect = new Rect(0f, 0f, width, height), name = name };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		[NonSerialized] Material instance;

		// Each renderer gets its own material on first use, as Unity copies the shared one.
		public Material material { get { return instance ?? (instance = new Material()); } }

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;

		// World bounds: the sprite's size under the transform's scale, at its position.
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 s = sprite.bounds.size, l = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x * l.x), Math.Abs(s.y * l.y), Math.Abs(s.z * l.z)));
			}
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;

		internal Material() { }

		// The one property this material keeps is its colour.
		public bool HasProperty(string propertyName) { return propertyName == "_Color"; }
	}

	public enum TextureFormat { ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Texture2D : Texture
	{
		// Every pixel has this one RGBA colour: new textures are clear, a read screen is opaque black.
		readonly byte[] fill = new byte[4];

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

		// Reads the active render target: nothing is drawn, so the screen is blank (opaque black).
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { fill[0] = fill[1] = fill[2] = 0; fill[3] = 255; }

		public byte[] EncodeToPNG()
		{
			int rowLength = width * 4 + 1;
			var row = new byte[rowLength];
			for (int x = 0; x < width; x++) Buffer.BlockCopy(fill, 0, row, 1 + x * 4, 4);
			var deflated = new MemoryStream();
			using (var z = new ZLibStream(deflated, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) z.Write(row, 0, rowLength);
			var header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8; header[9] = 6; // 8 bits per channel, RGBA
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", deflated.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			Buffer.BlockCopy(data, 0, body, 4, data.Length);
			var n = new byte[4];
			BigEndian(n, 0, (uint)data.Length);
			s.Write(n, 0, 4);
			s.Write(body, 0, body.Length);
			BigEndian(n, 0, Crc32(body));
			s.Write(n, 0, 4);
		}

		static uint Crc32(byte[] bytes)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}

		static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
	}
}
