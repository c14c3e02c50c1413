// Stand-in for the Unity engine: the host's side of it (not Unity's API). The example program and
// the tests drive the engine only through this: scenes, frames, prefabs, input, focus and prefs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Game time of one frame, in seconds.</summary>
		public static float FrameTime { get; set; } = 1f / 30;

		/// <summary>The file PlayerPrefs live in; setting it loads the file. Null: memory only.</summary>
		public static string PrefsPath
		{
			get { return PlayerPrefs.path; }
			set { PlayerPrefs.open(value); }
		}

		public static void RegisterScene(int index, Action build)
		{
			Engine.scenes[index] = build;
		}

		/// <summary>
		/// Destroys the scene's objects (not DontDestroyOnLoad ones) at once, runs build with Awake
		/// deferred, then sends Awake/OnEnable to the active objects it made.
		/// </summary>
		public static void LoadScene(int index)
		{
			Engine.LoadScene(index);
		}

		public static void Frame()
		{
			Engine.Frame();
		}

		/// <summary>
		/// Makes go and everything under it an asset, as a prefab is: outside the scene (no
		/// messages, not found by FindObjectOfType); Instantiate gives a scene object.
		/// </summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefabMark = true;
			return go;
		}

		/// <summary>The screen's size in pixels, 800 x 480 until set; what reads it in Awake reads it
		/// when a scene loads.</summary>
		public static void SetScreen(int width, int height)
		{
			Screen.widthField = width;
			Screen.heightField = height;
		}

		/// <summary>Down in the next frame, up in the one after.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.press(key);
		}

		public static void HoldKey(KeyCode key)
		{
			Input.hold(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.release(key);
		}

		/// <summary>Holds the touch (and mouse button 0) at that screen position.</summary>
		public static void Touch(float x, float y)
		{
			Input.touch(x, y);
		}

		public static void Untouch()
		{
			Input.untouch();
		}

		public static void Tilt(float y)
		{
			Input.acceleration = new Vector3(Input.acceleration.x, y, Input.acceleration.z);
		}

		/// <summary>The first GUI.Button with that caption in the next frame's OnGUI returns true.</summary>
		public static void ClickGui(string caption)
		{
			GUI.clicks.Add(caption);
		}

		/// <summary>The first GUI.TextField showing oldText in the next frame's OnGUI returns newText.</summary>
		public static void EditGui(string oldText, string newText)
		{
			GUI.edits.Add(new KeyValuePair<string, string>(oldText, newText));
		}

		/// <summary>Sends OnApplicationPause(!focus) and OnApplicationFocus(focus) at once.</summary>
		public static void SetFocus(bool focus)
		{
			Engine.Broadcast("OnApplicationPause", !focus);
			Engine.Broadcast("OnApplicationFocus", focus);
		}

		/// <summary>Sends message(arg) to the objects named name, as a platform's native code does.</summary>
		public static void SendMessage(string name, string message, string arg)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (go.name == name)
				{
					Engine.SendToObject(go, message, arg);
				}
			}
		}

		/// <summary>Sends OnPostRender, as a camera does once it has rendered a frame.</summary>
		public static void PostRender()
		{
			Engine.Broadcast("OnPostRender");
		}

		/// <summary>The live objects of the scene, inactive ones too (not prefabs).</summary>
		public static IEnumerable<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.prefab)
				{
					list.Add(go);
				}
			}
			return list;
		}

		/// <summary>
		/// Destroys every object (DontDestroyOnLoad ones and prefabs too), clears the input and
		/// resets the time (timeScale 1, time 0), for a fresh scene in the same process.
		/// </summary>
		public static void Reset()
		{
			Engine.Reset();
		}
	}
}
