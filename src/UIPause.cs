using UnityEngine;

/// <summary>
/// The pause screen: resume, retry, main menu. Escape, the Android back key, resumes.
/// </summary>
public class UIPause : UIBase
{
	public UIController uiCtrl;
	public GameObject btResume;
	public GameObject btRetry;
	public GameObject btMainMenu;

	// The Escape that paused the run is still down in the frame the screen shows.
	int showFrame;

	void Awake()
	{
		InitAwake();
		AddBtnDelegateEvent(btResume, Event_Click);
		AddBtnDelegateEvent(btRetry, Event_Click);
		AddBtnDelegateEvent(btMainMenu, Event_Click);
	}

	public void show()
	{
		gameObject.SetActive(true);
		showFrame = Time.frameCount;
		PlayAni();
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void Event_Click(GameObject btn)
	{
		AudioController.playSound(AudioName.ButtonPress);
		if (btn == btResume)
		{
			uiCtrl.gameCtrl.resume();
		}
		if (btn == btRetry)
		{
			uiCtrl.gameCtrl.retry();
		}
		if (btn == btMainMenu)
		{
			// As the game over screen's: the scene is loaded again on the main menu.
			GameController.enterMode = GameController.EnterMode.UI_MainMenu;
			Application.LoadLevel(2);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Time.frameCount != showFrame)
		{
			uiCtrl.gameCtrl.resume();
		}
	}
}
