using UnityEngine;

/// <summary>
/// The road of a run: distance, level, road sections, road blocks, speed strips and fog.
/// </summary>
public class RoadController : MonoBehaviour
{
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

	public void backToMenu() { }
	public void gameOver() { }
	public void pause() { }
	public void play() { }
	public void resume() { }
	public void retry() { }
	public void onPrepareEnter() { }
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
