using UnityEngine;

/// <summary>
/// Drives the player's car through a run; GameController passes every state change to it.
/// </summary>
public class CarController : MonoBehaviour
{
	public static CarController instance;
	public static float carSpeed;

	public GameController gameCtrl;
	public UIController uiCtrl;
	public Car currentCar;
	public Car[] cars;
	public Blow blow;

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

	// A speed strip (RoadEx_Type Accelerate or Decelerate) tells the car when it is on it.
	public void onAccelerateRoadEnter() { }
	public void onAccelerateRoadExit() { }
	public void onDecelerateRoadEnter() { }
	public void onDecelerateRoadExit() { }
}
