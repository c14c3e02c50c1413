using UnityEngine;

/// <summary>
/// The sky follows the run's clock (UIPlaying.CurrentMoment), day or night.
/// </summary>
public class SkyboxController : MonoBehaviour
{
	public static SkyboxController Instance;

	void Awake()
	{
		Instance = this;
	}

	public void reset() { }
}
