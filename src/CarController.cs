using UnityEngine;

/// <summary>
/// Drives the player's car through a run; GameController passes every state change to it.
/// The car sits at z = 0 and moves in x; the world moves toward -z at carSpeed.
/// </summary>
public class CarController : MonoBehaviour
{
	private const float accelerateRate = 15f;
	private const float brakeRate = 30f;
	private const float normalRate = 10f;
	private const float stripRate = 30f;
	private const float steerSpeed = 12f;
	private const float crashTime = 1f;
	private const float recoverTime = 1.5f;
	// The level's speeds ramp up over shiftTime seconds, as UIPlaying.onShiftUp does.
	private const float shiftTime = 1f;
	private const float accelerateRoadFactor = 1.2f;
	private const float decelerateRoadFactor = 0.5f;

	public static CarController instance;
	public static float carSpeed;

	public GameController gameCtrl;
	public UIController uiCtrl;
	public Car currentCar;
	public Car[] cars;
	public Blow blow;

	private int level = 1;
	private float shiftTimeLeft;
	private float stateTimeLeft;
	private bool isOnAccelerateRoad;
	private bool isOnDecelerateRoad;
	private bool isBlockCrash;

	void Awake()
	{
		instance = this;
		currentCar = cars[GameData.selectedCar];
	}

	void Update()
	{
		float dt = Time.deltaTime;
		switch (GameState.state)
		{
			case GameState.State.Play:
			case GameState.State.Tutorial:
				drive(dt);
				if (GameState.state == GameState.State.Play)
				{
					checkCrash();
				}
				break;
			case GameState.State.Crash:
				carSpeed = Mathf.MoveTowards(carSpeed, 0, brakeRate * dt);
				playEngineSound();
				leaveRoadBlock(dt);
				if ((stateTimeLeft -= dt) <= 0)
				{
					if (currentCar.blood > 0)
					{
						recover();
					}
					else
					{
						gameCtrl.gameOver();
					}
				}
				break;
			case GameState.State.Recover:
				carSpeed = Mathf.MoveTowards(carSpeed, currentCar.currentBaseSpeed, accelerateRate * currentCar.getProperty(1) * dt);
				playEngineSound();
				leaveRoadBlock(dt);
				if ((stateTimeLeft -= dt) <= 0)
				{
					gameCtrl.setState(GameState.State.Play);
				}
				break;
		}
		shiftUp(dt);
	}

	/// <summary>
	/// The tutorial's controls: A and S or the tilt steer, W or a touch on the right half
	/// accelerates, Q or a touch on the left half brakes.
	/// </summary>
	private void drive(float dt)
	{
		bool isTouch = Input.touchCount > 0;
		bool isAccelerate = Input.GetKey(KeyCode.W) || (isTouch && Input.GetTouch(0).position.x > Screen.width * 0.5f);
		bool isBrake = Input.GetKey(KeyCode.Q) || (isTouch && Input.GetTouch(0).position.x < Screen.width * 0.5f);

		float target = currentCar.currentBaseSpeed;
		float rate = normalRate;
		if (isBrake)
		{
			target = currentCar.minSpeed;
			rate = brakeRate;
			AudioController.playSound(AudioName.Car_Brake);
		}
		else if (isAccelerate)
		{
			target = currentCar.currentTopSpeed;
			rate = accelerateRate * currentCar.getProperty(1);
		}
		// An accelerate strip takes the car to its top speed, past it while accelerating; a
		// decelerate strip holds it under its base speed.
		if (isOnAccelerateRoad)
		{
			target = Mathf.Max(target, currentCar.currentTopSpeed * (isAccelerate ? accelerateRoadFactor : 1f));
			rate = stripRate;
		}
		if (isOnDecelerateRoad)
		{
			target = Mathf.Min(target, currentCar.currentBaseSpeed * decelerateRoadFactor);
			rate = stripRate;
		}
		carSpeed = Mathf.MoveTowards(carSpeed, target, rate * dt);
		playEngineSound();

		float steer = Input.acceleration.y;
		if (Input.GetKey(KeyCode.A))
		{
			steer = -1;
		}
		if (Input.GetKey(KeyCode.S))
		{
			steer = 1;
		}
		moveX(currentCar.transform.position.x + Mathf.Clamp(steer, -1, 1) * steerSpeed * currentCar.getProperty(2) * dt);
	}

	private void playEngineSound()
	{
		AudioController.playSound(carSpeed > currentCar.currentBaseSpeed + 1f ? AudioName.Car_SpeedUp : AudioName.Car_SpeedNormal);
	}

	/// <summary>The car stays on the road, edges at x = +-9.9, with the margin of UIPlaying's edge warnings.</summary>
	private void moveX(float x)
	{
		float edge = Lane.roadWidth * 0.5f - (0.5f + currentCar.CarBoxColliderWidth * 0.5f);
		Vector3 pos = currentCar.transform.position;
		currentCar.transform.position = new Vector3(Mathf.Clamp(x, -edge, edge), pos.y, pos.z);
	}

