// Stand-in for the game engine's textures, materials, renderers and Resources (Unity 4 era API).
// Textures hold real pixels, (0,0) bottom-left; PNG files are read and written with BigGustave.
// Nothing is drawn: the screen stays blank. The engine can't be had here.
using System;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine {
public class Texture : Object {
	public FilterMode filterMode = FilterMode.Bilinear;
	public TextureWrapMode wrapMode;
	public virtual int width { get { return 0; } }
	public virtual int height { get { return 0; } }
}

public class Texture2D : Texture {
	int w, h;
	Color[] pixels;

	public Texture2D(int width, int height) { Resize(width, height); }
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) {}

	void Resize(int width, int height) {
		w = width;
		h = height;
		pixels = new Color[w * h];
	}

	public override int width { get { return w; } }
	public override int height { get { return h; } }

	public Color[] GetPixels() { return GetPixels(0, 0, w, h); }
	public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
		Color[] block = new Color[blockWidth * blockHeight];
		for (int j = 0; j < blockHeight; j++)
			Array.Copy(pixels, (y + j) * w + x, block, j * blockWidth, blockWidth);
		return block;
	}

	public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
	public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) {
		for (int j = 0; j < blockHeight; j++)
			Array.Copy(colors, j * blockWidth, pixels, (y + j) * w + x, blockWidth);
	}

	public void SetPixel(int x, int y, Color color) { pixels[y * w + x] = color; }

	public Color GetPixelBilinear(float u, float v) {
		float x = u * w - 0.5f, y = v * h - 0.5f;
		int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
		float fx = x - x0, fy = y - y0;
		Color Lerp(Color a, Color b, float t) {
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		return Lerp(Lerp(At(x0, y0), At(x0 + 1, y0), fx), Lerp(At(x0, y0 + 1), At(x0 + 1, y0 + 1), fx), fy);
	}

	Color At(int x, int y) { return pixels[Math.Clamp(y, 0, h - 1) * w + Math.Clamp(x, 0, w - 1)]; }

	public void Apply() {}

	// Reads the screen, which nothing draws on.
	public void ReadPixels(Rect source, int destX, int destY) {
		for (int j = 0; j < (int)source.height && destY + j < h; j++)
			for (int i = 0; i < (int)source.width && destX + i < w; i++)
				SetPixel(destX + i, destY + j, new Color(0, 0, 0, 1));
	}

	// PNG rows run from the top, so they are flipped on the way out and in.
	public byte[] EncodeToPNG() {
		PngBuilder png = PngBuilder.Create(w, h, true);
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++) {
				Color c = pixels[(h - 1 - y) * w + x];
				png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, y);
			}
		return png.Save();
	}

	public bool LoadImage(byte[] data) {
		Png png;
		try { png = Png.Open(data); }
		catch (Exception) { return false; }
		Resize(png.Width, png.Height);
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++) {
				Pixel p = png.GetPixel(x, y);
				pixels[(h - 1 - y) * w + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
			}
		return true;
	}

	static byte Byte(float f) { return (byte)Math.Round(Math.Clamp(f, 0, 1) * 255); }
}

public class Shader : Object {}

public class Material : Object {
	public Texture mainTexture;
	public Shader shader;
	public Material(Shader shader) { this.shader = shader; }
	internal Material(Material source) {
		shader = source.shader;
		mainTexture = source.mainTexture;
		name = source.name;
	}
}

// The first use of material or materials gives this renderer its own copies, so a change reaches
// only it.
public class Renderer : Component {
	internal Material[] shared = new Material[0];
	[NonSerialized] bool own;
	public Material material { get { return materials[0]; } }
	public Material[] materials {
		get {
			if (!own) {
				own = true;
				shared = shared.Select(m => new Material(m)).ToArray();
			}
			return shared;
		}
	}
}

// PNG files under Resources/ in the data folder, named without the extension.
public static class Resources {
	public static Object Load(string path, Type systemTypeInstance) {
		string file = Path.Combine(Application.dataPath, "Resources", path + ".png");
		return File.Exists(file) ? Read(file) : null;
	}

	public static Object[] LoadAll(string path, Type systemTypeInstance) { return LoadAll<Texture2D>(path); }

	public static T[] LoadAll<T>(string path) where T : Object {
		string folder = Path.Combine(Application.dataPath, "Resources", path);
		if (!Directory.Exists(folder)) return new T[0];
		return Directory.GetFiles(folder, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(Read).OfType<T>().ToArray();
	}

	static Texture2D Read(string file) {
		Texture2D t = new Texture2D(2, 2);
		t.LoadImage(File.ReadAllBytes(file));
		t.name = Path.GetFileNameWithoutExtension(file);
		return t;
	}
}
}
