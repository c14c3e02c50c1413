/*
 * Runs the in-race HUD: Awake routes four buttons to Event_Click, and show reads prop counts from
 * the game controller's GameProp. Each frame, Update maps the car's physical speed onto a
 * displayed speed band and adds score from the new road distance, scaled by a speed multiplier and
 * the accelerate-road doubler. Update also steps the distance milestones, the edge warnings and
 * the new-best animation. onResetRecord must run at the start of each run to zero the static
 * counters and to place the button groups for the chosen hand. onShiftUp moves the displayed speed
 * band when the road level changes.
 */
using UnityEngine;
using System;

public class UIPlaying : UIBase
{

	public UIController uiCtrl;


	//ui active button
	public GameObject btDriveFog;
	public GameObject btHide;

	public GameObject btPause;

	public GameObject btnCarmeraMode;

	//ui
	public UISprite hideProgressBar;
	GameProp gameProp;
	public UILabel numSpeed;
	public UILabel numScore;
	/// <summary>
	/// Static clock value: it is set from X_Global.GetCurrentTime on reset, advances only while in
	/// Play, and wraps to 0 once it passes 1440.
	/// </summary>
	public static float CurrentMoment;
	public UILabel MomentNum;
	public UILabel numCoins;
	public UILabel numDriveFogCount;
	public UILabel numHideCount;
	public UILabel numItemLifeCount;

	public PropertyTextures propertyLife;

	//ui data
	public static int countCoins;
	public static int countCoins_PreSave;
	public static float countTime;
	/// <summary>
	/// Score factor: 2 while on an accelerate road, 1 otherwise. It is set by onAccelerateRoadEnter
	/// and onAccelerateRoadExit and reset to 1 per run.
	/// </summary>
	int accelerateRoadDouble = 1;

	int[] scoreMultiplier = new int[] { 1, 2, 3, 4, 5 };
	public UISprite multiplierNum;
	public UISprite multiplierProgressBar;
	public UISprite multiplierProgressBarFrame;
	public string[] texturesMultiplierNum;
	public string[] texturesMultiplierProgressBar;
	public string[] texturesMultiplierProgressBarFrame;
	/// <summary>
	/// Index of the multiplier sprites now shown. It starts at 1, so a first frame at multiplier 1
	/// (index 0) swaps the sprites without the bump animation.
	/// </summary>
	int preMultiplierIndex = 1;

	public UISprite magnetProgressBar;

	public UILabel distanceHintNum;
	public GameObject distanceHintObject;
	/// <summary>
	/// Next distance that triggers a milestone hint. It is always currentDistanceHintOrder times
	/// distanceHintFlags[distanceHintFlagIndex].
	/// </summary>
	int currentDistanceHint = 1000;
	int currentDistanceHintOrder = 1000;
	int[] distanceHintFlags = new int[] { 1, 2, 5 };
	int distanceHintFlagIndex;

	public UISprite doubleGUI;
	public DistanceWarning leftWarning;
	public DistanceWarning rightWarning;

	/// <summary>
	/// Displayed speed band per road level (1-based). Start fills both lists.
	/// </summary>
	int[] showBaseSpeedList = new int[15];
	int[] showTopSpeedList = new int[15];
	float currentShowBaseSpeed;
	float currentShowTopSpeed;
	/// <summary>
	/// Road distance seen on the previous frame. Update takes the difference as this frame's
	/// scoring distance, so it must be zeroed with each run.
	/// </summary>
	public static float preDistance;

	public GameObject shiftUpObject;
	public GameObject magnetObject;

	public GameObject warningObject;
	/// <summary>
	/// Lateral |x| beyond which warningObject shows in Play or Crash.
	/// </summary>
	public const int warningLinePos = 5;
	public static float score;
	public static float showSpeedf;
	bool isButtonShow = false;

	public Transform groupDriveFogAndHideTransform;
	public Transform groupDriveFogAndHideTransformReferenceLeft;
	public Transform groupDriveFogAndHideTransformReferenceRight;

