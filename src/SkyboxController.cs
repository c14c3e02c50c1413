using UnityEngine;

/// <summary>
/// The sky follows the run's clock (UIPlaying.CurrentMoment, minutes of the day): the day sky from
/// 6:00 to 18:00, else the night sky, on the sky dome's renderer.
/// </summary>
public class SkyboxController : MonoBehaviour
{
	private const float dayStart = 360f;
	private const float dayEnd = 1080f;

	public static SkyboxController Instance;

	public Texture daySky;
	public Texture nightSky;

	void Awake()
	{
		Instance = this;
	}

	public void reset()
	{
		updateSky();
	}

	void Update()
	{
		updateSky();
	}

	private void updateSky()
	{
		bool isDay = UIPlaying.CurrentMoment >= dayStart && UIPlaying.CurrentMoment < dayEnd;
		GetComponent<Renderer>().material.mainTexture = isDay ? daySky : nightSky;
	}
}
