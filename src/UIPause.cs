using UnityEngine;

/// <summary>
/// The pause screen: resume, retry, main menu.
/// </summary>
public class UIPause : UIBase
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
