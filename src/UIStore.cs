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

	/// <summary>Indexes itmesPrice, in the order of GameProp.Type.</summary>
	public enum Flag
	{
		buyDriveFog,
		buyHide,
		buyLife,
	}

	public static int[] itmesPrice = new int[] { 300, 300, 500 };
	public static int[] carsPrice = new int[] { 0, 2000, 4000, 6000, 8000, 10000, 15000 };
	/// <summary>Levels 1..3 of each car's bars: speed, acceleration, handling.</summary>
	public static int[,] carsProperty = new int[,] { { 1, 1, 1 }, { 2, 1, 1 }, { 2, 2, 1 }, { 2, 2, 2 }, { 3, 2, 2 }, { 3, 3, 2 }, { 3, 3, 3 } };

	public UIController uiCtrl;
	public UILabel coinsNum;
	public UIMoreCoins uiMoreCoins;

	public GameObject btBack;
	public GameObject btPlay;
	public GameObject btMoreCoins;
	public GameObject btBuyCar;
	public GameObject[] btItems;			// by Flag
	public UILabel[] numItems;				// by Flag
	public GameObject[] btCars;
	public string[] carsName;
	public UILabel carName;
	public UILabel carPrice;
	public PropertyTexturesStore[] carProperties;

	int viewCar;

	void Awake()
	{
		InitAwake();
		AddBtnDelegateEvent(btBack, Event_Click);
		AddBtnDelegateEvent(btPlay, Event_Click);
		AddBtnDelegateEvent(btMoreCoins, Event_Click);
		AddBtnDelegateEvent(btBuyCar, Event_Click);
		foreach (GameObject bt in btItems)
		{
			AddBtnDelegateEvent(bt, Event_Click);
		}
		foreach (GameObject bt in btCars)
		{
			AddBtnDelegateEvent(bt, Event_Click);
		}
	}

	public void show(EnterMode mode, bool isAnimate)
	{
		gameObject.SetActive(true);
		if (isAnimate)
		{
			PlayAni();
		}
		btPlay.SetActive(mode == EnterMode.EnterForPlay);
		updateCoins();
		updateItems();
		showCar(GameData.selectedCar);
	}

	public void hide()
	{
		uiMoreCoins.onHide();
		gameObject.SetActive(false);
	}

	public void updateCoins()
	{
		coinsNum.text = GameData.goldAmounts.ToString();
	}

	void updateItems()
	{
		for (int i = 0; i < numItems.Length; i++)
		{
			numItems[i].text = GameProp.instance.getPropAmounts((GameProp.Type)i).ToString();
		}
	}

	/// <summary>Shows a car and its bars; an unlocked one becomes the car of the next run.</summary>
	void showCar(int car)
	{
		viewCar = car;
		if (!GameData.carLocks[car])
		{
			GameData.saveSelectedCar(car);
		}
		carName.text = carsName[car];
		carPrice.text = GameData.carLocks[car] ? carsPrice[car].ToString() : "Chosen";
		btBuyCar.SetActive(GameData.carLocks[car]);
		for (int i = 0; i < carProperties.Length; i++)
		{
			carProperties[i].setProperty(carsProperty[car, i]);
		}
	}

	/// <summary>Takes the price from the gold; false, with the CanNotBuy sound, when there is too little.</summary>
	bool pay(int price)
	{
		if (GameData.goldAmounts < price)
		{
			AudioController.playSound(AudioName.CanNotBuy);
			return false;
		}
		GameData.saveGoldAmounts(GameData.goldAmounts - price);
		StatisticsSystem.onUseGold(price);
		GameData.saveStatistics();
		EventManager.onSaveGoldUpdate();
		AudioController.playSound(AudioName.Buy);
		updateCoins();
		return true;
	}

	void back()
	{
		hide();
		uiCtrl.uiMainMenu.show();
	}

	public void Event_Click(GameObject btn)
	{
		int item = System.Array.IndexOf(btItems, btn);
		if (item >= 0)
		{
			if (pay(itmesPrice[item]))
			{
				GameProp.instance.buyProp((GameProp.Type)item, 1);
				updateItems();
			}
			return;
		}
		if (btn == btBuyCar)
		{
			if (pay(carsPrice[viewCar]))
			{
				GameData.carLocks[viewCar] = false;
				GameData.saveCarLocks();
				showCar(viewCar);
			}
			return;
		}
		AudioController.playSound(AudioName.ButtonPress);
		int car = System.Array.IndexOf(btCars, btn);
		if (car >= 0)
		{
			showCar(car);
		}
		else if (btn == btMoreCoins)
		{
			uiMoreCoins.onShow();
		}
		else if (btn == btPlay)
		{
			hide();
			uiCtrl.gameCtrl.play();
		}
		else if (btn == btBack)
		{
			back();
		}
	}

	void Update()
	{
		// Escape, the Android back key, closes the more-coins window (not while a purchase waits),
		// otherwise leaves for the main menu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (uiMoreCoins.gameObject.activeSelf)
			{
				if (!UIMoreCoins.isFreeze)
				{
					uiMoreCoins.onHide();
				}
			}
			else
			{
				back();
			}
		}
	}
}
