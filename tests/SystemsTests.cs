/*
 * Checks the game's systems through their static state and the in-process host. These are saved
 * data, the ten-entry score table, achievements, statistics, sound and owned items. Most tests
 * start fresh, change values directly or play a run, and then check the static fields or the
 * host's text dump. A second Game.start(fresh: false) reloads only what the game saved, so a value
 * that survives it must have been saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Saved data, scores, achievements, statistics, sound, items.</summary>
public class SystemsTests
{
	/// <summary>
	/// Enters a run: seed the host, press play, then let 120 frames pass.
	/// </summary>
	const string toPlay = "seed 1\nclick btPlay\nwait 120";

	static string sounds(GameHost host)
	{
		// Takes the first dump line that starts with "sounds:", trimmed, so an empty set reads
		// exactly "sounds:". First throws if no such line exists.
		return host.show().Split('\n').First(l => l.StartsWith("sounds:")).Trim();
	}

	static float stat(STATISTICS_TYPE type)
	{
		return GameData.statistics[(int)type];
	}

	// Job 1
	[Fact]
	public void SavedDataSurvivesARestart()
	{
		Game.start();
		Assert.Equal(new[] { false, true, true, true, true, true, true }, GameData.carLocks);
		Assert.True(GameData.goldAmounts == 0 && GameData.isMusicing && GameData.isFirstShowFog && GameData.CameraMode == 0);
		GameData.saveGoldAmounts(1500);
		EventManager.onSaveGoldUpdate();
		GameProp.instance.buyProp(GameProp.Type.Hide, 2);
		GameData.carLocks[2] = false;
		GameData.saveCarLocks();
		GameData.saveSelectedCar(2);
		GameData.insertScore(700);
		EventManager.onDistanceUpdate(42);
		GameData.saveStatistics();
		GameData.isMusicing = false;
		GameData.saveSettings();
		GameData.setFirsShowFogToFalse();
		GameData.saveCameramode(1);
		// Changes that were never saved are gone after the restart.
		GameData.goldAmounts = 0;
		// These unsaved in-memory changes must all be undone by the reload. Each assertion below
		// therefore proves that its value came back from the saved data.
		GameData.scores[0] = GameData.carsScore[0] = GameData.selectedCar = GameData.CameraMode = GameData.ownedItems[1] = 0;
		GameData.carLocks[2] = GameData.isMusicing = GameData.isFirstShowFog = GameData.isFirstStartGame = true;
		GameData.achivements[(int)ACHIVMENT_TYPE.Gold_1000] = false;
		GameData.statistics[0] = 0;

		Game.start(fresh: false);
		// The 1500 saved gold becomes 1700, with Gold_1000 marked complete.
		Assert.Equal(1700, GameData.goldAmounts);
		Assert.True(GameData.achivements[(int)ACHIVMENT_TYPE.Gold_1000]);
		Assert.Equal(2, GameProp.instance.getPropAmounts(GameProp.Type.Hide));
		Assert.Equal(new[] { false, true, false }, GameData.carLocks.Take(3));
		Assert.Equal(new[] { 700, 2, 2 }, new[] { GameData.scores[0], GameData.carsScore[0], GameData.selectedCar });
		Assert.Equal(42, stat(STATISTICS_TYPE.Distance));
		Assert.False(GameData.isMusicing || GameData.isFirstShowFog || GameData.isFirstStartGame);
		Assert.Equal(1, GameData.CameraMode);
	}

	// Job 2
	[Fact]
	public void ARunKeepsOneScoreEntryWithItsCarAndTheListNamesTheCars()
	{
		GameHost host = Game.start();
		GameData.insertScore(300);
		GameData.saveSelectedCar(3);
		Game.run(host, toPlay);
		// Two game overs in one run with scores 500 and then 900 must leave one entry for the run.
		// The second replaces the first, giving 900, 300, 0. The run's entry keeps car 3, and the
		// earlier 300 keeps car 0.
		UIPlaying.score = 500;
		GameController.instance.gameOver();
		UIPlaying.score = 900;
		GameController.instance.gameOver();
		Assert.Equal(new[] { 900, 300, 0 }, GameData.scores.Take(3));
		Assert.Equal(new[] { 3, 0 }, GameData.carsScore.Take(2));
		Game.run(host, "click btMainMenu\nwait 2\nclick btScores");
		string shown = host.show();
		Assert.Contains("names=\"Rose Flame\" scores=\"900\" names=\"Tiny Bee\" scores=\"300\" names=\"      -- --\" scores=\"0\"", shown);
	}

	[Fact]
	public void InsertScoreKeepsTheTenBestHighestFirst()
	{
		Game.start();
		int[] runs = { 50, 700, 0, 300, 900, 120, 300, 80, 60, 1000, 40, 20, 10 };
		for (int i = 0; i < runs.Length; i++)
		{
			// Car is i % 7. Traced: 1000 is at i=9 (car 2), 900 at i=4 (car 4) and 700 at i=1 (car
			// 1). The two 300s are at i=3 (car 3) and i=6 (car 6), and the earlier one stays
			// first. Then come 120 (car 5), 80 (car 0), 60 (car 1), 50 (car 0) and 40 (car 3). The
			// scores 20, 10 and 0 fall outside the ten.
			GameData.selectedCar = i % 7;
			GameData.insertScore(runs[i]);
		}
		Assert.Equal(new[] { 1000, 900, 700, 300, 300, 120, 80, 60, 50, 40 }, GameData.scores);
		Assert.Equal(new[] { 2, 4, 1, 3, 6, 5, 0, 1, 0, 3 }, GameData.carsScore);
	}

	[Fact]
	public void ReplaceScoreSwapsOnlyTheRunsOwnEntry()
	{
		Game.start();
		GameData.selectedCar = 0;
		GameData.insertScore(500);
		GameData.selectedCar = 1;
		GameData.insertScore(500);
		// Both entries are 500, but the replaced one belongs to the selected car 1. That is why
		// car 1 now leads with 600 and car 0 keeps 500.
		GameData.replaceScore(600, 500);
		Assert.Equal(new[] { 600, 500, 0 }, GameData.scores.Take(3));
		Assert.Equal(new[] { 1, 0 }, GameData.carsScore.Take(2));
		// A run whose first score stayed out of a full list only inserts the new one.
		for (int i = 0; i < 8; i++)
		{
			GameData.insertScore(1000 + i);
		}
		// After 1000 to 1007 are inserted, the list is full with 600 and 500 at the bottom. The
		// value 100 is not in the list, so 550 is inserted and 500 drops off.
		GameData.replaceScore(550, 100);
		Assert.Equal(new[] { 600, 550 }, GameData.scores.Skip(8));
	}

	// Job 3
	[Fact]
	public void AScoreOf1000InARunCompletesBeginnerOnceWithBannerAndBonus()
	{
		GameHost host = Game.start();
		int obtained = 0;
		AchievementsSystem.registerObtainAchievementMethod(type => obtained++);
		Game.run(host, toPlay);
		int coins = UIPlaying.countCoins;
		// During a run the 100 bonus goes to the run's coin count, not to the saved gold. The
		// banner shows the achievement name and its bonus.
		UIPlaying.score = 1000;
		Game.run(host, "wait 2");
		Assert.True(GameData.achivements[(int)ACHIVMENT_TYPE.Score_1000]);
		Assert.Equal(coins + 100, UIPlaying.countCoins);
		Assert.Contains("name=\"Beginner\" bonus=\"100\"", host.show());
		Game.run(host, "wait 100");
		// After 100 more frames the registered callback has run exactly once. A reached score
		// therefore does not complete the same achievement again on later frames.
		Assert.Equal(1, obtained);
		Assert.False(GameData.achivements[(int)ACHIVMENT_TYPE.Score_5000]);
		Game.start(fresh: false);
		Assert.True(GameData.achivements[(int)ACHIVMENT_TYPE.Score_1000]);
	}

	[Fact]
	public void TheListShowsProgressOfUnfinishedOnesOnly()
	{
		GameHost host = Game.start();
		GameData.statistics[(int)STATISTICS_TYPE.Distance] = 2345.6f;
		GameData.achivements[(int)ACHIVMENT_TYPE.Score_1000] = true;
		Game.run(host, "click btAchievements");
		string shown = host.show();
		Assert.Contains("Name=\"Beginner\"", shown);
		// A finished achievement shows its bare name. Unfinished ones show progress against the
		// target, and 2345.6 km reads as 2345, not rounded up to 2346.
		Assert.Contains("Name=\"Road trip (2345/10000)\"", shown);
		Assert.Contains("Name=\"Regular (0/10)\"", shown);
	}

	[Theory]
	[InlineData(ACHIVMENT_TYPE.Distance_10km)]
	[InlineData(ACHIVMENT_TYPE.PlayTime_1h)]
	[InlineData(ACHIVMENT_TYPE.Tunnels_10)]
	[InlineData(ACHIVMENT_TYPE.SpendGold_1000)]
	[InlineData(ACHIVMENT_TYPE.Items_10)]
	public void EachCountedAchievementCompletesAtItsTarget(ACHIVMENT_TYPE type)
	{
		Game.start();
		// Each counter starts just short of its target, for example distance 9999.5 of 10000. The
		// run score is zeroed so that no score achievement fires. The first game over must
		// complete nothing.
		AchievementsSystem.runScore = 0;
		GameData.statistics[(int)STATISTICS_TYPE.Distance] = 9999.5f;
		GameData.statistics[(int)STATISTICS_TYPE.PlayTime] = 3599.9f;
		GameData.statistics[(int)STATISTICS_TYPE.UseGold] = 999;
		GameData.statistics[(int)STATISTICS_TYPE.UseHideProp] = 9;
		GameData.tunnelsPassed = 9;
		GameProp.instance.buyProp(GameProp.Type.DriveFog, 1);
		GameProp.instance.useProp(GameProp.Type.DriveFog);
		EventManager.onGameOver();
		Assert.DoesNotContain(true, GameData.achivements);
		switch (type)
		{
			// One step reaches the target, for example 9999.5 + 0.5 = 10000. Gold spent and items
			// used are checked at game over, so those cases send one more.
			case ACHIVMENT_TYPE.Distance_10km: EventManager.onDistanceUpdate(0.5f); break;
			case ACHIVMENT_TYPE.PlayTime_1h: EventManager.onPlayTimeUpdate(0.1f); break;
			case ACHIVMENT_TYPE.Tunnels_10: EventManager.onExitTunnel(); break;
			case ACHIVMENT_TYPE.SpendGold_1000: StatisticsSystem.onUseGold(1); EventManager.onGameOver(); break;
			case ACHIVMENT_TYPE.Items_10: StatisticsSystem.onUseItem(GameProp.Type.Magnet); EventManager.onGameOver(); break;
		}
		Assert.Equal(new[] { type }, Enumerable.Range(0, GameData.achivements.Length).Where(i => GameData.achivements[i]).Select(i => (ACHIVMENT_TYPE)i));
		// In the menu the bonus goes straight into the saved gold.
		Assert.Equal(AchievementsSystem.achievementsContents[(int)type].bonus, GameData.goldAmounts);
	}

	[Fact]
	public void ARunIsCountedOnceThoughItsStartIsSentTwice()
	{
		GameHost host = Game.start();
		Game.run(host, toPlay);
		Assert.Equal(1, GameData.gamesPlayed);
		// Retry starts a second run, which raises the count to 2. The first run, counted once,
		// left it at 1.
		GameController.instance.retry();
		Game.run(host, "wait 120");
		Assert.Equal(2, GameData.gamesPlayed);
	}

	// Job 4
	[Fact]
	public void ARunCountsDistancePlayTimeItemsAndGoldSpent()
	{
		GameHost host = Game.start();
		GameProp.instance.buyProp(GameProp.Type.Hide, 1);
		GameProp.instance.buyProp(GameProp.Type.Magnet, 1);
		GameData.saveGoldAmounts(600);
		Game.run(host, toPlay + "\nclick btHide\nwait 30");
		GameProp.instance.useProp(GameProp.Type.Magnet);
		Assert.True(stat(STATISTICS_TYPE.Distance) > 0);
		// Distance must match the road within one decimal place, and play time must match the run
		// clock within three.
		Assert.Equal(RoadController.distance, stat(STATISTICS_TYPE.Distance), 1);
		Assert.Equal(UIPlaying.countTime, stat(STATISTICS_TYPE.PlayTime), 3);
		GameController.instance.gameOver();
		// Save Me is bought from the 600 saved gold, which leaves 100. The three counters after
		// distance and play time then read 500, 1 and 1. A copy is kept because the second game
		// over and the reload must leave every counter unchanged.
		Game.run(host, "click btSaveMe\nclick btBuy");
		Assert.Equal(100, GameData.goldAmounts);
		float[] counted = (float[])GameData.statistics.Clone();
		Assert.Equal(new float[] { 500, 1, 1 }, counted.Skip(2));
		GameController.instance.gameOver();
		Game.start(fresh: false);
		Assert.Equal(counted, GameData.statistics);
	}

	// Job 5
	[Fact]
	public void SoundsReachTheAudiosAndAreSilentWhenSwitchedOff()
	{
		GameHost host = Game.start();
		Assert.Equal("sounds: Music_Menu", sounds(host));
		AudioController.turnOffMusic();
		Assert.Equal("sounds:", sounds(host));
		AudioController.turnOnMusic();
		Assert.Equal("sounds: Music_Menu", sounds(host));
		Game.run(host, "click btPlay\nwait 2");
		Assert.Contains("ReadyGo", sounds(host));
		// Pausing removes the run's sounds from the audio list, and resuming brings them back.
		GameController.instance.pause();
		Assert.DoesNotContain("ReadyGo", sounds(host));
		GameController.instance.resume();
		Assert.Contains("ReadyGo", sounds(host));

		// With both settings saved as off, the menu and the run stay silent after the restart.
		GameData.isMusicing = GameData.isSounding = false;
		GameData.saveSettings();
		host = Game.start(fresh: false);
		Assert.Equal("sounds:", sounds(host));
		Game.run(host, "click btPlay\nwait 2");
		Assert.Equal("sounds:", sounds(host));
	}

	// Job 6
	[Fact]
	public void HideLastsItsTimeAndOwnedItemsAreSaved()
	{
		GameHost host = Game.start();
		GameProp prop = GameProp.instance;
		Assert.False(prop.useProp(GameProp.Type.Hide));
		prop.buyProp(GameProp.Type.Hide, 2);
		Game.run(host, toPlay + "\nclick btHide\nwait 149");
		Assert.True(prop.isPropUsing(GameProp.Type.Hide));
		// After these frames, 5 of Hide's 10 seconds remain. The progress bar reads 0.50, the same
		// fraction.
		Assert.Equal(5, prop.remainTime(GameProp.Type.Hide), 1);
		Assert.Contains("hideProgressBar<hideProgressBar 0.50>", host.show());
		Game.run(host, "wait 151");
		Assert.False(prop.isPropUsing(GameProp.Type.Hide));
		Assert.Equal(0, prop.remainTime(GameProp.Type.Hide));
		Game.run(host, "press Escape");
		Game.start(fresh: false);
		// Two Hides were bought and one was used, so the reloaded pack holds one.
		Assert.Equal(new[] { 0, 1, 0, 0 }, GameProp.instance.getPropsInPack());
	}

	[Theory]
	[InlineData(GameProp.Type.DriveFog, 0, "UseDriveFog")]
	[InlineData(GameProp.Type.Hide, 10, "UseHide")]
	[InlineData(GameProp.Type.Life, 0, "")]
	[InlineData(GameProp.Type.Magnet, 10, "GetMagnet")]
	public void UsingAnItemSpendsOneAndStartsItsTimeAndSound(GameProp.Type type, float duration, string sound)
	{
		GameHost host = Game.start();
		Game.run(host, toPlay);
		GameProp prop = GameProp.instance;
		prop.buyProp(type, 1);
		Assert.True(prop.useProp(type));
		Assert.Equal(0, prop.getPropAmounts(type));
		Assert.Equal(duration, prop.remainTime(type));
		Assert.Equal(duration > 0, prop.isPropUsing(type));
		// Life has no duration and no sound. The regex checks that no item sound of any kind was
		// started.
		if (sound == "")
		{
			Assert.DoesNotMatch("Use|GetMagnet", sounds(host));
		}
		else
		{
			Assert.Contains(sound, sounds(host));
		}
	}

	[Fact]
	public void PauseFreezesTheTimersAndANewRunEndsThem()
	{
		GameHost host = Game.start();
		GameProp prop = GameProp.instance;
		prop.buyProp(GameProp.Type.Magnet, 1);
		Game.run(host, toPlay);
		prop.useProp(GameProp.Type.Magnet);
		Game.run(host, "press Escape\nwait 1");
		// Escape pauses the run. The remaining Magnet time must not change over 30 paused frames,
		// and a retry must end the effect.
		float left = prop.remainTime(GameProp.Type.Magnet);
		Game.run(host, "wait 30");
		Assert.Equal(left, prop.remainTime(GameProp.Type.Magnet));
		GameController.instance.retry();
		Assert.False(prop.isPropUsing(GameProp.Type.Magnet));
	}
}
