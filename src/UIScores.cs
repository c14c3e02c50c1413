/*
 * Fills the high-score table and returns to the main menu. show writes GameData.scores into each
 * row, and the row name comes from carsName, indexed by GameData.carsScore. A zero score gets a
 * dash placeholder instead. Both the Back button and Escape hide this screen and show the main
 * menu.
 */
using UnityEngine;

public class UIScores : UIBase
{
	public UIController uiCtrl;
	public GameObject btBack;

	public UILabel[] scores;
	public UILabel[] names;

	/// <summary>
	/// Indexed by the car number stored per score in GameData.carsScore.
	/// </summary>
	string[] carsName=new string[]{
		"Tiny Bee",
		"Blue Bird",
		"Snow White",
		"Rose Flame",
		"Silver Star",
		"Hot Sand",
		"Dark Knight"
	};

	void Awake ()
	{
		AddBtnDelegateEvent (btBack, Event_Click);
	}

	public void show ()
	{
		gameObject.SetActive (true);

		for (int i = 0; i < GameData.scoreCount; i++) {
			scores [i].text = GameData.scores [i].ToString ();

			if (GameData.scores [i] == 0) {
				names [i].text = "      -- --";
			} else {
				names [i].text = carsName [GameData.carsScore [i]];
			}
		}

	}

	public void hide ()
	{
		gameObject.SetActive (false);
	}

	public void Event_Click (GameObject btn)
	{
		// The press sound plays on this path only; the Escape path in Update is silent.
		AudioController.playSound (AudioName.ButtonPress);
		if (btn == btBack) {
			hide ();
			uiCtrl.uiMainMenu.show ();
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			hide ();
			uiCtrl.uiMainMenu.show ();
		}
	}
}
