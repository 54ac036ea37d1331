// Stand-in for the Unity engine's device and player services (UnityEngine): time, input, screen,
// device facts (read from this machine), quality levels, the log, saved preferences, textures,
// downloads and the Android bridge. The renderer is not rebuilt: the screen reads back blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Reset () { timeScale = 1; deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; }

		internal static void Advance (float frame)
		{
			unscaledDeltaTime = frame;
			deltaTime = frame * timeScale;
			time += deltaTime;
			realtimeSinceStartup += frame;
		}
	}

	/// <summary>The pointer: the start sets touchHeld; the down and up edges last one frame.</summary>
	public static class Input
	{
		public static bool touchHeld;
		static bool wasHeld, down, up;
		internal static void NextFrame ()
		{
			down = touchHeld && !wasHeld;
			up = !touchHeld && wasHeld;
			wasHeld = touchHeld;
		}
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}

	/// <summary>This machine's cores and memory; the start or a test may set others.</summary>
	public static class SystemInfo
	{
		public static int processorCount = Environment.ProcessorCount;
		public static int systemMemorySize = (int)(GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes / (1024 * 1024));
	}

	public static class QualitySettings
	{
		public static string[] names = new string[0];
		public static int level;
		public static void SetQualityLevel (int index) { level = index; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { English, French, Portuguese, Spanish, Russian, Chinese, Korean, Japanese, German, Polish, Thai, Vietnamese, Unknown, ChineseSimplified, ChineseTraditional }

	public static class Application
	{
		public static int targetFrameRate;
		public static string persistentDataPath = Path.GetFullPath ("save");
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		static readonly string[] codes = { "en", "fr", "pt", "es", "ru", "zh", "ko", "ja", "de", "pl", "th", "vi" };

		/// <summary>The device's language, from the environment's LANG (fr_FR.UTF-8 is French, zh_CN simplified Chinese).</summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable ("LANG") ?? "";
				int i = Array.IndexOf (codes, lang.Length >= 2 ? lang.Substring (0, 2).ToLowerInvariant () : "");
				// Chinese with a region is reported as its variant: zh_CN and zh_SG simplified, others traditional.
				if (i == (int)SystemLanguage.Chinese && lang.Length >= 5 && lang [2] == '_')
					return lang.Substring (3, 2) == "CN" || lang.Substring (3, 2) == "SG" ? SystemLanguage.ChineseSimplified : SystemLanguage.ChineseTraditional;
				return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
			}
		}

		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL (string url) { Console.WriteLine ("[open url] " + url); }

		/// <summary>Writes the screen, which reads back blank, as a PNG file.</summary>
		public static void CaptureScreenshot (string filename)
		{
			File.WriteAllBytes (filename, new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG ());
		}
	}

	/// <summary>The player's log: a file in persistentDataPath.</summary>
	public static class Debug
	{
		public static void Log (object message)
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			File.AppendAllText (Path.Combine (Application.persistentDataPath, "Player.log"), message + Environment.NewLine);
		}
	}

	/// <summary>Saved at once to PlayerPrefs.json in persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string> ();
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload ()
		{
			values = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath)) : new Dictionary<string, string> ();
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int v;
			return values.ContainsKey (key) && int.TryParse (values [key], out v) ? v : defaultValue;
		}
		public static string GetString (string key, string defaultValue = "") { return values.ContainsKey (key) ? values [key] : defaultValue; }
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		public static void SetString (string key, string value)
		{
			values [key] = value;
			Save ();
		}
		public static void Save ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (values));
		}
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets () { }
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>RGBA pixels in memory, encoded and decoded as PNG.</summary>
	public class Texture2D : Texture
	{
		byte[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) { Resize (width, height); }

		void Resize (int w, int h)
		{
			width = w;
			height = h;
			pixels = new byte[w * h * 4];
		}

		/// <summary>Copies a region of the screen, which reads back blank (black, opaque).</summary>
		public void ReadPixels (Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				for (int x = 0; x < (int)source.width && destX + x < width; x++) {
					int i = ((destY + y) * width + destX + x) * 4;
					pixels [i] = pixels [i + 1] = pixels [i + 2] = 0;
					pixels [i + 3] = 255;
				}
		}

		public void Apply () { }

		public byte[] EncodeToPNG ()
		{
			MemoryStream png = new MemoryStream ();
			new ImageWriter ().WritePng (pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray ();
		}

		internal bool LoadImage (byte[] data)
		{
			try {
				ImageResult image = ImageResult.FromMemory (data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				Resize (image.Width, image.Height);
				pixels = image.Data;
				return true;
			} catch (Exception) {
				return false;
			}
		}
	}

	/// <summary>Reads a file:// or http:// address; the coroutine that yields it waits until done.</summary>
	public class WWW
	{
		public string error;
		public byte[] bytes;
		public bool isDone { get; private set; }

		public WWW (string url)
		{
			try {
				Uri uri = new Uri (url);
				bytes = uri.IsFile ? File.ReadAllBytes (uri.LocalPath) : new System.Net.Http.HttpClient ().GetByteArrayAsync (uri).Result;
			} catch (Exception e) {
				error = e.GetBaseException ().Message;
			}
			isDone = true;
		}

		public void LoadImageIntoTexture (Texture2D tex)
		{
			if (bytes == null || !tex.LoadImage (bytes))
				error = error ?? "not an image";
		}
	}

	/// <summary>The Android bridge as far as the game uses it: the device's installed packages,
	/// which are none unless the start or a test adds some.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public static List<string> installedPackages = new List<string> ();
		readonly object value;

		public AndroidJavaObject (object value) { this.value = value; }

		public T Call<T> (string methodName, params object[] args)
		{
			object result;
			switch (methodName) {
			case "getPackageManager": result = this; break;
			case "getInstalledPackages": result = new AndroidJavaObject (installedPackages.ToList ()); break;
			case "size": result = ((List<string>)value).Count; break;
			case "get": result = new AndroidJavaObject (((List<string>)value) [(int)args [0]]); break;
			default: throw new NotSupportedException (methodName);
			}
			return (T)result;
		}

		/// <summary>The one field read: a package's name.</summary>
		public T Get<T> (string fieldName) { return (T)value; }

		/// <summary>No Java reference is held here to release.</summary>
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }

		/// <summary>The current activity.</summary>
		public T GetStatic<T> (string fieldName) { return (T)(object)new AndroidJavaObject (fieldName); }
	}
}
