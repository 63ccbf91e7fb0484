// Engine stand-in (not Unity): camera, plain rendering and sound holders, textures, resources and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using StbImageSharp;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		/// <summary>The ray from the camera through a screen point (pixels from the bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 pos) {
			float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			var d = new Vector3((pos.x / Screen.width * 2 - 1) * t * Screen.width / Screen.height, (pos.y / Screen.height * 2 - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class Material : Object {
		Dictionary<string, object> values = new Dictionary<string, object>();
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
		/// <summary>
		/// Values are only stored and nothing here renders with them, unlike a Unity material.
		/// </summary>
		public void SetFloat(string property, float value) { values[property] = value; }
		public void SetVector(string property, Vector4 value) { values[property] = value; }
		public void SetTextureScale(string property, Vector2 scale) { values[property + "_Scale"] = scale; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class Mesh : Object {
		public CombineInstance[] parts = new CombineInstance[0];
		public void CombineMeshes(CombineInstance[] combine) { parts = combine; }
	}
	public struct CombineInstance {
		public Mesh mesh;
		public Matrix4x4 transform;
	}
	public class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets isPlaying, true when a clip is set; no sound is produced, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component {
		public float emissionRate;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public struct CharacterInfo {
		public int index;
		public Rect uv, vert;
		public float width;
	}
	public class Font : Object {
		public CharacterInfo[] characterInfo = new CharacterInfo[0];
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	/// <summary>RGBA32 pixels; (0,0) is the bottom-left pixel.</summary>
	public class Texture2D : Texture {
		byte[] data;
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) {
			this.width = width; this.height = height;
			data = new byte[width * height * 4];
		}
		public Color GetPixel(int x, int y) {
			int i = Index(x, y);
			return new Color(data[i] / 255f, data[i + 1] / 255f, data[i + 2] / 255f, data[i + 3] / 255f);
		}
		public void SetPixel(int x, int y, Color c) {
			int i = Index(x, y);
			data[i] = Byte(c.r); data[i + 1] = Byte(c.g); data[i + 2] = Byte(c.b); data[i + 3] = Byte(c.a);
		}
		// Coordinates outside the picture repeat it, as the default wrap mode does.
		int Index(int x, int y) {
			x = ((x % width) + width) % width; y = ((y % height) + height) % height;
			return (y * width + x) * 4;
		}
		static byte Byte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255); }
		internal static Texture2D FromPng(byte[] png) {
			ImageResult img = ImageResult.FromMemory(png, ColorComponents.RedGreenBlueAlpha);
			var t = new Texture2D(img.Width, img.Height);
			for (int row = 0; row < img.Height; row++)
				Array.Copy(img.Data, row * img.Width * 4, t.data, (img.Height - 1 - row) * img.Width * 4, img.Width * 4);
			return t;
		}
	}

	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Files in the Resources folder beside the program, by name without extension.</summary>
	public static class Resources {
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, null); }
		/// <summary>
		/// Unlike Unity, which loads assets built into the player, this reads .xml, .txt or .png
		/// files from disk, in that order, and caches each by its file path.
		/// </summary>
		public static Object Load(string path, Type type) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in new[] { ".xml", ".txt", ".png" }) {
				string file = Path.Combine(dir, path + ext);
				bool text = ext != ".png";
				if (!File.Exists(file) || (type != null && !type.IsAssignableFrom(text ? typeof(TextAsset) : typeof(Texture2D)))) continue;
				if (!loaded.TryGetValue(file, out Object o)) {
					o = text ? new TextAsset(File.ReadAllText(file)) : (Object)Texture2D.FromPng(File.ReadAllBytes(file));
					o.name = path;
					loaded[file] = o;
				}
				return o;
			}
			return null;
		}
	}

	/// <summary>Saved integers, read from the file PLAYERPREFS_FILE names (PlayerPrefs.txt by default) and written back by Save.</summary>
	public static class PlayerPrefs {
		/// <summary>
		/// Unlike Unity, only integers are kept, in a tab-separated text file; a line with no tab
		/// after its first character is skipped.
		/// </summary>
		static Dictionary<string, int> store;
		static string FileName { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }
		static Dictionary<string, int> Store {
			get {
				if (store == null) {
					store = new Dictionary<string, int>();
					if (File.Exists(FileName))
						foreach (string line in File.ReadAllLines(FileName, Encoding.UTF8)) {
							int tab = line.LastIndexOf('\t');
							if (tab > 0) store[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
						}
				}
				return store;
			}
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Store.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Store[key] = value; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void Save() {
			var sb = new StringBuilder();
			foreach (var p in Store) sb.Append(p.Key).Append('\t').Append(p.Value).Append('\n');
			File.WriteAllText(FileName, sb.ToString());
		}
	}
}