	public Transform PauseReferenceLeft;
	public Transform PauseReferenceRight;

	public Transform groupDriveFogAndHideTransformParentLeft;
	public Transform groupDriveFogAndHideTransformParentRight;

	public Vector3 leftHandPos_DriveFog;
	public Vector3 rightHandPos_DriveFog;

	public Vector3 leftHandPos_Hide;
	public Vector3 rightHandPos_Hide;
	public Vector2 leftHandPos_HideProgressBar;
	public Vector2 rightHandPos_HideProgressBar;

	public Vector3 leftHandPos_PauseBt;
	public Vector3 rightHandPos_PauseBt;

	public Transform pauseTransform;

	public bool isNewBest;
	int topScore;
	public UILabel newBest;


	/// <summary>
	/// Edge flags for the Hide and Magnet bars: true means the prop is known to be inactive. Update
	/// acts only when use starts or ends, not on every frame.
	/// </summary>
	public bool hasExitUseHide;
	public bool hasExitUseMagnet;
	void Awake ()
	{
		InitAwake ();
		AddBtnDelegateEvent (btDriveFog, Event_Click);
		AddBtnDelegateEvent (btHide, Event_Click);
		AddBtnDelegateEvent (btPause, Event_Click);
		AddBtnDelegateEvent (btnCarmeraMode, Event_Click);
		
	}

	void Start ()
	{
		// show later replaces this with uiCtrl.gameCtrl.gameProp.
		gameProp = GameProp.instance;

		showBaseSpeedList [0] = 60;
		showTopSpeedList [0] = 110;
		// Steps are +20 up to index 5 and +10 after it. Base runs 60,80,...,160,170,...,250, and
		// top runs 110,...,210,220,...,300.
		for (int i = 1; i < showBaseSpeedList.Length; i++) {
			if (i < 6) {
				showBaseSpeedList [i] = showBaseSpeedList [i - 1] + 20;
				showTopSpeedList [i] = showTopSpeedList [i - 1] + 20;
			} else {
				showBaseSpeedList [i] = showBaseSpeedList [i - 1] + 10;
				showTopSpeedList [i] = showTopSpeedList [i - 1] + 10;
			}
		}
		resetShowSpeed ();
	}

	int getValueByLevel (int[] list, int level)
	{
		// Level is 1-based and clamped to the list length: level 20 on a 15-entry list reads index
		// 14.
		level = level <= list.Length ? level : list.Length;
		return list [level - 1];
	}

	//event
	void OnApplicationPause (bool pause)
	{

		// The pause argument is not read; only GameState decides what happens. A run already in
		// Pause has its sounds stopped, and a running game is frozen with timeScale 0 and every
		// controller paused.
		if (GameState.state != GameState.State.Menu) {
			if (Tutorial.instance == null) {
				if (GameState.state == GameState.State.Pause) {
					AudioController.pauseSounds ();
				}

				if (GameState.state != GameState.State.Pause && GameState.state != GameState.State.Over
					&& GameState.state != GameState.State.SaveMe && GameState.state != GameState.State.Tutorial) {

					Time.timeScale = 0;
					uiCtrl.gameCtrl.carCtrl.pause ();
					uiCtrl.gameCtrl.roadCtrl.pause ();
					uiCtrl.gameCtrl.aiCtrl.pause ();
					uiCtrl.gameCtrl.uiCtrl.pause ();
					uiCtrl.gameCtrl.setState (GameState.State.Pause);
				}
			}
		}
	}

	void OnApplicationFocus (bool focus)
	{
	}

