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
		static double elapsed, real;

		/// <summary>Host.FrameTime times timeScale.</summary>
		public static float deltaTime { get; private set; } = 1f / 30;
		public static float unscaledDeltaTime { get; private set; } = 1f / 30;
		public static float time { get { return (float)elapsed; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }

		internal static void advance(float frame)
		{
			unscaledDeltaTime = frame;
			deltaTime = frame * timeScale;
			elapsed += deltaTime;
			real += frame;
			frameCount++;
		}

		internal static void reset()
		{
			elapsed = real = 0;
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

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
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

		public static void SetString(string key, string value)
		{
			values[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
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
				string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
				string text = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString();
				sb.Append(escape(p.Key)).Append('\t').Append(type).Append('\t').Append(escape(text)).Append('\n');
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
				string key = unescape(f[0]), text = unescape(f[2]);
				if (f[1] == "int")
				{
					values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				}
				else if (f[1] == "float")
				{
					values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				}
				else
				{
					values[key] = text;
				}
			}
		}

		static string escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public static class Debug
	{
		/// <summary>Printed to standard output.</summary>
		public static void Log(object message)
		{
			Console.WriteLine(message ?? "Null");
		}

		public static void Break()
		{
		}
	}
}