	private bool isInRoadBlock()
	{
		RoadEx ex = RoadEx.currentRoadEx;
		Vector3 pos = currentCar.transform.position;
		return ex != null && ex.roadex_Type == RoadEx.RoadEx_Type.RoadBlock && Lane.isInLane(ex.laneType, pos.x)
			&& Mathf.Abs(ex.transform.position.z - pos.z) <= 0.5f * ex.length;
	}

	/// <summary>A car that crashed into a road block moves out of the closed lane to the middle one.</summary>
	private void leaveRoadBlock(float dt)
	{
		if (isBlockCrash)
		{
			moveX(Mathf.MoveTowards(currentCar.transform.position.x, Lane.convertToXpos(1), steerSpeed * dt));
		}
	}

	/// <summary>
	/// Collisions are geometry: the car's box against each AI's lane x, z and aiLength. While the
	/// Hide item is in use the car passes through traffic.
	/// </summary>
	private void checkCrash()
	{
		isBlockCrash = isInRoadBlock();
		bool isCrash = isBlockCrash;
		if (!GameProp.instance.isPropUsing(GameProp.Type.Hide))
		{
			Vector3 pos = currentCar.transform.position;
			foreach (Ai ai in AiController.instance.createdAis)
			{
				if (Mathf.Abs(ai.transform.position.x - pos.x) < currentCar.CarBoxColliderWidth
					&& Mathf.Abs(ai.transform.position.z - pos.z) < 0.5f * (ai.aiLength + currentCar.CarBoxColliderLength))
				{
					isCrash = true;
				}
			}
		}
		if (isCrash)
		{
			currentCar.blood--;
			AudioController.playSound(AudioName.CarImpact);
			stateTimeLeft = crashTime;
			gameCtrl.setState(GameState.State.Crash);
		}
	}

	public void recover()
	{
		stateTimeLeft = recoverTime;
		gameCtrl.setState(GameState.State.Recover);
	}

	/// <summary>
	/// A level rise (RoadController.countLevel) shows the shift up and ramps the car's speeds and
	/// the shown ones to the new level's.
	/// </summary>
	private void shiftUp(float dt)
	{
		if (RoadController.countLevel > level && RoadController.countLevel <= Car.maxLevel)
		{
			level = RoadController.countLevel;
			shiftTimeLeft = shiftTime;
			uiCtrl.shiftUp();
		}
		if (shiftTimeLeft > 0)
		{
			shiftTimeLeft -= dt;
			bool isOver = shiftTimeLeft <= 0;
			if (isOver)
			{
				currentCar.currentBaseSpeed = currentCar.getBaseSpeed(level);
				currentCar.currentTopSpeed = currentCar.getTopSpeed(level);
			}
			else
			{
				float speedUp = dt * currentCar.levelSpeedUp * currentCar.getProperty(0) / shiftTime;
				currentCar.currentBaseSpeed += speedUp;
				currentCar.currentTopSpeed += speedUp;
			}
			uiCtrl.uiPlaying.onShiftUp(isOver);
		}
	}

	/// <summary>A run starts with the chosen car, the only one shown.</summary>
	private void reset()
	{
		currentCar = cars[GameData.selectedCar];
		foreach (Car car in cars)
		{
			car.gameObject.SetActive(car == currentCar);
		}
		currentCar.resetState();
		carSpeed = 0;
		level = 1;
		shiftTimeLeft = 0;
		isOnAccelerateRoad = false;
		isOnDecelerateRoad = false;
		blow.hide();
	}

	public void backToMenu()
	{
		reset();
	}

	public void gameOver()
	{
		carSpeed = 0;
		blow.show();
		AudioController.stopSound(AudioName.Car_SpeedNormal);
		AudioController.stopSound(AudioName.OnAccelerateRoad);
		AudioController.stopSound(AudioName.OnDecelerateRoad);
	}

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
		carSpeed = 0;
		AudioController.playSound(AudioName.Car_SpeedNormal);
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

	// A speed strip (RoadEx_Type Accelerate or Decelerate) tells the car when it is on it.
	public void onAccelerateRoadEnter()
	{
		isOnAccelerateRoad = true;
		uiCtrl.uiPlaying.onAccelerateRoadEnter();
		AudioController.playSound(AudioName.OnAccelerateRoad);
	}

	public void onAccelerateRoadExit()
	{
		isOnAccelerateRoad = false;
		uiCtrl.uiPlaying.onAccelerateRoadExit();
		AudioController.stopSound(AudioName.OnAccelerateRoad);
	}

	public void onDecelerateRoadEnter()
	{
		isOnDecelerateRoad = true;
		AudioController.playSound(AudioName.OnDecelerateRoad);
	}

	public void onDecelerateRoadExit()
	{
		isOnDecelerateRoad = false;
		AudioController.stopSound(AudioName.OnDecelerateRoad);
	}
}
