// Stand-in for the Unity engine: rendering objects that keep their values (Renderer, Material,
// Shader, Camera), physics and layer settings, Resources, Profiler, and the Android bridge, which
// has no Java platform here: calls are written to the log and answer nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material materialField;

		public bool enabled { get; set; } = true;

		/// <summary>Settable here, so that a scene can give a model its size.</summary>
		public Bounds bounds { get; set; }

		public Material material
		{
			get { return materialField ?? (materialField = new Material("Standard")); }
			set { materialField = value; }
		}
	}

	public class Shader : Object
	{
		internal Shader()
		{
		}
	}

	public class Material : Object
	{
		public Material(string contents)
		{
			shader = new Shader();
			shader.name = contents;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		public bool SetPass(int pass)
		{
			return true;
		}
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>The viewport rect, normalized: (0, 0, 1, 1) is the whole screen.</summary>
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Color backgroundColor { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float fieldOfView { get; set; } = 60;

		public int pixelHeight
		{
			get { return (int)(Screen.height * rect.height); }
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3((rect.x + position.x * rect.width) * Screen.width, (rect.y + position.y * rect.height) * Screen.height, position.z);
		}
	}

	public static class Physics
	{
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
		}
	}

	public struct LayerMask
	{
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>Unity's built-in layers keep their numbers; other names get the next free one from 8.</summary>
		public static int NameToLayer(string layerName)
		{
			int i = layers.IndexOf(layerName);
			if (i < 0 && !string.IsNullOrEmpty(layerName) && layers.Count < 32)
			{
				layers.Add(layerName);
				i = layers.Count - 1;
			}
			return i;
		}
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Profiler
	{
		public static bool enabled { get; set; }
	}

	/// <summary>
	/// Each call prints "[android] class.method(args)" and answers default - or, where a Java
	/// object is asked for, a stand-in object named after the field or method it came from.
	/// </summary>
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			log(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			log(methodName, args);
			return answer<T>(methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			Console.WriteLine("[android] " + className + "." + fieldName);
			return answer<T>(fieldName);
		}

		void log(string methodName, object[] args)
		{
			Console.WriteLine("[android] " + className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
		}

		T answer<T>(string member)
		{
			return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(className + "." + member) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
