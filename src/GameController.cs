/*
 * Keeps the global GameState and forwards each game-flow command (menu, store, play, pause,
 * resume, retry, game over) to the car, road, AI and UI controllers. Whenever the state changes,
 * it runs their exit and enter hooks. Awake stores the singleton and runs the global setup once,
 * behind a static flag. Start then fetches the controllers and the prop system and enters the flow
 * chosen by the static enterMode. Each frame it mirrors the state into an inspector field and
 * feeds frame time to MySmoothDeltaTime.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	//-------------------------------------------------------------
	#region Enum
	public enum EnterMode
	{
		UI_MainMenu,
		UI_Store_Play,
		Scene,
	}
	#endregion
	
	//-------------------------------------------------------------
	#region Fields
	private const float fakeLoadingTime = 5f;

	public AiController aiCtrl;
	public CarController carCtrl;
	public RoadController roadCtrl;
	public UIController uiCtrl;
	/// <summary>
	/// Parent for instantiated pages such as the tutorial; Fog also parents its hint here.
	/// </summary>
	public UnityEngine.Transform PageParent;
	//---------------

	public GameProp gameProp;

	//---------------
	public GameState.State state;

	public GameObject tutorialPrefab;
	public GameObject tutorialPrefab_LeftHand;

	//---------------
	public static GameController _instance;
	public static EnterMode enterMode;
	public static int currentLevel;
	public static AndroidJavaClass jc;
	public static AndroidJavaObject currentActivity;
	public static bool isDebugMode = false;
	public static bool isUseFixedUpdate = false;

	public static bool isAdFree = false;

	/// <summary>
	/// Static, so it survives scene loads; the setup in Awake runs once per application run.
	/// </summary>
	private static bool isInit = false;
	private static bool isHideFakeLoading = false;
	private static int delayHideFakeCount = 2;
	#endregion
	
	//-------------------------------------------------------------
	#region Properties
	public static GameController instance
    {
        // Falls back to a scene search when Awake has not yet stored the instance, and returns
        // null if none exists.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameController)) as GameController;
            }
            return _instance;
        }
    }
	#endregion
	
	//-------------------------------------------------------------
	#region Unity callbacks
	void Awake()
	{
		currentLevel = Application.loadedLevel;

		// Overwrites any earlier instance, so after a scene load the static points at this scene's
		// controller.
		_instance = this;
		MySmoothDeltaTime.clear();

		if(!isInit)
		{
			// Init GlobalDefine
			GlobalDefine.init();

			// Register Listener
			UIMoreCoins.registerListener();


			// Load Data
			GameData.init();

			isInit = true;
		}
	}

	void Start ()
	{
		carCtrl = CarController.instance;
		roadCtrl = RoadController.instance;
		aiCtrl = AiController.instance;
		uiCtrl = UIController.instance;
		
		gameProp = GameProp.instance;
		gameProp.init();

		// enterMode is static and is UI_MainMenu, its first value, when never assigned.
		switch(enterMode)
        {
        	case EnterMode.UI_MainMenu:
				backToMenu();
                break;
			case EnterMode.UI_Store_Play:
				backToStore();
				showFeatureView();
                break;
			case EnterMode.Scene:
				play();
                break;
        }

	}

	void Update ()
	{
		// Copy for viewing only; writing this field does not change GameState.
		state = GameState.state;

		// Check FPS
		MySmoothDeltaTime.insertDeltaTime(Time.deltaTime);
	}
	#endregion
	
	//-------------------------------------------------------------
	#region Public Functions
	public void backToMenu()
	{
		AudioController.stopAllSounds();
		
		// Reset here because pause() sets timeScale to 0.
		Time.timeScale = 1f;
		
		if(carCtrl != null)
		{
			carCtrl.backToMenu();
		}
		
		if(roadCtrl != null)
		{
			roadCtrl.backToMenu();
		}
		
		if(aiCtrl != null)
		{
			aiCtrl.backToMenu();
		}
		
		if(uiCtrl != null)
		{
			uiCtrl.backToMenu();
		}
		
		setState(GameState.State.UI);
	}

	/// <summary>
	/// Unlike backToMenu, it leaves Time.timeScale as it is and notifies only the UI controller.
	/// </summary>
	public void backToOver()
	{
		AudioController.stopAllSounds();
		
		if(uiCtrl != null)
		{
			uiCtrl.backToOver();
		}
		
		setState(GameState.State.Over);
	}

	public void backToStore()
	{
		AudioController.stopAllSounds();
		
		if(uiCtrl != null)
		{
			uiCtrl.backToStore();
		}
		
		setState(GameState.State.UI);
	}
	
	/// <summary>
	/// The state changes to Over before the events fire and the data is saved, so the Over enter
	/// hooks run first.
	/// </summary>
	public void gameOver()
	{
		AudioController.playSound(AudioName.GameOver);
		
		if(carCtrl != null)
		{
			carCtrl.gameOver();
		}
		
		if(roadCtrl != null)
		{
			roadCtrl.gameOver();
		}
		
		if(aiCtrl != null)
		{
			aiCtrl.gameOver();
		}
		
		if(uiCtrl != null)
		{
			uiCtrl.gameOver();
		}
		
		setState(GameState.State.Over);

		EventManager.onGameOver();

		EventManager.onSaveGoldUpdate();

		GameData.saveAllData();
	}

	/// <summary>
	/// A timeScale of 0 stops scaled time; the Pause state is entered last, after every
	/// controller's pause().
	/// </summary>
	public void pause()
	{
		AudioController.pauseSounds();
		
		Time.timeScale = 0;
		
		if(carCtrl != null)
		{
			carCtrl.pause();
		}
		
		if(roadCtrl != null)
		{
			roadCtrl.pause();
		}
		
		if(aiCtrl != null)
		{
			aiCtrl.pause();
		}
		
		if(uiCtrl != null)
		{
			uiCtrl.pause();
		}
		
		setState(GameState.State.Pause);
	}

	/// <summary>
	/// Sets up a fresh run. When GameData.isFirstStartGame is set, a tutorial page matching the
	/// handedness setting is placed under PageParent with zero position and unit scale, and the
	/// state moves on from Prepare to Tutorial.
	/// </summary>
	public void play()
	{
		AudioController.stopAllSounds();
		
		if(carCtrl != null)
		{
			carCtrl.play();
		}
		
		if(roadCtrl != null)
		{
			roadCtrl.play();
		}
		
		if(aiCtrl != null)
		{
			aiCtrl.play();
		}
		
		if(uiCtrl != null)
		{
			uiCtrl.play();
		}

		gameProp.reset();
		setState(GameState.State.Prepare);
		EventManager.onGameStart();
		if(!GameData.isFirstStartGame)
		{
			setState(GameState.State.Prepare);
			EventManager.onGameStart();
		}
		else
		{
			GameObject tutorial;
			if(GameData.isRightHand)
			{
				tutorial = Instantiate(tutorialPrefab);
			}
			else
			{
				tutorial = Instantiate(tutorialPrefab_LeftHand);
			}
			
			tutorial.transform.parent = PageParent;
			tutorial.transform.localPosition = Vector3.zero;
			tutorial.transform.localScale = Vector3.one;
			setState(GameState.State.Tutorial);
			uiCtrl.uiPlaying.onResetRecord();
		}
	}

	/// <summary>
	/// Ends on GameState.preState, which after pause() is the state active when pausing, as
	/// recorded by setState.
	/// </summary>
	public void resume()
	{
		AudioController.resumeSounds();
		
		Time.timeScale = 1f;
		
		if(carCtrl != null)
		{
			carCtrl.resume();
		}
		
		if(roadCtrl != null)
		{
			roadCtrl.resume();
		}
		
		
		if(aiCtrl != null)
		{
			aiCtrl.resume();
		}
		
		if(uiCtrl != null)
		{
			uiCtrl.resume();
		}
		
		revertToPreState();
	}

	/// <summary>
	/// Restores 1x time, then does the same reset and Prepare entry as play, without the tutorial
	/// branch.
	/// </summary>
	public void retry()
	{
		AudioController.stopAllSounds();
		
		Time.timeScale = 1f;
		
		if(carCtrl != null)
		{
			carCtrl.retry();
		}
		
		if(roadCtrl != null)
		{
			roadCtrl.retry();
		}
		
		if(aiCtrl != null)
		{
			aiCtrl.retry();
		}
		
		if(uiCtrl != null)
		{
			uiCtrl.retry();
		}

		gameProp.reset();
		setState(GameState.State.Prepare);
		EventManager.onGameStart();
	}
	
	// Use GameState.preState
	public void revertToPreState()
	{
		setState(GameState.preState);
	}
	
	/// <summary>
	/// Runs the current state's exit hooks on all four controllers, records that state as preState,
	/// switches GameState.state, then runs the new state's enter hooks. Requesting the current
	/// state does nothing, so preState is kept. States without a case, such as Tutorial, change
	/// GameState but call no hooks. Example: Play to Pause calls onPlayExit on car, road, AI and UI
	/// in that order, then onPauseEnter in the same order.
	/// </summary>
	public void setState(GameState.State state)
    {
		if(state != GameState.state)
		{
			switch(GameState.state)
			{
			case GameState.State.Prepare:
				if(carCtrl != null)
				{
					carCtrl.onPrepareExit();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onPrepareExit();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onPrepareExit();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onPrepareExit();
				}
				break;
			
			case GameState.State.Play:
				if(carCtrl != null)
				{
					carCtrl.onPlayExit();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onPlayExit();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onPlayExit();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onPlayExit();
				}
				break;

			case GameState.State.Crash:
				if(carCtrl != null)
				{
					carCtrl.onCrashExit();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onCrashExit();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onCrashExit();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onCrashExit();
				}
				break;
				
			case GameState.State.Recover:
				if(carCtrl != null)
				{
					carCtrl.onRecoverExit();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onRecoverExit();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onRecoverExit();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onRecoverExit();
				}
				break;

			case GameState.State.Over:
				if(carCtrl != null)
				{
					carCtrl.onOverExit();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onOverExit();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onOverExit();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onOverExit();
				}
				break;

			case GameState.State.Pause:
				if(carCtrl != null)
				{
					carCtrl.onPauseExit();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onPauseExit();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onPauseExit();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onPauseExit();
				}
				break;

			case GameState.State.UI:
				if(carCtrl != null)
				{
					carCtrl.onUIExit();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onUIExit();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onUIExit();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onUIExit();
				}
				break;
			}
			
			// Exit hooks above still see the old GameState.state; enter hooks below see the new
			// one.
			GameState.preState = GameState.state;
			GameState.state = state;
			
			switch(GameState.state)
			{
			case GameState.State.Prepare:
				if(carCtrl != null)
				{
					carCtrl.onPrepareEnter();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onPrepareEnter();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onPrepareEnter();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onPrepareEnter();
				}
				
				break;
			
			case GameState.State.Play:
				if(carCtrl != null)
				{
					carCtrl.onPlayEnter();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onPlayEnter();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onPlayEnter();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onPlayEnter();
				}
				break;
				
			case GameState.State.Crash:
				if(carCtrl != null)
				{
					carCtrl.onCrashEnter();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onCrashEnter();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onCrashEnter();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onCrashEnter();
				}
				break;

			case GameState.State.Recover:
				if(carCtrl != null)
				{
					carCtrl.onRecoverEnter();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onRecoverEnter();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onRecoverEnter();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onRecoverEnter();
				}
				break;

			case GameState.State.Over:
				if(carCtrl != null)
				{
					carCtrl.onOverEnter();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onOverEnter();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onOverEnter();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onOverEnter();
				}
				break;

			case GameState.State.Pause:
				if(carCtrl != null)
				{
					carCtrl.onPauseEnter();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onPauseEnter();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onPauseEnter();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onPauseEnter();
				}
				break;
				
			case GameState.State.UI:
				if(carCtrl != null)
				{
					carCtrl.onUIEnter();
				}
				if(roadCtrl != null)
				{
					roadCtrl.onUIEnter();
				}
				if(aiCtrl != null)
				{
					aiCtrl.onUIEnter();
				}
				if(uiCtrl != null)
				{
					uiCtrl.onUIEnter();
				}
				break;
			}
		}
    }

	private void disableFakeLoading()
	{
	}

	private void disableFeatureScreen()
	{
	}

	public static void showFeatureView()
	{
	}

	public static void hideFeatureView()
	{
	}
	#endregion
}
