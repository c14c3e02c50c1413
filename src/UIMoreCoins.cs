using UnityEngine;

/// <summary>
/// Coin packs bought through the platform. The store and save me have one window each; the
/// platform reports a payment through PlatformListener.
/// </summary>
public class UIMoreCoins : UIBase
{
	/// <summary>True while a purchase waits for the platform's answer; it ends when the window closes.</summary>
	public static bool isFreeze;

	/// <summary>The packs: the placement the platform is asked for and reports, and its coins.</summary>
	public static string[] packsPlacement = new string[] { "coins1", "coins2", "coins3" };
	public static int[] packsCoins = new int[] { 5000, 12000, 30000 };

	public UIController uiCtrl;
	public GameObject btMoreCoinsBack;
	public GameObject[] btPacks;

	/// <summary>Once a start: the object the platform answers to, and the handler of its payments.</summary>
	public static void registerListener()
	{
		_ = PlatformListener.Instance;
		PlatformListener.onPaymentEvent -= onPayment;
		PlatformListener.onPaymentEvent += onPayment;
	}

	static void onPayment(string placement)
	{
		int pack = System.Array.IndexOf(packsPlacement, placement);
		if (pack < 0)
		{
			return;
		}
		isFreeze = false;
		GameData.saveGoldAmounts(GameData.goldAmounts + packsCoins[pack]);
		UIController.instance.onPurchaseSuccess(packsCoins[pack]);
	}

	void Awake()
	{
		AddBtnDelegateEvent(btMoreCoinsBack, Event_Click);
		foreach (GameObject bt in btPacks)
		{
			AddBtnDelegateEvent(bt, Event_Click);
		}
	}

	public void onShow()
	{
		gameObject.SetActive(true);
	}

	public void onHide()
	{
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		// However the window closes (its Back, its screen hidden), a purchase no longer waits.
		isFreeze = false;
	}

	public void Event_Click(GameObject btn)
	{
		AudioController.playSound(AudioName.ButtonPress);
		if (btn == btMoreCoinsBack)
		{
			if (this == uiCtrl.uiSaveMe.uiMoreCoins)
			{
				uiCtrl.uiSaveMe.hideMoreCoinsWindow();
			}
			else
			{
				onHide();
			}
		}
		else if (!isFreeze)
		{
			isFreeze = true;
			PlatfomFacade.OnPurchase(packsPlacement[System.Array.IndexOf(btPacks, btn)]);
		}
	}
}