	public void show ()
	{
		gameObject.SetActive (true);
		magnetObject.SetActive (false);
		warningObject.active = false;

		gameProp = uiCtrl.gameCtrl.gameProp;
		isButtonShow = true;
		numDriveFogCount.text = gameProp.getPropAmounts (GameProp.Type.DriveFog).ToString ();
		numHideCount.text = gameProp.getPropAmounts (GameProp.Type.Hide).ToString ();
		// Each prop button is enabled only while at least one of that prop is owned.
		if (gameProp.hasProp (GameProp.Type.DriveFog)) {
			btDriveFog.GetComponent<UIButton> ().isEnabled = true;
		} else {
			btDriveFog.GetComponent<UIButton> ().isEnabled = false;
		}

		if (gameProp.hasProp (GameProp.Type.Hide)) {
			btHide.GetComponent<UIButton> ().isEnabled = true;
		} else {
			btHide.GetComponent<UIButton> ().isEnabled = false;
		}

		numItemLifeCount.text = gameProp.getPropAmounts (GameProp.Type.Life).ToString ();
		propertyLife.setProperty (uiCtrl.gameCtrl.carCtrl.currentCar.blood);

	}

	public void hide ()
	{
		gameObject.SetActive (false);
		isButtonShow = false;
	}

	/// <summary>
	/// isButtonShow gates the Hide progress handling in Update.
	/// </summary>
	public void showButtons ()
	{
		isButtonShow = true;

		btPause.gameObject.SetActive (true);

		btDriveFog.transform.parent.gameObject.SetActive (true);
		btHide.transform.parent.gameObject.SetActive (true);
		GameController.instance.roadCtrl.fog.showHint (true);
	}

	public void hideButtons ()
	{
		isButtonShow = false;

		btPause.gameObject.SetActive (false);

		btDriveFog.transform.parent.gameObject.SetActive (false);
		btHide.transform.parent.gameObject.SetActive (false);

		GameController.instance.roadCtrl.fog.showHint (false);

	}

	public void Event_Click (GameObject btn)
	{
		if (GameState.state != GameState.State.Menu) {

			if (btn == btPause) {
				if (GameState.state != GameState.State.Tutorial) {
					
					uiCtrl.gameCtrl.pause ();
				}
			}

			if (btn == btDriveFog) {
				// Props can be used only in Play. useProp returning true means one was spent, so
				// the count label and the button state are refreshed, and the button turns off
				// after the last one.
				if (GameState.state == GameState.State.Play) {
					if (gameProp.useProp (GameProp.Type.DriveFog)) {

						GameController.instance.roadCtrl.fog.hide (true);

						if (!gameProp.hasProp (GameProp.Type.DriveFog)) {
							btDriveFog.GetComponent<UIButton> ().isEnabled = false;
						}
						numDriveFogCount.text = gameProp.getPropAmounts (GameProp.Type.DriveFog).ToString ();
					}
				}
			}
			if (btn == btHide) {
				if (GameState.state == GameState.State.Play) {
					if (gameProp.useProp (GameProp.Type.Hide)) {

						if (!gameProp.hasProp (GameProp.Type.Hide)) {
							btHide.GetComponent<UIButton> ().isEnabled = false;
						}
						numHideCount.text = gameProp.getPropAmounts (GameProp.Type.Hide).ToString ();
					}
				}
			}
			if (btn == btnCarmeraMode) {
				// Flips the in-car camera and saves 1 for in, 0 for out. onResetRecord restores it
				// from GameData.CameraMode.
				bool isCameraIn = !uiCtrl.gameCtrl.carCtrl.currentCar.CameraCarIn.activeSelf;
				GameData.saveCameramode (isCameraIn ? 1 : 0);
				uiCtrl.gameCtrl.carCtrl.currentCar.CameraCarIn.SetActive (isCameraIn);

			}
		}
	}

