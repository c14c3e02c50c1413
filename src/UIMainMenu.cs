using UnityEngine;

/// <summary>
/// The main menu: starts a run and opens the store, the high scores, the achievements and the
/// options. Those screens return here.
/// </summary>
public class UIMainMenu : UIBase
{
	public UIController uiCtrl;
	public GameObject btPlay;
	public GameObject btStore;
	public GameObject btScores;
	public GameObject btAchievements;
	public GameObject btOptions;

	void Awake()
	{
		InitAwake();
		AddBtnDelegateEvent(btPlay, Event_Click);
		AddBtnDelegateEvent(btStore, Event_Click);
		AddBtnDelegateEvent(btScores, Event_Click);
		AddBtnDelegateEvent(btAchievements, Event_Click);
		AddBtnDelegateEvent(btOptions, Event_Click);
	}

	public void show()
	{
		gameObject.SetActive(true);
		PlayAni();
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void Event_Click(GameObject btn)
	{
		AudioController.playSound(AudioName.ButtonPress);
		hide();
		if (btn == btPlay)
		{
			uiCtrl.gameCtrl.play();
		}
		else if (btn == btStore)
		{
			uiCtrl.uiStore.show(UIStore.EnterMode.EnterForMenu, true);
		}
		else if (btn == btScores)
		{
			uiCtrl.uiScores.show();
		}
		else if (btn == btAchievements)
		{
			uiCtrl.uiAchievements.show();
		}
		else if (btn == btOptions)
		{
			uiCtrl.uiOptions.show();
		}
	}
}
