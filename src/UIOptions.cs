/*
 * Toggles music, sound effects and hand in GameData, switching music and effects in
 * AudioController at once, then saves the settings and refreshes the three labels. Back and Escape
 * both return to the main menu.
 */
using UnityEngine;

/// <summary>
/// Music, sound effects, left or right hand; saved in GameData.
/// </summary>
public class UIOptions : UIBase
{
	public UIController uiCtrl;

	public GameObject btMusic;
	public GameObject btSound;
	public GameObject btHand;
	public GameObject btBack;
	public UILabel music;
	public UILabel sound;
	public UILabel hand;

	void Awake()
	{
		InitAwake();
		AddBtnDelegateEvent(btMusic, Event_Click);
		AddBtnDelegateEvent(btSound, Event_Click);
		AddBtnDelegateEvent(btHand, Event_Click);
		AddBtnDelegateEvent(btBack, Event_Click);
	}

	public void show()
	{
		gameObject.SetActive(true);
		PlayAni();
		updateLabels();
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads GameData each time; called on show and after each toggle.
	/// </summary>
	void updateLabels()
	{
		music.text = GameData.isMusicing ? "On" : "Off";
		sound.text = GameData.isSounding ? "On" : "Off";
		hand.text = GameData.isRightHand ? "Right" : "Left";
	}

	public void Event_Click(GameObject btn)
	{
		AudioController.playSound(AudioName.ButtonPress);
		if (btn == btMusic)
		{
			GameData.isMusicing = !GameData.isMusicing;
			if (GameData.isMusicing)
			{
				AudioController.turnOnMusic();
			}
			else
			{
				AudioController.turnOffMusic();
			}
		}
		else if (btn == btSound)
		{
			GameData.isSounding = !GameData.isSounding;
			if (GameData.isSounding)
			{
				AudioController.turnOnEffect();
			}
			else
			{
				AudioController.turnOffEffect();
			}
		}
		else if (btn == btHand)
		{
			// The run's buttons, the tutorial and the fog hint read it when they are next set up.
			GameData.isRightHand = !GameData.isRightHand;
		}
		else if (btn == btBack)
		{
			hide();
			uiCtrl.uiMainMenu.show();
			// Returns before saving, since Back changes no setting.
			return;
		}
		// Every toggle reaches here, so each click is saved at once.
		GameData.saveSettings();
		updateLabels();
	}

	void Update()
	{
		// Leaves as Back does, but without the button sound.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			hide();
			uiCtrl.uiMainMenu.show();
		}
	}
}
