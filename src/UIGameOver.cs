/*
 * Game-over panel. show fills in score, best score, distance and coins. It counts how many store
 * items and locked cars the saved gold can buy, and picks a layout with or without the save-me
 * option. Event_Click routes the buttons: retry goes through GameController, save-me through
 * UIController, and the menu and store buttons reload scene 2 with an entry mode that picks the
 * view to open. onEnterSaveMe and onExitSaveMe turn the panel's buttons off and back on around the
 * save-me panel.
 */
using UnityEngine;

public class UIGameOver : UIBase
{
    public GameObject btRetry;
    public GameObject btMainMenu;
    public GameObject btStore;
    public GameObject btSaveMe,btFacebook;
    public GameObject newBestObject;
    public UILabel numScore;
    public UILabel numBestScore;
    public UILabel numDistance;
    public UILabel numCoins;
    public UILabel numCanBuyItemsCount;
    public UIController uiCtrl;
    public GameObject windowObjectSaveMe;
    public GameObject windowObjectUnSaveMe;
    private bool isShowFeatureView;
    private const float btPosYSaveMe = 0.325f;
    private const float btPosYUnSaveMe = 0.42F;
    private const float numCanBuy_PosY_SaveMe = 0.402F;
    private const float numCanBuy_PosY_UnSaveMe = 0.496F;
    
    public GameObject results;
	// Use this for initialization

	void Awake () {
		base.InitAwake();
        // All four buttons share Event_Click, which tells them apart by comparing the clicked
        // object by reference.
        AddBtnDelegateEvent(btMainMenu, Event_Click);
        AddBtnDelegateEvent(btRetry, Event_Click);
        AddBtnDelegateEvent(btSaveMe, Event_Click);
        AddBtnDelegateEvent(btStore, Event_Click);
	}
    
    /// <summary>
    /// true shows the save-me button and its window, false hides them and shows the other window.
    /// Retry, menu and store buttons and the results block then get a fixed y for that layout.
    /// Their x and z are kept.
    /// </summary>
    private void changeUI(bool isSaveMe) {
        if (!isSaveMe) {
            btSaveMe.gameObject.SetActive(false);
            windowObjectSaveMe.SetActive(false);
            windowObjectUnSaveMe.SetActive(true);

            Vector3 pos = btRetry.transform.localPosition;
            Vector3 pos2 = results.transform.localPosition;
            btRetry.transform.localPosition = new Vector3(pos.x,-100,pos.z);

            pos = btMainMenu.transform.localPosition;
            btMainMenu.transform.localPosition = new Vector3(pos.x, -100, pos.z);

            pos = btStore.transform.localPosition;
            btStore.transform.localPosition = new Vector3(pos.x, -100, pos.z);
            results.transform.localPosition = new Vector3(pos2.x, 75, pos2.z);

        }
        else {
            btSaveMe.gameObject.SetActive(true);
            windowObjectUnSaveMe.SetActive(false);
            windowObjectSaveMe.SetActive(true);

            Vector3 pos = btRetry.transform.localPosition;
            Vector3 pos2 = results.transform.localPosition;           
            btRetry.transform.localPosition = new Vector3(pos.x, -165, pos.z);

            pos = btMainMenu.transform.localPosition;
            btMainMenu.transform.localPosition = new Vector3(pos.x, -165, pos.z);

            pos = btStore.transform.localPosition;
            btStore.transform.localPosition = new Vector3(pos.x, -165, pos.z);

            results.transform.localPosition = new Vector3(pos2.x, 110, pos2.z);
        }
    }

	public void hide () {
        gameObject.SetActive(false);
		// Stopping the animation here means the next show starts it again from Play.
		newBestObject.GetComponent<Animation>().Stop();
	}
    
	public void onEnterSaveMe () {
		setButtonsEnable(false);
	}
	
	public void onExitSaveMe (bool isGameOver)
    {
		setButtonsEnable(true);
        
		// isGameOver false means the player was revived: the panel hides, the car is reborn, the
		// play buttons come back and the game-over sound stops.
		if (!isGameOver) {
			hide();
            
			GameController.instance.carCtrl.currentCar.rebirth();
			uiCtrl.uiPlaying.showButtons();
            
			AudioController.stopSound(AudioName.GameOver);
		}
	}
    
    public void OnScore()
	{
        object[] parameters = {(int)UIPlaying.score};
	}

	private void setButtonsEnable(bool enable)
    {
		SetButtonsEnable(enable);
	}

	public void show () {
        gameObject.SetActive(true);
        //main
        numScore.text = ((int)UIPlaying.score).ToString();
        numBestScore.text = GameData.getTopScore().ToString();
        numDistance.text = ((int)RoadController.distance).ToString();
        numCoins.text = UIPlaying.countCoins.ToString();
        if (uiCtrl.uiPlaying.isNewBest) {
            newBestObject.SetActive(true);
            newBestObject.GetComponent<Animation>().Play();
        }
        else {
            newBestObject.SetActive(false);
        }
        //artifact
        int count = 0;
        // Every item whose price is within saved gold counts. Cars start at index 1 and count only
        // when affordable and carLocks is true. Example: gold 1000, item prices 500 and 2000, car
        // prices 0, 800 and 1500 with car 1 locked gives a count of 2.
        for (int i = 0; i < UIStore.itmesPrice.Length; i++) {
            if (GameData.goldAmounts >= UIStore.itmesPrice[i]) {
                count++;
            }
        }
        for (int i = 1; i < UIStore.carsPrice.Length; i++)
        {
            if (GameData.goldAmounts >= UIStore.carsPrice[i] && GameData.carLocks[i]) {
                count++;
            }
        }

        numCanBuyItemsCount.text = count.ToString();
        isShowFeatureView = false;
        // The save-me layout is used only while hasUseLife is false, which is the first game over
        // of a run.
        changeUI(!uiCtrl.hasUseLife);
    }

    public void Event_Click(GameObject btn)
    {
        if (btn == btRetry)
        {
            uiCtrl.gameCtrl.retry();
        }
        if (btn == btMainMenu)
        {
            GameController.enterMode = GameController.EnterMode.UI_MainMenu;
            // enterMode is static, so it keeps its value across the scene load. Unloading unused
            // assets and collecting garbage frees memory held by the game scene.
            Application.LoadLevel(2);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        if (btn == btStore)
        {
            GameController.enterMode = GameController.EnterMode.UI_Store_Play;
            Application.LoadLevel(2);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        if (btn == btSaveMe)
        {
            uiCtrl.saveMe();
        }
    }
    
    void Update () {
        // Escape goes to the main menu only while the save-me panel is not active.
        if (Input.GetKeyDown(KeyCode.Escape) && !uiCtrl.uiSaveMe.gameObject.active) {
            GameController.enterMode = GameController.EnterMode.UI_MainMenu;
            Application.LoadLevel(2);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        // This becomes true once no achievement hint is queued or moving. show sets it false
        // again.
        if (!isShowFeatureView && !uiCtrl.isAchievementsHinting())
        {
            isShowFeatureView = true;
        }
    }
}
