// Stand-in for the Unity engine: Input, set from outside by the host (Host.PressKey, Host.Touch,
// Host.Tilt, ...), and Screen. Down and up edges last exactly one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		/// <summary>
		/// Members take the numbers 0, 1, 2 and so on in order, not Unity's values (Space is 32 and
		/// A is 97 there), so casting a KeyCode to or from int gives other results than in Unity.
		/// </summary>
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled,
	}

	/// <summary>
	/// Only position and phase here; Unity's Touch also carries fingerId, deltaPosition, tapCount
	/// and more.
	/// </summary>
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(),
			up = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp, touching, ending;
		static Vector2 touchAt;
		static TouchPhase phase;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; internal set; }

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		// The touch drives mouse button 0, as on a phone.
		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		/// <summary>One touch while held, and in the frame it ends (phase Ended).</summary>
		public static int touchCount
		{
			get { return touching || ending ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount)
			{
				throw new ArgumentException("Index out of bounds.");
			}
			Touch t = new Touch();
			t.position = touchAt;
			t.phase = phase;
			return t;
		}

		public static Touch[] touches
		{
			get { return touchCount == 0 ? new Touch[0] : new Touch[] { GetTouch(0) }; }
		}

		internal static void press(KeyCode key)
		{
			hold(key);
			releaseNext.Add(key);
		}

		internal static void hold(KeyCode key)
		{
			if (held.Add(key))
			{
				down.Add(key);
			}
			releaseNext.Remove(key);
		}

		internal static void release(KeyCode key)
		{
			if (held.Remove(key))
			{
				up.Add(key);
			}
			releaseNext.Remove(key);
		}

		internal static void touch(float x, float y)
		{
			Vector2 p = new Vector2(x, y);
			if (!touching)
			{
				touching = true;
				ending = false;
				phase = TouchPhase.Began;
				mouseHeld = mouseDown = true;
			}
			else if (phase != TouchPhase.Began)
			{
				phase = p != touchAt ? TouchPhase.Moved : TouchPhase.Stationary;
			}
			touchAt = p;
			mousePosition = new Vector3(x, y, 0);
		}

		internal static void untouch()
		{
			if (touching)
			{
				touching = false;
				ending = true;
				phase = TouchPhase.Ended;
				mouseHeld = false;
				mouseUp = true;
			}
		}

		internal static void endFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = mouseUp = false;
			foreach (KeyCode key in releaseNext)
			{
				if (held.Remove(key))
				{
					up.Add(key);
				}
			}
			releaseNext.Clear();
			if (ending)
			{
				ending = false;
			}
			else if (touching)
			{
				phase = TouchPhase.Stationary;
			}
		}

		internal static void clear()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			releaseNext.Clear();
			mouseHeld = mouseDown = mouseUp = touching = ending = false;
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	/// <summary>A landscape phone screen, 800 x 480 unless the host sets another.</summary>
	public static class Screen
	{
		internal static int widthField = 800, heightField = 480;

		public static int width
		{
			get { return widthField; }
		}

		public static int height
		{
			get { return heightField; }
		}
	}
}
