// Stand-in for the Unity engine: Behaviour, MonoBehaviour with its coroutines and Invoke timers,
// and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledField = true;

		/// <summary>On an awake behaviour of an active object this sends OnEnable / OnDisable.</summary>
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (value == enabledField)
				{
					return;
				}
				// For a behaviour that is not a MonoBehaviour only the flag changes: a playing
				// AudioSource keeps isPlaying true and only stops advancing while disabled, unlike
				// Unity, where disabling an AudioSource stops its sound.
				enabledField = value;
				MonoBehaviour b = this as MonoBehaviour;
				if ((object)b != null && go != null && !destroyed && b.awoken && Engine.InScene(go))
				{
					if (value && !b.onEnabled)
					{
						b.onEnabled = true;
						Engine.Send(b, "OnEnable");
					}
					else if (!value && b.onEnabled)
					{
						b.onEnabled = false;
						Engine.Send(b, "OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return begin(routine, null);
		}

		/// <summary>Runs the method of that name (private ones too) as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			return named(methodName, new object[0]);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return named(methodName, new object[] { value });
		}

		Coroutine named(string methodName, object[] args)
		{
			MethodInfo m = Engine.Find(GetType(), methodName, args.Length);
			if (m == null)
			{
				Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (args.Length == 1 && args[0] is IConvertible && m.GetParameters()[0].ParameterType.IsPrimitive)
			{
				args[0] = Convert.ChangeType(args[0], m.GetParameters()[0].ParameterType);
			}
			return begin(Engine.Call(this, m, args) as IEnumerator, methodName);
		}

		Coroutine begin(IEnumerator routine, string name)
		{
			if (routine == null)
			{
				return null;
			}
			if (!go.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + go.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.name = name;
			c.stack.Push(routine);
			coroutines.Add(c);
			c.step();
			return c;
		}

		/// <summary>Stops the coroutines started by that method name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.name == methodName)
				{
					c.done = true;
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines)
			{
				c.done = true;
			}
			coroutines.Clear();
		}

		internal void stepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.ready && go.activeInHierarchy)
				{
					c.step();
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Calls the method of that name after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		public bool IsInvoking(string methodName)
		{
			return invokes.Exists(p => p.Key == methodName);
		}

		internal void stepInvokes()
		{
			foreach (KeyValuePair<string, float> p in invokes.ToArray())
			{
				if (Time.time >= p.Value && invokes.Remove(p))
				{
					MethodInfo m = Engine.Find(GetType(), p.Key, 0);
					if (m == null)
					{
						Console.Error.WriteLine("Trying to Invoke method: " + GetType().Name + "." + p.Key + " couldn't be called.");
					}
					else
					{
						Engine.Call(this, m);
					}
				}
			}
		}

		internal override void Deactivated()
		{
			StopAllCoroutines();
			if (onEnabled)
			{
				onEnabled = false;
				Engine.Send(this, "OnDisable");
			}
		}
	}

	public class YieldInstruction
	{
	}

	/// <summary>Waits that many seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A running coroutine. It yields null (next frame), a WaitForSeconds, another Coroutine (waits
	/// for it) or an IEnumerator (runs it nested).
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string name;
		internal bool done;
		float until;
		Coroutine wait;
		int frame = -1;

		internal Coroutine()
		{
		}

		internal bool ready
		{
			get { return !done && frame != Time.frameCount && Time.time >= until && (wait == null || wait.done); }
		}

		internal void step()
		{
			frame = Time.frameCount;
			wait = null;
			while (!done && stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception x)
				{
					Console.Error.WriteLine(x);
					done = true;
					return;
				}
				if (done)
				{
					return;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				object y = e.Current;
				if (y is WaitForSeconds)
				{
					until = Time.time + ((WaitForSeconds)y).seconds;
					return;
				}
				if (y is Coroutine)
				{
					wait = (Coroutine)y;
					return;
				}
				if (y is IEnumerator)
				{
					stack.Push((IEnumerator)y);
					continue;
				}
				return;
			}
			done = true;
		}
	}
}
