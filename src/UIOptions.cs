using UnityEngine;

/// <summary>
/// Music, sound effects, left or right hand; saved in GameData.
/// </summary>
public class UIOptions : UIBase
{
	public UIController uiCtrl;

	public void show()
	{
		gameObject.SetActive(true);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
