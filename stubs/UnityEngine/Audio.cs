// Stand-in for the Unity engine: AudioSource and AudioClip. Nothing sounds; a clip is a blank
// placeholder with a name and a length, and a source "plays" it for that long in real frame time.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>Stand-in: a blank clip of that name and length in seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	/// <summary>
	/// A source plays while its object is active (deactivating stops it). A muted source still
	/// plays, as in Unity. A clip that does not loop stops after its length (Host.FrameTime a frame).
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		bool paused;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>From the start, or on from where Pause left it.</summary>
		public void Play()
		{
			if (clip == null || !enabledField || !Engine.InScene(go))
			{
				return;
			}
			if (!paused)
			{
				time = 0;
			}
			paused = false;
			isPlaying = true;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				isPlaying = false;
				paused = true;
			}
		}

		public void Stop()
		{
			isPlaying = paused = false;
			time = 0;
		}

		internal override void Tick()
		{
			if (!isPlaying || !enabledField)
			{
				return;
			}
			time += Host.FrameTime;
			if (time >= clip.length - Engine.Tolerance)
			{
				if (loop && clip.length > 0)
				{
					time = System.Math.Max(0, time - clip.length);
				}
				else
				{
					Stop();
				}
			}
		}

		internal override void Deactivated()
		{
			Stop();
		}
	}
}
