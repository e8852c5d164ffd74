// Stand-in for the rest of the Unity engine that the game's scripts call: values, time, screen,
// application, log, resources, download, sprites, colliders and audio.
using System;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		/// <summary>
		/// This identity is a struct with no values, unlike Unity's, which has w = 1.
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Time
	{
		/// <summary>
		/// Unity lets scripts write only timeScale. Here deltaTime, time, realtimeSinceStartup and
		/// frameCount are plain fields that Host.Frame advances.
		/// </summary>
		public static float timeScale = 1, deltaTime, time, realtimeSinceStartup;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, whereas Unity reports the real screen size.
		/// </summary>
		public static int width = 1080, height = 1920;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		/// <summary>The Assets folder above the running program.</summary>
		public static string dataPath = FindAssets(new DirectoryInfo(AppContext.BaseDirectory));
		public static string persistentDataPath = Path.GetFullPath("save");
		public static string streamingAssetsPath => dataPath + "/StreamingAssets";
		/// <summary>
		/// Unity reports the device language. This stub reads LANG: Japanese when it starts with
		/// "ja", otherwise English.
		/// </summary>
		public static SystemLanguage systemLanguage =>
			(Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;

		/// <summary>
		/// This only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void LoadLevel(string name) => Host.levelToLoad = name;

		static string FindAssets(DirectoryInfo dir) =>
			dir == null ? "Assets" : Directory.Exists(Path.Combine(dir.FullName, "Assets")) ? Path.Combine(dir.FullName, "Assets") : FindAssets(dir.Parent);
	}

	public static class Resources
	{
		/// <summary>An asset named after the file when Assets/Resources/path.png exists, else null.</summary>
		public static T Load<T>(string path) where T : Object, new() =>
			File.Exists(Path.Combine(Application.dataPath, "Resources", path + ".png")) ? new T { name = Path.GetFileName(path) } : null;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Reads the file that the URL names; a jar: URL into the package's assets names
	/// Assets/StreamingAssets.</summary>
	public class WWW
	{
		public readonly byte[] bytes = new byte[0];
		public readonly string error;

		/// <summary>
		/// The file is read at once in the constructor, while Unity's WWW fetches in the
		/// background.
		/// </summary>
		public WWW(string url)
		{
			string path = url.Replace("jar:file://" + Application.dataPath + "!/assets/", Application.streamingAssetsPath + "/").Replace("file://", "");
			if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			else error = "not found: " + path;
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class BoxCollider : Behaviour { }

	public class BoxCollider2D : Behaviour { }

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Plays in real time: a clip that does not loop stops after its length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1;
		bool playing;
		float startedAt;

		public bool isPlaying => playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length);

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop() => playing = false;
	}
}