	public void onResetRecord ()
	{
		// Must run before each race. It zeroes the statics that Update accumulates and resets the
		// milestone sequence to 1000.
		CurrentMoment = X_Global.GetCurrentTime ();
		uiCtrl.gameCtrl.carCtrl.currentCar.CameraCarIn.SetActive (GameData.CameraMode == 1);
		SkyboxController.Instance.reset ();
		countTime = 0;
		countCoins = 0;
		countCoins_PreSave = 0;
		score = 0;
		preDistance = 0;
		onUpdateBlood ();
		resetShowSpeed ();
		hasExitUseHide = false;
		hasExitUseMagnet = false;
		distanceHintFlagIndex = 0;
		currentDistanceHintOrder = 1000;
		currentDistanceHint = 1000;
		accelerateRoadDouble = 1;
		doubleGUI.enabled = false;
		isNewBest = false;
		topScore = GameData.getTopScore ();

		// Right-handed players get the prop group on the right and pause on the left. Left-handed
		// players get the mirror.
		if (GameData.isRightHand) {

			groupDriveFogAndHideTransform.parent = groupDriveFogAndHideTransformParentRight;
			groupDriveFogAndHideTransform.position = groupDriveFogAndHideTransformReferenceRight.position;

			pauseTransform.parent = groupDriveFogAndHideTransformParentLeft;
			pauseTransform.position = PauseReferenceLeft.position;

		} else {

			groupDriveFogAndHideTransform.parent = groupDriveFogAndHideTransformParentLeft;
			groupDriveFogAndHideTransform.position = groupDriveFogAndHideTransformReferenceLeft.position;

			pauseTransform.parent = groupDriveFogAndHideTransformParentRight;
			pauseTransform.position = PauseReferenceRight.position;

		}

		//hide hint

		GameObject child = null;

		// Hides every GUITexture child of the milestone object left from a previous run.
		for (int i = 0; i < distanceHintObject.transform.childCount; i++) {
			child = distanceHintObject.transform.GetChild (i).gameObject;

			if (child.GetComponent<GUITexture> () != null) {
				child.GetComponent<GUITexture> ().enabled = false;
			}
		}
		newBest.enabled = false;
	}

