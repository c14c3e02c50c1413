// Stand-in for the Unity engine: Animation and Animator. Clips and states are blank placeholders
// with a name and a length: a played one runs for its length in scaled time (while its object is
// active), then stops - an Animator then falls back to its default state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip()
		{
		}

		/// <summary>Stand-in: a blank clip of that name and length in seconds.</summary>
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }

		/// <summary>Compile-only: a clip here has no events to run.</summary>
		public void AddEvent(AnimationEvent evt)
		{
		}
	}

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	/// <summary>
	/// Plays one clip at a time. Its default clip plays by itself when the object becomes active
	/// in the scene (Unity's playAutomatically).
	/// </summary>
	public sealed class Animation : Behaviour
	{
		readonly List<string> names = new List<string>();
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		string playing;
		float left;

		public AnimationClip clip { get; set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = names.IndexOf(newName);
			if (i >= 0)
			{
				clips[i] = clip;
			}
			else
			{
				names.Add(newName);
				clips.Add(clip);
			}
		}

		public bool isPlaying
		{
			get { return playing != null; }
		}

		public bool IsPlaying(string name)
		{
			return playing != null && playing == name;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			if ((object)clip == null)
			{
				return false;
			}
			int i = clips.FindIndex(c => ReferenceEquals(c, clip));
			return run(i >= 0 ? names[i] : clip.name, clip);
		}

		/// <summary>False for a name that was never added.</summary>
		public bool Play(string animation)
		{
			int i = names.IndexOf(animation);
			return i >= 0 && run(animation, clips[i]);
		}

		bool run(string name, AnimationClip c)
		{
			if (!Engine.InScene(go))
			{
				return false;
			}
			playing = name;
			left = c.length;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		internal override void Tick()
		{
			if (playing != null && enabledField)
			{
				left -= Time.deltaTime;
				if (left <= Engine.Tolerance)
				{
					playing = null;
				}
			}
		}

		internal override void Activated()
		{
			if (enabledField)
			{
				Play();
			}
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public sealed class AnimationClipPair
	{
		public AnimationClip originalClip;
	}

	/// <summary>Compile-only: holds no clips here.</summary>
	public sealed class AnimatorOverrideController : RuntimeAnimatorController
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public AnimationClipPair[] clips
		{
			get { return new AnimationClipPair[0]; }
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name)
		{
			return state != null && state == name;
		}
	}

	/// <summary>
	/// A state machine of named states with lengths (stand-in: AddState). It rests in its default
	/// state "Idle"; a played state runs for its length, then the default state returns. It goes
	/// back to the default state when its object is deactivated.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		const string Default = "Idle";
		readonly Dictionary<string, float> states = new Dictionary<string, float>();
		string state = Default;
		float left;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		/// <summary>Stand-in: adds a state of that length in seconds.</summary>
		public void AddState(string name, float length)
		{
			states[name] = length;
		}

		public void Play(string stateName)
		{
			Play(stateName, -1);
		}

		/// <summary>Ignored while the object is inactive; an unknown state lasts 1 s.</summary>
		public void Play(string stateName, int layer)
		{
			if (!Engine.InScene(go))
			{
				return;
			}
			float length;
			if (!states.TryGetValue(stateName, out length))
			{
				states[stateName] = length = 1f;
			}
			state = stateName;
			left = length;
		}

		public void Stop()
		{
			state = Default;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.state = state;
			return info;
		}

		internal override void Tick()
		{
			if (state != Default && enabledField)
			{
				left -= Time.deltaTime;
				if (left <= Engine.Tolerance)
				{
					state = Default;
				}
			}
		}

		internal override void Deactivated()
		{
			state = Default;
		}
	}
}
