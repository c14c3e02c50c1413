/*
 * Central hub for the UI panels, reached through the static instance set in Awake. Game-state
 * callbacks and button actions show or hide the right panels. It keeps saved gold in step with
 * coins earned in a run, using UIPlaying.countCoins_PreSave to mark what is already stored, so
 * gameOver, onPlayExit and obtainAchievement each save only the new difference. Achievements
 * reported by AchievementsSystem are queued in hintList. Update shows them one at a time and
 * starts the next only after the current hint's position tween has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIController : MonoBehaviour
{

    public UILabel bonusAchievementsHintDefault;
    public UILabel bonusAchievementsHintUI;
    public GameController gameCtrl;
    public bool hasUseLife = false;
    public static UIController instance;
    public UILabel nameAchievementsHintDefault;
    public UILabel nameAchievementsHintUI;
    public int preInserScore = 0;
    public GameObject uiAchievementsHintDefaultObject;
    public GameObject uiAchievementsHintUIObject;
    public UIAchievements uiAchievements;
    public UIGameOver uiGameOver;
    public UIMainMenu uiMainMenu;
    public UIOptions uiOptions;
    public UIPause uiPause;
    public UIPlaying uiPlaying;
    public UIReadyGo uiReadyGo;
    public UISaveMe uiSaveMe;
    public UIScores uiScores;
    public UIStore uiStore;

    /// <summary>
    /// The list is static, so queued hints outlive this object. Update removes them in the order
    /// they were added.
    /// </summary>
    public static List<AchievementsSystem.AchievementsContent> hintList = new List<AchievementsSystem.AchievementsContent>();

    void Awake()
    {
        instance = this;
        gameCtrl = GameController.instance;

        // Clearing before registering leaves this controller as the only handler, even when Awake
        // runs again after a scene reload.
        AchievementsSystem.unRegisterAllObtainAchievementMethod();
        AchievementsSystem.registerObtainAchievementMethod(obtainAchievement);
    }

    public void backToMenu()
    {
        tomainmenu();
        uiMainMenu.show();
    }

    public void backToOver()
    {
        uiGameOver.show();
        uiPlaying.show();
        uiPlaying.hideButtons();
    }

    public void backToStore()
    {
       uiMainMenu.gameObject.SetActive(false);
       uiStore.show(UIStore.EnterMode.EnterForPlay, true);
    }

    public void gameOver()
    {
        // The first game over of a run inserts a new score. After a save-me revival, hasUseLife is
        // true and the earlier entry is replaced, so one run leaves one entry. Example: die at 500
        // and 500 is inserted; revive, die at 800, and 500 is replaced by 800.
        if (!hasUseLife) {
            GameData.insertScore((int)UIPlaying.score);
        }
        else {
            GameData.replaceScore((int)UIPlaying.score, preInserScore);
        }
        preInserScore = (int)UIPlaying.score;
        // Only coins earned since the last save are added. Example: countCoins 120 and
        // countCoins_PreSave 50 add 70, then the mark moves to 120, so a later save adds nothing
        // unless more coins arrive.
        GameData.saveGoldAmounts(GameData.goldAmounts + (UIPlaying.countCoins -                                      UIPlaying.countCoins_PreSave));
        UIPlaying.countCoins_PreSave = UIPlaying.countCoins;
        GameData.saveOwnedItems(gameCtrl.gameProp.getPropsInPack());
        uiGameOver.show();
        uiPlaying.hideButtons();
        // This is set after uiGameOver.show, so the first game over of a run still shows the
        // save-me layout and later ones do not. onPrepareEnter clears it.
        hasUseLife = true;
        PlatfomFacade.InnerGameOver();
    }

    /// <summary>
    /// Returns true while hints are queued or while the hint panel for the current state is still
    /// moving. A tween's enabled flag stays true only while it plays.
    /// </summary>
    public bool isAchievementsHinting()
    {
        if (GameState.state == GameState.State.UI)
        {
            return hintList.Count != 0 ||
            uiAchievementsHintUIObject.GetComponentInChildren<TweenPosition>().enabled;
        }
        else
        {
            return hintList.Count != 0 ||
            uiAchievementsHintDefaultObject.GetComponentInChildren<TweenPosition>().enabled;
        }
    }

    void obtainAchievement(ACHIVMENT_TYPE type)
    {
        OnAchievement(type);
        // The array is indexed by the enum's int value, so its order must match ACHIVMENT_TYPE.
        AchievementsSystem.AchievementsContent content = AchievementsSystem.achievementsContents[(int)type];
        hintList.Add(content);
        // Where the bonus lands depends on state. In menus it goes straight into saved gold.
        // So it does in the tutorial, whose coins are not kept.
        // During a run it joins the run's coins, which are saved later by delta. After game over
        // those coins were already saved, so the delta is saved at once.
        if (GameState.state == GameState.State.UI || GameState.state == GameState.State.Tutorial)
        {
            GameData.saveGoldAmounts(GameData.goldAmounts + content.bonus);
            uiStore.coinsNum.text = GameData.goldAmounts.ToString();
        }
        else
        {
            UIPlaying.countCoins += content.bonus;
            if (GameState.state == GameState.State.Over)
            {
                uiGameOver.numCoins.text = UIPlaying.countCoins.ToString();
                GameData.saveGoldAmounts(GameData.goldAmounts + (UIPlaying.countCoins - UIPlaying.countCoins_PreSave));
                UIPlaying.countCoins_PreSave = UIPlaying.countCoins;
                GameData.saveData();
            }
        }
    }

    public void OnAchievement(ACHIVMENT_TYPE ach)
    {
        // Sends the achievement id and the current score, truncated to int.
        object[] parameters = {(int)ach,(int)UIPlaying.score};
        PlatfomFacade.OnAchievements(parameters);
    }

    public void onCrashEnter()
    {
        uiPlaying.onUpdateBlood();
    }

    public void onCrashExit()
    {
    }

    public void onOverEnter()
    {
    }

    public void onOverExit()
    {
    }

    public void onPauseEnter()
    {
    }

    public void onPauseExit()
    {
    }

    public void onPlayEnter()
    {
    }

    public void onPlayExit()
    {
        // Uses the same difference-based save as gameOver. If gameOver already saved and no coins
        // came since, the added amount is 0.
        GameData.saveStatistics();
        GameData.saveGoldAmounts(GameData.goldAmounts + (UIPlaying.countCoins - UIPlaying.countCoins_PreSave));
        UIPlaying.countCoins_PreSave = UIPlaying.countCoins;
        GameData.saveOwnedItems(gameCtrl.gameProp.getPropsInPack());
        GameData.saveData();
    }

    public void onPrepareEnter()
    {
        // Clears the per-run revival state so the next run's first game over inserts a new score
        // instead of replacing one.
        uiPlaying.onResetRecord();
        hasUseLife = false;
        preInserScore = 0;
    }

    public void onPrepareExit()
    {
    }
    public void onPurchaseSuccess(int gainGolds) {
        // UIStore
        if (uiStore != null && uiStore.gameObject.active) {
            uiStore.updateCoins();
        }
        
            
        // UISaveMe
        if (uiSaveMe != null && uiSaveMe.gameObject.active) {
            uiSaveMe.updateCoins();
        }
    }

    public void onRecoverEnter()
    {
        uiPlaying.onUpdateBlood();
        uiPlaying.onUpdateItemLifeCount();
    }

    public void onRecoverExit()
    {
    }
    public void onUIEnter()
    {
        AudioController.playSound(AudioName.Music_Menu);
    }
    public void onUIExit()
    {
    }
    public void pause()
    {
        PlatfomFacade.InnerGamePause();

        uiPause.show();
        uiPlaying.hideButtons();
    }

    public void play()
    {
        uiPlaying.show();
        // The ready-go panel is skipped on the very first start of the game.
        if (!GameData.isFirstStartGame)
        {
            uiReadyGo.show();
        }
        PlatfomFacade.InnerGameRestart();
    }

    public void resume()
    {
        uiPause.hide();
        uiPlaying.showButtons();
    }

    public void retry()
    {
        uiPause.hide();
        uiGameOver.hide();
        uiPlaying.showButtons();
   
        uiReadyGo.show();
        PlatfomFacade.InnerGameRestart();
    }

    public void saveMe()
    {
        uiSaveMe.show();
    }

    public void shiftUp()
    {
        uiPlaying.showShiftUp();
    }

    public void tomainmenu()
    {
        PlatfomFacade.InnerGame2MainMenu();
        PlatfomFacade.OnBack2MainMenu();
    }

    void Update()
    {
        // The UI state uses its own hint object, and every other state shares the default one. A
        // new hint is taken from the queue only when that object's tween is disabled, meaning the
        // previous slide has ended.
        if (hintList.Count != 0)
        {
            
            if (GameState.state == GameState.State.UI) {
                if (!uiAchievementsHintUIObject.GetComponentInChildren<TweenPosition>().enabled)
                {
                    // The tween is reset before PlayForward so each hint slides in from the same
                    // starting position.
                    uiAchievementsHintUIObject.GetComponentInChildren<TweenPosition>().ResetToBeginning();
                    uiAchievementsHintUIObject.GetComponentInChildren<TweenPosition>().PlayForward();
                    AchievementsSystem.AchievementsContent content = hintList[0];
                    hintList.RemoveAt(0);
                    nameAchievementsHintUI.text = content.name;
                    bonusAchievementsHintUI.text = content.bonus.ToString();
                }
            }else if (!uiAchievementsHintDefaultObject.GetComponentInChildren<TweenPosition>().enabled)
            {
                uiAchievementsHintDefaultObject.GetComponentInChildren<TweenPosition>().ResetToBeginning();
                uiAchievementsHintDefaultObject.GetComponentInChildren<TweenPosition>().PlayForward();
                AchievementsSystem.AchievementsContent content = hintList[0];
                hintList.RemoveAt(0);
                nameAchievementsHintDefault.text = content.name;
                bonusAchievementsHintDefault.text = content.bonus.ToString();
            }            
        }
    }
}
