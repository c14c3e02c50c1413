/*
 * Walks the menu screens through clicks in GameHost scripts and reads labels and saved GameData.
 * The tests cover buying items and cars against the gold, the store after a game over, the
 * new-best badge, options that persist across a restart with fresh: false, more coins and reported
 * payments, and the camera mode. toGameOver runs 30 frames at a time until the Over state, then
 * releases W.
 */
using UnityEngine;
using Xunit;

/// <summary>Store, options, more coins, the camera mode and the new-best badge.</summary>
public class ScreenTests
{
	static string text(string name)
	{
		return Game.find(name).GetComponent<UILabel>().text;
	}

	static GameHost startWithGold(int gold)
	{
		GameHost host = Game.start();
		GameData.saveGoldAmounts(gold);
		return host;
	}

	/// <summary>Drives the run until the last life is lost.</summary>
	static void toGameOver(GameHost host)
	{
		// At most 200 steps of 30 frames, which is 6000 frames.
		for (int i = 0; i < 200 && GameState.state != GameState.State.Over; i++)
		{
			host.run("wait 30");
		}
		host.run("release W");
		Assert.Equal(GameState.State.Over, GameState.state);
	}

	[Fact]
	public void BuyingAnItemTakesThePriceOnlyWhenTheGoldIsEnough()
	{
		GameHost host = startWithGold(400);
		// 400 gold buys one Drive Fog and leaves 100. The second attempt, 40 frames later, is
		// refused with CanNotBuy and changes nothing.
		host.run("click btStore\nclick btBuyDriveFog");
		Assert.Equal("100", text("coinsNum"));
		Assert.Equal("1", text("numDriveFog"));
		Assert.Equal(1, GameProp.instance.getPropAmounts(GameProp.Type.DriveFog));
		Assert.Contains(" Buy", host.show());
		host.run("wait 40\nclick btBuyDriveFog");
		Assert.Equal(100, GameData.goldAmounts);
		Assert.Equal("1", text("numDriveFog"));
		Assert.Contains("CanNotBuy", host.show());
	}

	[Fact]
	public void ALockedCarIsShownButChosenOnlyOnceBought()
	{
		GameHost host = startWithGold(2500);
		// Car 1 is shown with its price of 2000 and its speed and handling bars, while car 0 stays
		// selected.
		host.run("click btStore\nclick btCar1");
		Assert.Equal("Blue Bird", text("carName"));
		Assert.Equal("2000", text("carPrice"));
		Assert.Equal(0, GameData.selectedCar);
		Assert.Equal(0.666f, Game.find("propertySpeed").GetComponentInChildren<UISprite>().fillAmount, 3);
		Assert.Equal(0.333f, Game.find("propertyHandling").GetComponentInChildren<UISprite>().fillAmount, 3);
		host.run("click btBuyCar");
		Assert.False(GameData.carLocks[1]);
		Assert.Equal(1, GameData.selectedCar);
		// 2000 spent completes Big spender at once: its 200 are added.
		Assert.Equal("700", text("coinsNum"));
		Assert.Contains("\"Big spender\" bonus=\"200\"", host.show());
		Assert.Null(Game.find("btBuyCar"));
		// With 700 gold left, car 2 stays locked and car 1 stays selected.
		host.run("click btCar2\nclick btBuyCar");
		Assert.True(GameData.carLocks[2]);
		Assert.Equal(1, GameData.selectedCar);
		host.run("click btBack\nclick btPlay\nwait 5");
		Assert.Same(CarController.instance.cars[1], CarController.instance.currentCar);
		host.run("hold W");
		toGameOver(host);
		// The first name on the scores screen must be car 1's name, shown after the run with it.
		host.run("click btMainMenu\nwait 1\nclick btScores");
		Assert.Single(Host.SceneObjects(), go => go.name == "PlatformListener");
		Assert.Equal("Blue Bird", Game.find("uiScores").GetComponent<UIScores>().names[0].text);
	}

	[Fact]
	public void StoreAfterGameOverOffersPlayWhichStartsARun()
	{
		GameHost host = Game.start();
		host.run("click btPlay\nhold W");
		toGameOver(host);
		// From game over the store opens without the main menu, and its Play button starts a run.
		host.run("click btStore\nwait 1");
		Assert.NotNull(Game.find("uiStore"));
		Assert.Null(Game.find("uiMainMenu"));
		host.run("click btPlay\nwait 1");
		Assert.Null(Game.find("uiStore"));
		Assert.Equal(GameState.State.Prepare, GameState.state);
	}

