/*
 * Offers a revive after a crash. show opens the Yeah window when a Life prop is owned and the Buy
 * window when not. Yeah spends a Life; Buy pays the store's life price in coins, adds a Life and
 * spends it at once. Every exit sets isGameOver before hide, because hide passes that flag to
 * uiGameOver.onExitSaveMe. Too few coins opens a hint whose Yes leads to the More Coins window and
 * whose No restores the buttons.
 */
using UnityEngine;

public class UISaveMe : UIBase
{
	public UIController uiCtrl;
	public UIMoreCoins uiMoreCoins;

	public UILabel buyWindowDescribe;
	public UILabel yeahWindowDescribe;

	public GameObject btBuy;
	public GameObject btExit_Buy;
	public GameObject btExit_MoreCoins;
	public GameObject btExit_Yeah;
	public GameObject btNo;
	public GameObject btYeah;
	public GameObject btYes;
	public GameObject dialogHintBuy;

	public GameObject windowBuyObject;
	public GameObject windowMoreCoinsObject;
	public GameObject windowYeahObject;

	const float timeMoveIn = 0.5f;
	const float timeMoveOut = 0.5f;
	const float timeToHide = 5;
	const int windowBuyFlag = 1;
	const int windowMoreCoinsFlag = 2;
	/// <summary>
	/// currentWindow value meaning no window; show resets to it so showWindow always redraws.
	/// </summary>
	const int windowNone = -1;
	const int windowYeahFlag = 0;
	float countDownFlag = 0;
	bool isGameOver = false;
	bool isUserOperated = false;
	int currentWindow = windowNone;






	void Awake ()
	{
		InitAwake ();
		AddBtnDelegateEvent (btBuy, Event_Click);
		AddBtnDelegateEvent (btExit_Buy, Event_Click);
		AddBtnDelegateEvent (btExit_MoreCoins, Event_Click);
		AddBtnDelegateEvent (btExit_Yeah, Event_Click);
		AddBtnDelegateEvent (btNo, Event_Click);
		AddBtnDelegateEvent (btYeah, Event_Click);
		AddBtnDelegateEvent (btYes, Event_Click);
	}

	public void show ()
	{
		gameObject.SetActive (true);
		countDownFlag = timeToHide;
		isUserOperated = false;
		currentWindow = windowNone;
		if (GameController.instance.gameProp.hasProp(GameProp.Type.Life))
			showWindow(windowYeahFlag);
		else
			showWindow(windowBuyFlag);
		
		dialogHintBuy.SetActive(false);
		uiCtrl.uiGameOver.onEnterSaveMe ();
	}

	public void hide ()
	{
		gameObject.SetActive(false);
		uiCtrl.uiGameOver.onExitSaveMe (isGameOver);
	}

	public void showWindow (int newWindow)
	{
		// Asking for the window already shown does nothing. MoreCoins keeps the Buy window active
		// beneath it and disables its buttons while UIMoreCoins is shown.
		if (newWindow != currentWindow) {
			currentWindow = newWindow;
			switch (newWindow) {
			case windowYeahFlag:
				windowYeahObject.SetActive (true);
				windowBuyObject.SetActive (false);
				windowMoreCoinsObject.SetActive (false);
				setButtonsEnable (true);
				uiMoreCoins.onHide ();
				updateYeahWindowDescribe (GameProp.instance.getPropAmounts (GameProp.Type.Life));
				break;
			case windowBuyFlag:
				windowYeahObject.SetActive (false);
				windowBuyObject.SetActive (true);
				windowMoreCoinsObject.SetActive (false);
				setButtonsEnable (true);
				uiMoreCoins.onHide ();
				updateBuyWindowDescribe (GameData.goldAmounts);
				break;
			case windowMoreCoinsFlag:
				windowYeahObject.SetActive (false);
				windowBuyObject.SetActive (true);
				windowMoreCoinsObject.SetActive (true);
				setButtonsEnable (false);
				uiMoreCoins.onShow ();
				break;
			default:
				break;
			}
		}
	}

