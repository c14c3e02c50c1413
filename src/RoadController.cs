using UnityEngine;

/// <summary>
/// The road of a run: distance, level, road sections, road blocks, speed strips and fog.
/// </summary>
public class RoadController : MonoBehaviour
{
	// The level rises every levelDistance of the run.
	private const float levelDistance = 1000f;

	public static RoadController instance;
	public static float distance;
	public static int countLevel = 1;
	public static bool isInTunnel;

	public GameController gameCtrl;
	public AiController aiCtrl;
	public Fog fog;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// Only a moving run counts distance: Play, and the tutorial's drive.
		if(GameState.state == GameState.State.Play || GameState.state == GameState.State.Tutorial)
		{
			distance += CarController.carSpeed * MySmoothDeltaTime.deltaTime;
		}

		if(GameState.state == GameState.State.Play)
		{
			if(distance >= countLevel * levelDistance)
			{
				aiCtrl.aiCreator.changeDifficultByDistance();
			}
		}
	}

	private void reset()
	{
		distance = 0;
		countLevel = 1;
		isInTunnel = false;
	}

	public void backToMenu()
	{
		reset();
	}

	public void gameOver() { }
	public void pause() { }

	public void play()
	{
		reset();
	}

	public void resume() { }

	public void retry()
	{
		reset();
	}

	public void onPrepareEnter()
	{
		// The run after the tutorial starts from zero, as UIPlaying's score does.
		distance = 0;
	}

	public void onPrepareExit() { }
	public void onPlayEnter() { }
	public void onPlayExit() { }
	public void onCrashEnter() { }
	public void onCrashExit() { }
	public void onRecoverEnter() { }
	public void onRecoverExit() { }
	public void onOverEnter() { }
	public void onOverExit() { }
	public void onPauseEnter() { }
	public void onPauseExit() { }
	public void onUIEnter() { }
	public void onUIExit() { }
}
