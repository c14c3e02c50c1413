// Stand-in for the Unity engine: Time, Application (level loading, platform, data path),
// PlayerPrefs (kept in memory and in the file the host names) and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static double elapsed;

		/// <summary>Host.FrameTime times timeScale.</summary>
		public static float deltaTime { get; private set; } = 1f / 30;
		public static float unscaledDeltaTime { get; private set; } = 1f / 30;
		public static float time { get { return (float)elapsed; } }
		static float scale = 1;

		/// <summary>A value below 0 is refused with an error; the scale stays as it was.</summary>
		public static float timeScale
		{
			get { return scale; }
			set
			{
				if (value < 0)
				{
					Debug.LogError("Time.timeScale is out of range: it can't be below 0.");
					return;
				}
				scale = value;
			}
		}
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }

		internal static void advance(float frame)
		{
			unscaledDeltaTime = frame;
			deltaTime = frame * timeScale;
			elapsed += deltaTime;
			frameCount++;
		}

		internal static void reset()
		{
			elapsed = 0;
			frameCount = 0;
			timeScale = 1;
			deltaTime = unscaledDeltaTime = Host.FrameTime;
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor, WindowsPlayer, Android,
	}

	public static class Application
	{
		static string data;

		public static int loadedLevel { get; internal set; }

		/// <summary>Android unless the host says otherwise: the game is an Android game.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		/// <summary>A folder Data under the current directory unless the host sets it; made on use.</summary>
		public static string dataPath
		{
			get
			{
				if (data == null)
				{
					data = Path.Combine(Directory.GetCurrentDirectory(), "Data");
				}
				Directory.CreateDirectory(data);
				return data;
			}
			set { data = value; }
		}

		/// <summary>At the end of the frame, destroys the scene (not DontDestroyOnLoad objects) and builds scene index.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}
	}

	/// <summary>
	/// Saved values, written to Host.PrefsPath on every change, one "key TAB type TAB value" a line.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string path;

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
			Save();
		}

		public static void Save()
		{
			if (path == null)
			{
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in values)
			{
				string text = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString();
				sb.Append(p.Key).Append('\t').Append(p.Value is int ? "int" : "float").Append('\t').Append(text).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		internal static void open(string file)
		{
			path = file;
			values.Clear();
			if (file == null || !File.Exists(file))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3)
				{
					continue;
				}
				if (f[1] == "int")
				{
					values[f[0]] = int.Parse(f[2], CultureInfo.InvariantCulture);
				}
				else
				{
					values[f[0]] = float.Parse(f[2], CultureInfo.InvariantCulture);
				}
			}
		}
	}

	public static class Debug
	{
		/// <summary>Printed to standard output.</summary>
		public static void Log(object message)
		{
			Console.WriteLine(message ?? "Null");
		}

		/// <summary>Printed to standard error.</summary>
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message ?? "Null");
		}

		public static void Break()
		{
		}
	}
}