	void Update ()
	{

		if (GameState.state != GameState.State.Menu) {
			// Escape pauses only from an active driving state and never while a Tutorial instance
			// exists.
			if (Input.GetKeyDown (KeyCode.Escape) && GameState.state != GameState.State.Pause
				&& GameState.state != GameState.State.Over && GameState.state != GameState.State.SaveMe && GameState.state != GameState.State.Tutorial) {
				if (Tutorial.instance == null) {
					uiCtrl.gameCtrl.pause ();
				}
			}

			if (isButtonShow) {
				// While Hide is active, the first frame disables the button and shows the bar. The
				// bar then fills with the elapsed fraction: 3 s left of 10 gives 0.7. The first
				// frame after Hide ends hides the bar and re-enables the button if any Hide
				// remain.
				if (gameProp.isPropUsing (GameProp.Type.Hide)) {
					if (hasExitUseHide) {
						btHide.GetComponent<UIButton> ().isEnabled = false;
						hideProgressBar.gameObject.SetActive (true);
						hasExitUseHide = false;
					}
					hideProgressBar.fillAmount = 1 - gameProp.remainTime (GameProp.Type.Hide) / gameProp.getDurationTime (GameProp.Type.Hide);
				} else {
					if (!hasExitUseHide) {
						hasExitUseHide = true;
						hideProgressBar.fillAmount = 0;
						hideProgressBar.gameObject.SetActive (false);
						if (gameProp.hasProp (GameProp.Type.Hide)) {
							btHide.GetComponent<UIButton> ().isEnabled = true;
						}
					}
				}
			}

			if (gameProp.isPropUsing (GameProp.Type.Magnet)) {
				if (hasExitUseMagnet) {
					magnetObject.SetActive (true);
					hasExitUseMagnet = false;
				}
				// Unlike Hide, the magnet bar shows the remaining fraction: 3 s left of 10 gives
				// 0.3.
				magnetProgressBar.fillAmount = gameProp.remainTime (GameProp.Type.Magnet) / gameProp.getDurationTime (GameProp.Type.Magnet);
			} else {
				if (!hasExitUseMagnet) {
					hasExitUseMagnet = true;
					magnetProgressBar.fillAmount = 0;
					magnetObject.SetActive (false);
				}
			}

			Car car = GameController.instance.carCtrl.currentCar;

			float percent = 0;
			// At or above base speed, the position between the car's base and top speed maps onto
			// the displayed band. Car base 20, top 40, speed 30 gives percent 0.5, and band
			// 60..110 gives 85. Below base speed the value scales from 0: speed 10 shows 30.
			if (CarController.carSpeed >= car.currentBaseSpeed) {
				percent = (CarController.carSpeed - car.currentBaseSpeed) / (car.currentTopSpeed - car.currentBaseSpeed);
				showSpeedf = currentShowBaseSpeed + percent * (currentShowTopSpeed - currentShowBaseSpeed);
			} else {
				percent = CarController.carSpeed / car.currentBaseSpeed;
				showSpeedf = percent * currentShowBaseSpeed;
			}
			numSpeed.text = Mathf.RoundToInt (showSpeedf < 0 ? 0 : showSpeedf).ToString ();

			//计算分数
			float increaseDistance = RoadController.distance - preDistance;
			preDistance = RoadController.distance;

			// Each 10 displayed units over the band base adds 1 to the multiplier, clamped to
			// 1..5. At 85 over base 60 it is 3.5, so 10 m adds 10*3.5/5 = 7 points, or 14 on an
			// accelerate road.
			float multi = ((showSpeedf - currentShowBaseSpeed) / 10) + 1f;
			multi = multi < 1 ? 1 : multi;
			multi = multi > 5 ? 5 : multi;
			updateMultiplierProgressBar (multi);
			score += increaseDistance * multi / 5 * accelerateRoadDouble;
			numScore.text = (score <= 0 ? 0 : (int)score).ToString ();
			EventManager.onScoreUpdate (score);
			EventManager.onDistanceUpdate (increaseDistance);

			numCoins.text = countCoins.ToString ();

			if (GameState.state == GameState.State.Play) {
				countTime += Time.deltaTime;
				EventManager.onPlayTimeUpdate (Time.deltaTime);

				CurrentMoment += Time.deltaTime;
				// Wraps the clock value back to 0 once it passes 1440.
				if (CurrentMoment > 1440) {
					CurrentMoment = 0;
				}
			}
			MomentNum.text = X_Global.TimeTranslate (CurrentMoment);

			// Milestones step 1000, 2000, 5000, then ×10: at 5000 the index wraps to 0, the order
			// becomes 10000 and the next hint is 10000. The label shows whole thousands, and at
			// most one milestone fires per frame.
			if (RoadController.distance >= currentDistanceHint) {
				distanceHintNum.text = (currentDistanceHint / 1000).ToString ();
				distanceHintObject.GetComponent<Animator> ().Play ("Distance_Hint");
				distanceHintFlagIndex++;
				if (distanceHintFlagIndex >= distanceHintFlags.Length) {
					distanceHintFlagIndex = 0;
					currentDistanceHintOrder *= 10;
					currentDistanceHint = currentDistanceHintOrder * distanceHintFlags [distanceHintFlagIndex];
				} else {
					currentDistanceHint = currentDistanceHintOrder * distanceHintFlags [distanceHintFlagIndex];
				}
			}

			//警告
			if (GameState.state == GameState.State.Play || GameState.state == GameState.State.Crash) {
				if (Mathf.Abs (car.transform.position.x) > warningLinePos) {
					warningObject.SetActive (true);
				} else {
					warningObject.SetActive (false);
				}
			} else {
				warningObject.SetActive (false);
			}


			CheckWarningTips (car);
			// Fires once per run, and only if a previous top score exists (topScore != 0).
			if (!isNewBest && score > topScore && topScore != 0) {
				newBest.GetComponent<Animator> ().Play ("New_Best");
				isNewBest = true;
			}
		}
	}