	[Fact]
	public void TheNewBestBadgeShowsAgainAfterARunWithoutOne()
	{
		GameHost host = Game.start();
		// No badge is expected after the seeded first run, and a badge is expected after the retry
		// with W held.
		host.run("seed 3\nclick btPlay");
		toGameOver(host);
		Assert.Null(Game.find("newBestObject"));
		host.run("click btRetry\nhold W");
		toGameOver(host);
		Assert.True(UIController.instance.uiPlaying.isNewBest);
		Assert.NotNull(Game.find("newBestObject"));
	}

	[Theory]
	[InlineData("btMusic", "Music_Menu")]
	[InlineData("btSound", "ButtonPress")]
	public void MusicAndSoundsSwitchOffAndStayOffAfterARestart(string button, string sound)
	{
		GameHost host = Game.start();
		// Switched off, the sound no longer appears in the shown output; after a restart with
		// fresh: false it is still off until the button is clicked again.
		host.run("click btOptions\nclick " + button);
		Assert.DoesNotContain(sound, host.show());
		Assert.Equal("Off", text(button == "btMusic" ? "music" : "sound"));
		host = Game.start(fresh: false);
		host.run("click btOptions");
		Assert.DoesNotContain(sound, host.show());
		host.run("click " + button);
		Assert.Contains(sound, host.show());
	}

	[Fact]
	public void LeftHandMirrorsTheRunsButtons()
	{
		GameHost host = Game.start();
		// btHand moves the item group to the left parent and the pause button to the right one;
		// the setting is saved.
		host.run("click btOptions\nclick btHand\nclick btBack\nclick btPlay\nwait 5");
		UIPlaying playing = Game.find("uiPlaying").GetComponent<UIPlaying>();
		Assert.Same(playing.groupDriveFogAndHideTransformParentLeft, playing.groupDriveFogAndHideTransform.parent);
		Assert.Same(playing.groupDriveFogAndHideTransformParentRight, playing.pauseTransform.parent);
		Game.start(fresh: false);
		Assert.False(GameData.isRightHand);
	}

	[Fact]
	public void MoreCoinsFromTheStoreIsNeverPaidHereButAReportedPaymentIs()
	{
		GameHost host = startWithGold(100);
		Assert.Single(Host.SceneObjects(), go => go.name == "PlatformListener");
		// Tapping a coin pack freezes the screen. Escape does not leave it, Back does, and no gold
		// is added until a coins2 payment reaches PlatformListener, adding 12000 that persist
		// across a restart.
		host.run("click btStore\nclick btMoreCoins\nclick btCoins1");
		Assert.True(UIMoreCoins.isFreeze);
		host.run("wait 60\npress Escape");
		Assert.NotNull(Game.find("uiMoreCoins"));
		host.run("click btMoreCoinsBack");
		Assert.Null(Game.find("uiMoreCoins"));
		Assert.False(UIMoreCoins.isFreeze);
		Assert.Equal(100, GameData.goldAmounts);
		Host.SendMessage("PlatformListener", "OnPayment", "coins2");
		Assert.Equal("12100", text("coinsNum"));
		Game.start(fresh: false);
		Assert.Equal(12100, GameData.goldAmounts);
	}

	[Fact]
	public void MoreCoinsFromSaveMeGoesBackToTheBuyWindowAndAPaymentUpdatesIt()
	{
		GameHost host = Game.start();
		host.run("click btPlay\nhold W");
		toGameOver(host);
		// From Save Me's buy dialog, Back returns to the buy window; a coins3 payment adds 30000
		// and updates the window's text.
		host.run("click btSaveMe\nclick btBuy\nclick btYes\nclick btCoins3");
		Assert.True(UIMoreCoins.isFreeze);
		host.run("press Escape");
		Assert.NotNull(Game.find("uiMoreCoins"));
		host.run("click btMoreCoinsBack");
		Assert.Null(Game.find("uiMoreCoins"));
		Assert.NotNull(Game.find("windowBuyObject"));
		Assert.False(UIMoreCoins.isFreeze);
		int gold = GameData.goldAmounts;
		PlatformListener.Instance.OnPayment("coins3");
		Assert.Equal(gold + 30000, GameData.goldAmounts);
		Assert.Equal("You have " + (gold + 30000) + " coin(s)", text("buyWindowDescribe"));
	}

	[Fact]
	public void CameraModeCarriesOverToTheNextRun()
	{
		GameHost host = Game.start();
		host.run("click btPlay\nwait 5");
		GameObject camera = CarController.instance.currentCar.CameraCarIn;
		// The in-car camera starts off; the mode button turns it on, and the next start keeps it
		// on.
		Assert.False(camera.activeSelf);
		host.run("click btnCarmeraMode");
		Assert.True(camera.activeSelf);
		host = Game.start(fresh: false);
		host.run("click btPlay\nwait 5");
		Assert.True(CarController.instance.currentCar.CameraCarIn.activeSelf);
	}
}
