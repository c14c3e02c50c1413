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
		audios.playSound(name);
	}

	public static void stopSound(AudioName name)
	{
		audios.stopSound(name);
	}

	public static void stopAllSounds()
	{
		audios.stopAllSounds();
	}

	public static void pauseSounds()
	{
		audios.pauseSounds();
	}

	public static void resumeSounds()
	{
		audios.resumeSounds();
	}

	// The options screen switches music and sound effects through these.
	public static void turnOnMusic()
	{
		audios.turnOnMusic();
	}

	public static void turnOffMusic()
	{
		audios.turnOffMusic();
	}

	public static void turnOnEffect()
	{
		audios.turnOnEffect();
	}

	public static void turnOffEffect()
	{
		audios.turnOffEffect();
	}
}
