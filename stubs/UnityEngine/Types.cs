// Stand-in for the Unity engine's value types and static services (vectors, colours, Mathf,
// Random, Debug, Time, Input, Screen, Application, Resources), the members the scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}
	}

	/// <summary>A rotation kept as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp01(float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		private static System.Random rng = new System.Random();

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		/// <summary>The maximum is excluded, as Unity's integer Range does.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// NextDouble never reaches 1, so max itself is never returned, unlike Unity, whose
			// float Range includes it.
			return min + (float)rng.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message); }
		public static void LogWarning(object message) { Engine.Log.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void Restart()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
		}
	}

	public enum KeyCode
	{
		Escape,
	}

	public static class Input
	{
		private static readonly HashSet<string> pressed = new HashSet<string>();

		internal static void Press(string key)
		{
			pressed.Add(key.ToLowerInvariant());
		}

		internal static void Clear()
		{
			pressed.Clear();
		}

		public static bool GetKeyDown(string name)
		{
			// An unknown key name gives false here, whereas Unity throws an ArgumentException.
			return pressed.Contains(name.ToLowerInvariant());
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return GetKeyDown(key.ToString());
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}

	public enum SystemLanguage
	{
		English,
		Japanese,
	}

	public static class Application
	{
		/// <summary>Japanese when the LANG setting starts with "ja", English otherwise.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				return lang.StartsWith("ja", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}

		public static bool isEditor
		{
			// Always false here, whereas Unity reports true when running inside the editor.
			get { return false; }
		}

		/// <summary>The folder named by GAME_DATA_DIR, else one under the user's local data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BreadGame");
				}
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>The game's Assets folder, one level below the data folder.</summary>
		public static string dataPath
		{
			get { return Path.Combine(persistentDataPath, "Assets"); }
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Engine.LoadLevelAsync(name);
		}
	}

	/// <summary>All art is missing here: a texture request gives a blank placeholder named by its path.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return new Texture2D(2, 2) { name = path };
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			// The request is finished on return here, whereas in Unity it can still be loading
			// after the call returns.
			return new ResourceRequest { asset = Load(path), isDone = true };
		}
	}

	public class AsyncOperation
	{
		public bool isDone;

		public float progress
		{
			// Only 0 or 1 here, whereas Unity's operations report the fractions in between while
			// loading.
			get { return isDone ? 1f : 0f; }
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset;
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public sealed class Coroutine
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
