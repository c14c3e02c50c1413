/*
 * Builds the store and options screens and two more-coins windows, one inside save me's
 * windowMoreCoinsObject and one inside the store. uiCtrl.uiSaveMe and uiCtrl.uiScores must already
 * exist: the first is read at the start, and the store copies the non-public carsName field of
 * uiScores by reflection. Labels made with an empty string get their text later from the screens'
 * own code.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Scene 2: the store, the options and a more-coins window in each of store and save me.
/// </summary>
public partial class Scene2
{
	static void buildScreens(UIController uiCtrl, Transform root)
	{
		uiCtrl.uiSaveMe.uiMoreCoins = moreCoinsWindow(uiCtrl, uiCtrl.uiSaveMe.windowMoreCoinsObject.transform);

		UIStore store;
		GameObject go = screen("uiStore", root, out store);
		Transform t = go.transform;
		uiCtrl.uiStore = store;
		store.uiCtrl = uiCtrl;
		label("title", t, "Store");
		store.coinsNum = label("coinsNum", t, "0");
		// Row names come from GameProp.Type but the count comes from itmesPrice, so the enum needs
		// at least three names or items[i] throws.
		string[] items = System.Enum.GetNames(typeof(GameProp.Type));
		int count = UIStore.itmesPrice.Length;
		store.btItems = new GameObject[count];
		store.numItems = new UILabel[count];
		for (int i = 0; i < count; i++)
		{
			Transform row = make(items[i], t).transform;
			label("price", row, UIStore.itmesPrice[i].ToString());
			store.numItems[i] = label("num" + items[i], row, "0");
			store.btItems[i] = button("btBuy" + items[i], row, "Buy");
		}
		// GetField returns null if the field is missing, so this line then throws; the cast keeps
		// the same array rather than a copy, which needs at least GameData.carCount entries for
		// the loop below.
		store.carsName = (string[])typeof(UIScores).GetField("carsName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uiCtrl.uiScores);
		Transform cars = make("cars", t).transform;
		store.btCars = new GameObject[GameData.carCount];
		for (int i = 0; i < GameData.carCount; i++)
		{
			store.btCars[i] = button("btCar" + i, cars, store.carsName[i]);
		}
		store.carName = label("carName", t, "");
		store.carPrice = label("carPrice", t, "");
		store.btBuyCar = button("btBuyCar", t, "Buy");
		// Same order as the columns of UIStore.carsProperty: speed, acceleration, handling.
		string[] bars = { "propertySpeed", "propertyAcceleration", "propertyHandling" };
		store.carProperties = new PropertyTexturesStore[bars.Length];
		for (int i = 0; i < bars.Length; i++)
		{
			store.carProperties[i] = add<PropertyTexturesStore>(bars[i], t);
			store.carProperties[i].FG = sprite("FG", store.carProperties[i].transform);
		}
		store.btMoreCoins = button("btMoreCoins", t, "More coins");
		store.btPlay = button("btPlay", t, "Play");
		store.btBack = button("btBack", t, "Back");
		store.uiMoreCoins = moreCoinsWindow(uiCtrl, t);

		UIOptions options;
		go = screen("uiOptions", root, out options);
		t = go.transform;
		uiCtrl.uiOptions = options;
		options.uiCtrl = uiCtrl;
		label("title", t, "Options");
		options.btMusic = button("btMusic", t, "Music");
		options.music = label("music", t, "");
		options.btSound = button("btSound", t, "Sound effects");
		options.sound = label("sound", t, "");
		options.btHand = button("btHand", t, "Hand");
		options.hand = label("hand", t, "");
		options.btBack = button("btBack", t, "Back");
	}

	static UIMoreCoins moreCoinsWindow(UIController uiCtrl, Transform parent)
	{
		UIMoreCoins moreCoins;
		GameObject go = screen("uiMoreCoins", parent, out moreCoins);
		moreCoins.uiCtrl = uiCtrl;
		label("title", go.transform, "More coins");
		moreCoins.btPacks = new GameObject[UIMoreCoins.packsCoins.Length];
		for (int i = 0; i < moreCoins.btPacks.Length; i++)
		{
			// Buttons are named from 1, btCoins1 to btCoins3, in packsCoins order, which
			// UIMoreCoins also uses to pick a placement from the clicked button's index.
			moreCoins.btPacks[i] = button("btCoins" + (i + 1), go.transform, "Buy");
			label("pack" + (i + 1), moreCoins.btPacks[i].transform, UIMoreCoins.packsCoins[i] + " coins");
		}
		moreCoins.btMoreCoinsBack = button("btMoreCoinsBack", go.transform, "Back");
		return moreCoins;
	}
}
