using UnityEngine;

/// <summary>
/// Scene 2: the store, the options and the more-coins window.
/// </summary>
public partial class Scene2
{
	static void buildScreens(UIController uiCtrl, Transform root)
	{
		UIStore store;
		GameObject go = screen("uiStore", root, out store);
		uiCtrl.uiStore = store;
		store.uiCtrl = uiCtrl;
		label("title", go.transform, "Store");
		store.coinsNum = label("coinsNum", go.transform, "0");

		UIOptions options;
		go = screen("uiOptions", root, out options);
		uiCtrl.uiOptions = options;
		options.uiCtrl = uiCtrl;
		label("title", go.transform, "Options");

		UIMoreCoins moreCoins;
		go = screen("uiMoreCoins", root, out moreCoins);
		moreCoins.uiCtrl = uiCtrl;
		uiCtrl.uiSaveMe.uiMoreCoins = moreCoins;
		label("title", go.transform, "More coins");
	}
}
