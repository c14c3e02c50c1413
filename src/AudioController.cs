/// <summary>
/// Static front of the scene's Audios.
/// </summary>
public class AudioController
{
	private static Audios audios;

	public static void init(Audios newAudios)
	{
		audios = newAudios;
		audios.init();
	}

	public static void playSound(AudioName name)
	{
		if (audios != null)
		{
			audios.playSound(name);
		}
	}

	public static void stopSound(AudioName name)
	{
		if (audios != null)
		{
			audios.stopSound(name);
		}
	}

	public static void stopAllSounds()
	{
		if (audios != null)
		{
			audios.stopAllSounds();
		}
	}

	public static void pauseSounds()
	{
		if (audios != null)
		{
			audios.pauseSounds();
		}
	}

	public static void resumeSounds()
	{
		if (audios != null)
		{
			audios.resumeSounds();
		}
	}

	// The options screen switches music and sound effects through these.
	public static void turnOnMusic()
	{
		if (audios != null)
		{
			audios.turnOnMusic();
		}
	}

	public static void turnOffMusic()
	{
		if (audios != null)
		{
			audios.turnOffMusic();
		}
	}

	public static void turnOnEffect()
	{
		if (audios != null)
		{
			audios.turnOnEffect();
		}
	}

	public static void turnOffEffect()
	{
		if (audios != null)
		{
			audios.turnOffEffect();
		}
	}
}