	public void hideMoreCoinsWindow ()
	{
		showWindow (windowBuyFlag);
	}

	public void updateCoins ()
	{
		updateBuyWindowDescribe (GameData.goldAmounts);
	}

	void updateBuyWindowDescribe (int countCoins)
	{
		buyWindowDescribe.text = "You have " + countCoins.ToString () + " coin(s)";
	}

	void updateYeahWindowDescribe (int countLife)
	{
		yeahWindowDescribe.text = "You have " + countLife.ToString () + " item(s)";
	}

	public void Event_Click (GameObject btn)
	{
		if (btn == btYeah) {
			isUserOperated = true;
			isGameOver = false;
			GameController.instance.gameProp.useProp (GameProp.Type.Life);
			hide ();
		}
		if (btn == btBuy) {
			isUserOperated = true;
			// Checks gold against the store's life price, e.g. 500 gold at price 100 leaves 400
			// saved. The bought Life is used at once, so the Life count ends where it began.
			if (GameData.goldAmounts >= UIStore.itmesPrice [(int)(UIStore.Flag.buyLife)]) {
				isGameOver = false;
				GameController.instance.gameProp.buyProp (GameProp.Type.Life, 1);
				GameData.saveGoldAmounts (GameData.goldAmounts - UIStore.itmesPrice [(int)(UIStore.Flag.buyLife)]);
				StatisticsSystem.onUseGold (UIStore.itmesPrice [(int)(UIStore.Flag.buyLife)]);
				GameController.instance.gameProp.useProp (GameProp.Type.Life);
				hide ();
			} else {
				// Too few coins: the hint shows and the window buttons lock until Yes or No.
				dialogHintBuy.SetActive(true);
				setButtonsEnable(false);
			}
		}

		if (btn == btExit_Yeah) {
			isUserOperated = true;
			isGameOver = true;
			hide ();
		}
		if (btn == btExit_Buy) {
			isUserOperated = true;
			isGameOver = true;
			hide ();
		}
		if (btn == btExit_MoreCoins) {
			isUserOperated = true;
			showWindow (windowBuyFlag);
		}
		if (btn == btYes) {
			dialogHintBuy.SetActive(false);
			showWindow(windowMoreCoinsFlag);
		}
		if (btn == btNo) {
			dialogHintBuy.SetActive(false);
			setButtonsEnable(true);
		}
	}

	void setButtonsEnable(bool enable){
		// The windows' own buttons; the hint's Yes and No and the more-coins window stay live.
		foreach (GameObject bt in new GameObject[] { btBuy, btExit_Buy, btYeah, btExit_Yeah }) {
			bt.GetComponent<UIButton> ().isEnabled = enable;
		}
	}

	void Update ()
	{
		// Escape backs out one level. From More Coins it returns to Buy, unless
		// UIMoreCoins.isFreeze is set. An open hint is closed. Otherwise the run ends as game
		// over.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			isUserOperated = true;
			if (currentWindow == windowMoreCoinsFlag) {
				if (!UIMoreCoins.isFreeze) {
					showWindow (windowBuyFlag);
				}
			}
			else {
				if(dialogHintBuy.activeSelf){
					dialogHintBuy.SetActive(false);
					setButtonsEnable(true);
				}
				else{
					isGameOver = true;
					hide ();
				}
			}
		}
	}

	void waitMoveIn ()
	{
		StopCoroutine ("waitFuncMoveIn");
		StartCoroutine ("waitFuncMoveIn", timeMoveIn);
	}

	void waitMoveOut ()
	{
		StopCoroutine ("waitFuncMoveOut");
		StartCoroutine ("waitFuncMoveOut", timeMoveOut);
	}

	void waitAutoHide ()
	{
		StopCoroutine ("waitAutoFuncHide");
		StartCoroutine ("waitAutoFuncHide", timeToHide);
	}





}
