using UnityEngine;

/// <summary>
/// Coin packs bought through the platform.
/// </summary>
public class UIMoreCoins : UIBase
{
	public static bool isFreeze;

	public UIController uiCtrl;

	public static void registerListener() { }

	public void onShow()
	{
		gameObject.SetActive(true);
	}

	public void onHide()
	{
		gameObject.SetActive(false);
	}
}
