// Stand-in for the engine's runtime services: Time, Input, Application, Screen, Debug, Random,
// Resources and the assets it returns, Camera, Canvas, AudioSource, TextMesh and WaitForSeconds.
// Nothing is drawn or heard: textures keep their size and pixels, clips their name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Game time moves 0.02 s a frame, and only when frames are played.
		/// </summary>
		public static float time { get { return (float)(Engine.frame * Engine.FrameTime); } }
		public static float fixedTime { get { return time; } }
		public static float deltaTime { get { return (float)Engine.FrameTime; } }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseUp;

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void Clear()
		{
			keysDown.Clear();
			mouseUp = false;
		}
	}

	public enum RuntimePlatform { LinuxPlayer }

	public enum NetworkReachability { NotReachable }

	public static class Application
	{
		/// <summary>
		/// The save folder: the host's --data folder; tests set their own.
		/// </summary>
		public static string persistentDataPath = "save";

		public static string version { get { return "1.0"; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }

		/// <summary>
		/// Sends OnApplicationQuit; the host ends after the command that quit.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			if (!Engine.QuitRequested)
				Engine.Broadcast("OnApplicationQuit");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// The renderer is not rebuilt, so no picture is written: the shot is only reported.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			Console.WriteLine("Application.CaptureScreenshot " + filename + " x" + superSize);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		public static float value { get { return (float)rng.NextDouble(); } }

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>
		/// Resources/path.json is a prefab, .txt a TextAsset, .png a Texture2D or Sprite, .wav an
		/// AudioClip; a missing file gives null. Each asset is loaded once.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object o;
			if (cache.TryGetValue(key, out o))
				return o;
			string file = Path.Combine(Prefab.Folder, "Resources", path);
			if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".json"))
				o = Prefab.Load("Resources/" + path + ".json", true);
			else if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
				o = new TextAsset(File.ReadAllText(file + ".txt", Encoding.UTF8));
			else if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png"))
				o = Texture2D.FromPng(File.ReadAllBytes(file + ".png"));
			else if (type == typeof(Sprite) && File.Exists(file + ".png"))
				o = new Sprite((Texture2D)Load(path, typeof(Texture2D)));
			else if (type.IsAssignableFrom(typeof(AudioClip)) && File.Exists(file + ".wav"))
				o = new AudioClip();
			if (o == null)
				return null;
			if (!(o is GameObject))
				o.name = Path.GetFileName(path);
			cache[key] = o;
			return o;
		}

		public static void UnloadUnusedAssets() { }

		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text) { this.text = text; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Width and height come from the PNG header; the pixels start clear.
		/// </summary>
		internal static Texture2D FromPng(byte[] png)
		{
			return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
		}

		static int BigEndian(byte[] b, int at)
		{
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}

		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public Sprite(Texture2D texture)
		{
			this.texture = texture;
			name = texture.name;
		}
	}

	public class AudioClip : Object
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first active camera in the scene.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.activeInHierarchy && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>
		/// There is no projection: the point is returned as given.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip;
		public float volume = 1f;

		/// <summary>
		/// A clip plays, looping, until it is stopped or paused.
		/// </summary>
		public bool isPlaying { get { return playing && clip != null; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
