/*
 * Runs the first-play tutorial as a state machine over hint panels, each faded in and out with its
 * TweenAlpha. setState records the state and fades the matching panel in. Update waits for the
 * fade-in to stop, and for steering, brake or accelerate input where a step needs it, then starts
 * delayPlayExitAnimation. After one second that coroutine fades out each panel whose flag is set
 * and registers a callback that marks its exit as played. Update advances steer, score, item,
 * brake, accelerate, then state 7 ends the tutorial and starts a normal game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    private const int state_item_4 = 4;
    private const int state_score_3 = 3;
    private const int state_steering_1 = 1;
    private const int state_taping_2 = 2;
    private const int state_brake_5 = 5;
    /// <summary>
    /// Pause button taken from the playing UI in Start. It stays hidden for the whole tutorial and
    /// is shown again when the tutorial ends.
    /// </summary>
    private  UnityEngine.GameObject btPause;
    private bool hasPlayCarEngine;
    private  bool hasPlayItemExit;
    private  bool hasPlayOverItemEnter;
    private  bool hasPlayOverScoreEnter;
    private bool hasPlayBrakeEnter;
    private bool hasPlayAccEnter;
    private bool hasPlayBrakeExit;
    private bool hasPlayAccExit;
    private  bool hasPlayScoreExit;
    private  bool hasPlaySteerExit;
    private  bool hasPlayTapExit;
    private  bool hasTap;
    private  bool hasUserSteer;
    private  bool hasShowTutorialTips;
    private  bool hasPlayTutorialTipsExit;
    public static Tutorial instance;
    /// <summary>
    /// Set by tutorialOver from state 7. Update tears the tutorial down once it sees this flag
    /// while the game state is Tutorial.
    /// </summary>
    private bool isNeedOver;
    public GameObject tutorial_1_steer;
    public GameObject tutorial_2_tap;
	public GameObject tutorial_3_score;
	public GameObject tutorial_4_item;
	public GameObject tutorial_5_brake;
	public GameObject tutorial_6_acc;

    /// <summary>
    /// Starts at steering and only moves forward. The plain numbers 6 and 7 used below mean the
    /// accelerate step and the end.
    /// </summary>
    public int currentState = state_steering_1;

    private bool isUserSteer()
    {
        // Steering counts as a press of S or A, or a device tilt with the absolute accelerometer y
        // above 0.2.
        return Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.A) || Mathf.Abs(Input.acceleration.y) > 0.2f;
    }

    private bool isUserTap()
    {
        // Holding W counts, as does a first touch on the right half of the screen; on a
        // 1080-pixel-wide screen its x must exceed 540.
        return Input.GetKey(KeyCode.W) || (Input.touchCount > 0 && Input.GetTouch(0).position.x > Screen.width * 0.5f);
    }

    private bool isUserBrake()
    {
        // Mirror of isUserTap, using Q or a first touch on the left half.
        return Input.GetKey(KeyCode.Q) || (Input.touchCount > 0 && Input.GetTouch(0).position.x < Screen.width * 0.5f);
    }

    /// <summary>
    /// States 1 to 6 fade their panel in with PlayForward. State 7 starts tutorialOver instead, and
    /// any other value only changes currentState.
    /// </summary>
    private void setState(int state)
    {
        currentState = state;
        switch (state)
        {
            case state_steering_1:
                tutorial_1_steer.GetComponent<TweenAlpha>().PlayForward();
                break;
            case state_taping_2:
                tutorial_2_tap.GetComponent<TweenAlpha>().PlayForward();
                break;
            case state_score_3:
                tutorial_3_score.GetComponent<TweenAlpha>().PlayForward();
                break;
            case state_item_4:
                tutorial_4_item.GetComponent<TweenAlpha>().PlayForward();
                break;
            case state_brake_5:
                tutorial_5_brake.GetComponent<TweenAlpha>().PlayForward();
                break;

            case 6:
                tutorial_6_acc.GetComponent<TweenAlpha>().PlayForward();
                break;

            case 7:
                StartCoroutine("tutorialOver");
                break;
            default:
                break;
        }
    }

    IEnumerator tutorialOver()
    {
        isNeedOver = true;
        yield return null;
    }

    /// <summary>
    /// Waits time seconds, then reverses the fade of every panel whose flag is set and adds a
    /// callback on that tween's onFinished that sets the matching exit flag. The steer and tap
    /// panels use hasUserSteer and hasTap; the others use their enter flags.
    /// </summary>
    IEnumerator delayPlayExitAnimation(float time)
    {
        yield return new WaitForSeconds(time);

        if (hasUserSteer)
        {
            EventDelegate.Add(tutorial_1_steer.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(steerExit));
            tutorial_1_steer.GetComponent<TweenAlpha>().PlayReverse();
        }

        if (hasTap)
        {
            EventDelegate.Add(tutorial_2_tap.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(tapExit));
            tutorial_2_tap.GetComponent<TweenAlpha>().PlayReverse();
        }

        if (hasPlayOverScoreEnter)
        {
            EventDelegate.Add(tutorial_3_score.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(ScoreExit));
            tutorial_3_score.GetComponent<TweenAlpha>().PlayReverse();
        }

        if (hasPlayOverItemEnter)
        {
            EventDelegate.Add(tutorial_4_item.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(ItemExit));
            tutorial_4_item.GetComponent<TweenAlpha>().PlayReverse();
        }

        if (hasPlayBrakeEnter)
        {
            EventDelegate.Add(tutorial_5_brake.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(BrakeExit));
            tutorial_5_brake.GetComponent<TweenAlpha>().PlayReverse();
        }
        
        if (hasPlayAccEnter)
        {
            EventDelegate.Add(tutorial_6_acc.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(AccExit));
            tutorial_6_acc.GetComponent<TweenAlpha>().PlayReverse();
        }
        
    }

    /// <summary>
    /// Must run after GameController.instance and its UI exist, because it reads the pause button
    /// from them.
    /// </summary>
    private void Start()
    {
        instance = this;
        btPause = GameController.instance.uiCtrl.uiPlaying.btPause;
        btPause.gameObject.SetActive(false);

        setState(state_steering_1);
    }

    private void InitAnimationMotion()
    {
        var animator = GetComponent<Animator>();

        AnimatorOverrideController controller = new AnimatorOverrideController();
        controller.runtimeAnimatorController = animator.runtimeAnimatorController;
        var animationClips = controller.clips;
        foreach (var clip in animationClips)
        {
            if (clip.originalClip.name.Equals("Tutorial_1_steer_Exit"))
            {
                AnimationEvent newEvent = new AnimationEvent();
                newEvent.time = clip.originalClip.length;

                newEvent.functionName = "steerExit";
                clip.originalClip.AddEvent(newEvent);
            }

            if (clip.originalClip.name.Equals("Tutorial_2_Tap_Exit"))
            {
                AnimationEvent newEvent = new AnimationEvent();
                newEvent.time = clip.originalClip.length;
                newEvent.functionName = "tapExit";
                clip.originalClip.AddEvent(newEvent);
            }

            if (clip.originalClip.name.Equals("Tutorial_3_Score_Exit"))
            {
                AnimationEvent newEvent = new AnimationEvent();
                newEvent.time = clip.originalClip.length;
                newEvent.functionName = "ScoreExit";
                clip.originalClip.AddEvent(newEvent);
            }

            if (clip.originalClip.name.Equals("Tutorial_4_Item_Exit"))
            {
                AnimationEvent newEvent = new AnimationEvent();
                newEvent.time = clip.originalClip.length;
                newEvent.functionName = "ItemExit";
                clip.originalClip.AddEvent(newEvent);
            }
        }
    }

    private void steerEnterOver()
    {
        GetComponent<Animator>().enabled = false;
    }

    private void tapEnterOver()
    {
        GetComponent<Animator>().enabled = false;
    }

    private void ShowTipsExit()
    {
        hasPlayTutorialTipsExit = true;
    }

    /// <summary>
    /// These exit callbacks only set a flag. Update reads it on a later frame and advances once the
    /// tween is also no longer enabled.
    /// </summary>
    private void steerExit()
    {
        hasPlaySteerExit = true;
    }

    private void tapExit()
    {
        hasPlayTapExit = true;
    }

    private void ScoreExit()
    {
        hasPlayScoreExit = true;
    }

    private void ItemExit()
    {
        hasPlayItemExit = true;
    }

    private void BrakeExit()
    {
        hasPlayBrakeExit = true;
    }

    private void AccExit()
    {
        hasPlayAccExit = true;

    }
    private void Update()
    {
        if(!hasPlayCarEngine)
        {
            // Plays the engine sound once, on the first Update.
            AudioController.playSound(AudioName.Car_SpeedNormal);
            hasPlayCarEngine = true;
        }
        switch (currentState)
        {
            case state_steering_1: 
                // Steering is accepted only after the fade-in tween is no longer enabled.
                // hasUserSteer keeps the exit from being scheduled twice.
                if (!tutorial_1_steer.GetComponent<TweenAlpha>().enabled && !hasUserSteer && isUserSteer())
                {
                    hasUserSteer = true;
                    StartCoroutine("delayPlayExitAnimation", 1);
                }

                // Advances only when the exit callback has fired and the panel's tween has
                // stopped. Steering is followed by the score panel.
                if (hasPlaySteerExit && !tutorial_1_steer.GetComponent<TweenAlpha>().enabled)
                {
                    setState(state_score_3);
                }
                break;

            case state_taping_2:
                if (!tutorial_2_tap.GetComponent<TweenAlpha>().enabled && !hasTap)
                {
                    hasTap = true;
                    StartCoroutine("delayPlayExitAnimation", 1);
                }

                if (hasPlayTapExit && !tutorial_2_tap.GetComponent<TweenAlpha>().enabled)
                {
                    setState(state_score_3);
                }
                break;

            case state_score_3:
                // The score and item panels need no input. Their exit is scheduled as soon as the
                // fade-in stops, so each stays up about one second plus its fades.
                if (!hasPlayOverScoreEnter && !tutorial_3_score.GetComponent<TweenAlpha>().enabled)
                {
                    hasPlayOverScoreEnter = true;
                    StartCoroutine("delayPlayExitAnimation", 1);
                }

                if (hasPlayScoreExit && !tutorial_3_score.GetComponent<TweenAlpha>().enabled)
                {
                    setState(state_item_4);
                }
                break;

            case state_item_4: 
                if (!hasPlayOverItemEnter && !tutorial_4_item.GetComponent<TweenAlpha>().enabled)
                {
                    hasPlayOverItemEnter = true;
                    StartCoroutine("delayPlayExitAnimation", 1);
                }

                if (hasPlayItemExit && !tutorial_4_item.GetComponent<TweenAlpha>().enabled)
                {
                    setState(state_brake_5);
                }

                break;
            case state_brake_5:
                    // Braking, and accelerating in state 6, also wait for the input check, so the
                    // tutorial holds on these panels until the player acts.
                    if(!hasPlayBrakeEnter && !tutorial_5_brake.GetComponent<TweenAlpha>().enabled && isUserBrake())
                {
                    hasPlayBrakeEnter = true;
                    StartCoroutine("delayPlayExitAnimation", 1);
                }

				if (hasPlayBrakeExit && !tutorial_5_brake.GetComponent<TweenAlpha>().enabled)
				{
					setState(6);
				}

				break;

			case 6:
				if (!hasPlayAccEnter && !tutorial_6_acc.GetComponent<TweenAlpha>().enabled && isUserTap())
				{
					hasPlayAccEnter = true;
					StartCoroutine("delayPlayExitAnimation", 1);
				}

				if (hasPlayAccExit && !tutorial_6_acc.GetComponent<TweenAlpha>().enabled)
				{
					setState(7);
				}

				break;
        }

        // Ends only while GameState is still Tutorial. It clears the first-play flag, switches to
        // Prepare, shows the ready-go UI, raises game start, destroys this tutorial, restores the
        // pause button and resets the car.
        if(isNeedOver && GameState.state == GameState.State.Tutorial)
        {
            GameData.setFirstInGameToFalse();
            GameController.instance.setState(GameState.State.Prepare);
            GameController.instance.uiCtrl.uiReadyGo.show();
            EventManager.onGameStart();
            Destroy(gameObject);
            btPause.gameObject.SetActive(true);
            // Destroy takes effect at the end of the frame, so the lines after it still run.
            CarController.instance.currentCar.resetState();
        }
    }
}
