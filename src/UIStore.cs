using UnityEngine;

/// <summary>
/// The store: items and cars bought with gold, the car chosen for the next run.
/// </summary>
public class UIStore : UIBase
{
	public enum EnterMode
	{
		EnterForMenu,
		EnterForPlay,
	}

	/// <summary>Indexes itmesPrice.</summary>
	public enum Flag
	{
		buyDriveFog,
		buyHide,
		buyLife,
	}

	public static int[] itmesPrice = new int[] { 300, 300, 500 };
	public static int[] carsPrice = new int[] { 0, 2000, 4000, 6000, 8000, 10000, 15000 };

	public UIController uiCtrl;
	public UILabel coinsNum;

	public void show(EnterMode mode, bool isAnimate)
	{
		gameObject.SetActive(true);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void updateCoins()
	{
		coinsNum.text = GameData.goldAmounts.ToString();
	}
}