	public void onShiftUp (bool isOver)
	{

		// isOver snaps to the new level's band. Otherwise it is called per frame during a shift
		// and raises the band by the level difference per second. At level 7 the base gain is
		// 170-160 = 10 per second.
		if (RoadController.countLevel <= showBaseSpeedList.Length) {
			if (isOver) {
				currentShowBaseSpeed = (getValueByLevel (showBaseSpeedList, RoadController.countLevel));
				currentShowTopSpeed = (getValueByLevel (showTopSpeedList, RoadController.countLevel));
			} else {
				currentShowBaseSpeed += Time.deltaTime * (getValueByLevel (showBaseSpeedList, RoadController.countLevel) - getValueByLevel (showBaseSpeedList, RoadController.countLevel - 1));
				currentShowTopSpeed += Time.deltaTime * (getValueByLevel (showTopSpeedList, RoadController.countLevel) - getValueByLevel (showTopSpeedList, RoadController.countLevel - 1));
			}
		}
	}

	public void showShiftUp ()
	{
		shiftUpObject.GetComponent<Animator> ().Play ("ShiftUp");
	}

	public void onUpdateBlood ()
	{
		propertyLife.setProperty (uiCtrl.gameCtrl.carCtrl.currentCar.blood);
	}

	public void onUpdateItemLifeCount ()
	{
		numItemLifeCount.text = gameProp.getPropAmounts (GameProp.Type.Life).ToString ();
	}

	/// <summary>
	/// Sets the band from RoadController.countLevel without easing.
	/// </summary>
	public void resetShowSpeed ()
	{
		currentShowBaseSpeed = (getValueByLevel (showBaseSpeedList, RoadController.countLevel));
		currentShowTopSpeed = (getValueByLevel (showTopSpeedList, RoadController.countLevel));
	}

	public void onAccelerateRoadEnter ()
	{
		accelerateRoadDouble = 2;
		doubleGUI.enabled = true;
	}

	public void onAccelerateRoadExit ()
	{
		accelerateRoadDouble = 1;
		doubleGUI.enabled = false;
	}


	void CheckWarningTips (Car CurCar)
	{

		float offX = 0;
		if (GameState.state == GameState.State.Play) {
			if (CurCar.transform.position.x <= 0) {
				// offX is the gap from the car's side to a wall at ±9.9, less 0.5. Car at x = -8
				// with width 2 gives -8+9.9-(0.5+1) = 0.4. Only the nearer side can warn, and
				// neither warns outside Play.
				offX = CurCar.transform.position.x + 9.9f - (0.5f + CurCar.CarBoxColliderWidth * 0.5f);
				if (offX < DistanceWarning.warningDistance) {
					leftWarning.show (true, offX);
					rightWarning.show (false, offX);
				} else {
					leftWarning.show (false, offX);
					rightWarning.show (false, offX);
				}
			} else {
				offX = 9.9f - CurCar.transform.position.x - (0.5f + CurCar.CarBoxColliderWidth * 0.5f);
				if (offX < DistanceWarning.warningDistance) {
					leftWarning.show (false, offX);
					rightWarning.show (true, offX);
				} else {
					leftWarning.show (false, offX);
					rightWarning.show (false, offX);
				}
			}
		} else {
			leftWarning.show (false, offX);
			rightWarning.show (false, offX);
		}
	}

	void updateMultiplierProgressBar (float multiplier)
	{
		// Index is the whole part of multiplier-1: 3.5 gives 2. Each sprite array needs at least
		// five names. The bump animation plays only when the index rises.
		int idx = (int)(multiplier - 1);
		if (idx != preMultiplierIndex) {
			if (idx > preMultiplierIndex) {
				multiplierNum.GetComponent<Animator> ().Play ("MultiplierNum");
			}
			preMultiplierIndex = idx;
			multiplierNum.spriteName = texturesMultiplierNum [idx];
			multiplierProgressBarFrame.spriteName = texturesMultiplierProgressBarFrame [idx];
			multiplierProgressBar.spriteName = texturesMultiplierProgressBar [idx];
		}
		// Fill spreads 1..5 over 0..1, so 3.5 gives 0.625. The tolerance forces 1 at the cap.
		if (Mathf.Abs (multiplier - 5) < 0.001f) {
			multiplierProgressBar.fillAmount = 1;
		} else {
			multiplierProgressBar.fillAmount = (multiplier - 1f) / (5f - 1);
		}
	}
}
