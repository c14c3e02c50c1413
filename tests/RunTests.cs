/*
 * Plays runs through GameHost scripts and checks driving, traffic, crashes, game over, Save Me,
 * pause and the tutorial. drive starts a seeded run, waits out the countdown and removes the
 * random traffic, so each test can place its own cars. spawn copies the first template car into a
 * lane at a given z with speed 35 and registers it with AiController. crashOut sets the car to one
 * life and puts a car one unit ahead in its lane, so the next crash reaches the game over screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run - driving, traffic, crash, game over, save me, pause, tutorial.</summary>
public class RunTests
{
	static Car car { get { return CarController.instance.currentCar; } }

	static string text(string name)
	{
		return Game.find(name).GetComponent<UILabel>().text;
	}

	/// <summary>A run with that car at its base speed, the random traffic taken off the road.</summary>
	static GameHost drive(int carIndex = 0)
	{
		GameHost host = Game.start();
		GameData.saveSelectedCar(carIndex);
		host.run("seed 5\nclick btPlay\nwait 240");
		Assert.Equal(GameState.State.Play, GameState.state);
		// Loops over a copy, so createdAis may change while the cars are destroyed.
		foreach (Ai ai in AiController.instance.createdAis.ToArray())
		{
			ai.destory();
		}
		return host;
	}

	static Ai spawn(int lane, float z, Ai.SteeringType steering = Ai.SteeringType.Null)
	{
		// The new car is set at the lane centre, with laneType, speed and steering in place before
		// reset and addAi run.
		Ai ai = Object.Instantiate(AiController.instance.templateAis[0]).GetComponent<Ai>();
		ai.transform.parent = AiController.instance.transform;
		ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0, z);
		ai.laneType = lane;
		ai.aiSpeed = 35;
		ai.steeringType = steering;
		ai.reset();
		AiController.instance.addAi(ai);
		return ai;
	}

	/// <summary>Crashes with the last life: the game over screen.</summary>
	static void crashOut(GameHost host)
	{
		car.blood = 1;
		spawn(Lane.inLane(car.transform.position.x), 1);
		host.run("wait 40");
		Assert.Equal(GameState.State.Over, GameState.state);
	}

	[Fact]
	public void RunCountsDownDrivesScoresAndShiftsUp()
	{
		GameHost host = Game.start();
		// Two frames in, the countdown (Prepare) shows uiReadyGo; 240 more reach Play at base
		// speed, shown as 60.
		host.run("seed 5\nclick btPlay\nwait 2");
		Assert.Equal(GameState.State.Prepare, GameState.state);
		Assert.Contains("uiReadyGo:", host.show());
		host.run("wait 240");
		Assert.Equal(GameState.State.Play, GameState.state);
		Assert.Equal(car.currentBaseSpeed, CarController.carSpeed);
		Assert.Equal("60", text("numSpeed"));
		string clock = text("MomentNum");
		// 60 frames of W reach top speed, shown as 110 with the x5 multiplier. Q then brakes to
		// minSpeed, and 30 frames of S move the car from lane 1 to lane 2.
		host.run("hold W\nwait 60\nrelease W");
		Assert.Equal(car.currentTopSpeed, CarController.carSpeed);
		Assert.Equal("110", text("numSpeed"));
		Assert.Equal("x5", Game.find("multiplierNum").GetComponent<UISprite>().spriteName);
		host.run("hold Q\nwait 60\nrelease Q");
		Assert.Equal(car.minSpeed, CarController.carSpeed);
		host.run("hold S\nwait 30\nrelease S");
		Assert.Equal(2, Lane.inLane(car.transform.position.x));
		Assert.True(UIPlaying.score > 0);
		Assert.NotEqual(clock, text("MomentNum"));
		// 700 more frames pass the first distance mark, reaching level 2, whose base speed shows
		// as 80.
		host.run("wait 700");
		Assert.Equal("1", text("distanceHintNum"));
		Assert.Equal(2, RoadController.countLevel);
		Assert.Equal(car.getBaseSpeed(2), CarController.carSpeed);
		Assert.Equal("80", text("numSpeed"));
	}

	/// <summary>Half a second of W and S from the start of a run with that car: its speed, its gain, its x.</summary>
	static float[] accelerateAndSteer(int carIndex)
	{
		GameHost host = drive(carIndex);
		// Only the selected car's object is active.
		Assert.Equal(new[] { car }, CarController.instance.cars.Where(c => c.gameObject.activeSelf));
		float baseSpeed = CarController.carSpeed;
		host.run("hold W\nhold S\nwait 15");
		return new[] { baseSpeed, CarController.carSpeed - baseSpeed, car.transform.position.x };
	}

	[Fact]
	public void TheCarsBarsRaiseItsSpeedAccelerationAndSteering()
	{
		// Car 6 must beat car 0 by more than 5% on each value. For example, a base speed of 60 for
		// car 0 needs more than 63 for car 6.
		float[] tinyBee = accelerateAndSteer(0);
		float[] darkKnight = accelerateAndSteer(6);
		for (int i = 0; i < 3; i++)
		{
			Assert.True(darkKnight[i] > tinyBee[i] * 1.05f);
		}
	}

	[Fact]
	public void TrafficChangesLanesIsPassedOnceAndThreeAbreastAreBrokenUp()
	{
		GameHost host = drive();
		// The random traffic is left to run first, to show it makes a car more than 30 ahead; then
		// it is cleared for the placed cars.
		host.run("wait 80");
		Assert.Contains(AiController.instance.createdAis, ai => ai.transform.position.z > 30);
		foreach (Ai ai in AiController.instance.createdAis.ToArray())
		{
			ai.destory();
		}
		// A car in lane 1 steering right is in lane 2 within 60 frames and behind the player after
		// 60 more. The pass shows exactly one active right-hand bonus, the "Pass +" text and
		// PassCar.
		Ai steering = spawn(1, 35, Ai.SteeringType.Right);
		host.run("wait 60");
		Assert.Equal(2, steering.laneType);
		host.run("wait 60");
		Assert.True(steering.transform.position.z < 0);
		Assert.Single(Host.SceneObjects(), go => go.name == "PassCarBonus_Right(Clone)" && go.activeInHierarchy);
		string shown = host.show();
		Assert.Contains("AiController: text=\"Pass +\"", shown);
		Assert.Contains("PassCar", shown);

		// Three cars at z 40, 45 and 42 fill all three lanes; within 2 frames exactly one must be
		// slowed below 35.
		Ai[] abreast = { spawn(0, 40), spawn(1, 45), spawn(2, 42) };
		host.run("wait 2");
		Ai slowed = Assert.Single(abreast, ai => ai.hasForceSlow);
		Assert.True(slowed.aiSpeed < 35);
	}

	[Fact]
	public void CrashCostsALifeRecoversAndWarnsAtTheEdges()
	{
		GameHost host = drive();
		host.run("hold W\nwait 60\nrelease W");
		// At top speed, a car 3 ahead in the same lane is hit within a frame, taking lives from 3
		// to 2.
		Ai hit = spawn(1, 3);
		host.run("wait 1");
		Assert.Equal(GameState.State.Crash, GameState.state);
		Assert.Equal(2, car.blood);
		string shown = host.show();
		Assert.Contains("life3<02.game palying_Right_life2>", shown);
		Assert.Contains("CarImpact", shown);
		// The crash brakes the car from its top speed: the engine drops to its normal sound.
		host.run("wait 40");
		Assert.Contains("Car_SpeedNormal", host.show());
		// 100 frames after the crash Play is back, the hit car is inactive and the speed is back
		// at base.
		host.run("wait 60");
		Assert.Equal(GameState.State.Play, GameState.state);
		Assert.False(hit.gameObject.activeSelf);
		Assert.Equal(car.currentBaseSpeed, CarController.carSpeed);
		// 45 frames of A bring the car to the left edge, where only the left warning shows.
		host.run("hold A\nwait 45\nrelease A\nwait 1");
		Assert.NotNull(Game.find("leftWarning"));
		Assert.NotNull(Game.find("warningObject"));
		Assert.Null(Game.find("rightWarning"));
	}

	[Theory]
	[InlineData("btRetry")]
	[InlineData("btMainMenu")]
	[InlineData("btStore")]
	public void GameOverShowsTheResultsAndLeads(string button)
	{
		GameHost host = drive();
		crashOut(host);
		string shown = host.show();
		// On the first game over the score is also the best, so there is no new-best text. With no
		// items to buy, the count is 0 and Save Me is offered.
		Assert.Contains("numScore=\"" + (int)UIPlaying.score + "\"", shown);
		Assert.Contains("numBestScore=\"" + (int)UIPlaying.score + "\"", shown);
		Assert.Contains("numDistance=\"" + (int)RoadController.distance + "\"", shown);
		Assert.Contains("numCanBuyItemsCount=\"0\"", shown);
		Assert.Contains("[btSaveMe]", shown);
		Assert.DoesNotContain("newBestText", shown);
		Assert.NotNull(Game.find("fire0"));
		host.run("click " + button + "\nwait 1");
		if (button == "btRetry")
		{
			Assert.Equal(GameState.State.Prepare, GameState.state);
			Assert.Equal(3, car.blood);
			Assert.Equal(0, (int)RoadController.distance);
			Assert.Null(Game.find("fire0"));
			host.run("wait 300");
			crashOut(host);
			Assert.Contains("newBestText", host.show());
		}
		else
		{
			Assert.NotNull(Game.find(button == "btStore" ? "uiStore" : "uiMainMenu"));
			Assert.Null(Game.find("uiGameOver"));
		}
	}

	[Theory]
	[InlineData(1, 0, "btYeah")]
	[InlineData(0, 600, "btBuy")]
	public void SaveMeRevivesAndTheRunKeepsOneScore(int items, int gold, string button)
	{
		GameHost host = Game.start();
		GameProp.instance.buyProp(GameProp.Type.Life, items);
		GameData.saveGoldAmounts(gold);
		host.run("seed 5\nclick btPlay\nwait 240");
		crashOut(host);
		host.run("click btSaveMe\nclick " + button + "\nwait 1");
		Assert.Equal(GameState.State.Recover, GameState.state);
		Assert.Equal(3, car.blood);
		Assert.Null(Game.find("fire0"));
		Assert.Equal(0, GameProp.instance.getPropAmounts(GameProp.Type.Life));
		// gold - (1 - items) × 500 is 0 - 0 = 0 with the item, and 600 - 500 = 100 when paying in
		// gold.
		Assert.Equal(gold - (1 - items) * 500, GameData.goldAmounts);
		host.run("wait 100");
		Assert.Equal(GameState.State.Play, GameState.state);
		// After the revived run ends, Save Me is not offered again, and the two parts of the run
		// leave a single score entry.
		crashOut(host);
		Assert.DoesNotContain("[btSaveMe]", host.show());
		Assert.Equal(new[] { (int)UIPlaying.score }, GameData.scores.Where(s => s > 0));
	}

	[Theory]
	[InlineData("btExit_Buy", 0)]
	[InlineData("btBuy", 1)]
	public void SaveMeWithoutTheCoins(string button, int hint)
	{
		// drive saves no gold, so Save Me cannot be paid for. Buy brings the not-enough-coins
		// dialog, while Exit_Buy closes Save Me; either way the state stays Over.
		GameHost host = drive();
		crashOut(host);
		host.run("click btSaveMe");
		Assert.Contains("[btRetry disabled]", host.show());
		host.run("click " + button);
		Assert.Equal(hint == 1, host.show().Contains("[btBuy disabled] [btExit_Buy disabled] text=\"Not enough coins. Get more?\" [btYes] [btNo]"));
		Assert.Equal(hint == 1, !host.show().Contains("[btRetry]"));
		Assert.Equal(hint == 1, Game.find("dialogHintBuy") != null);
		Assert.Equal(hint == 1, Game.find("uiSaveMe") != null);
		Assert.Equal(GameState.State.Over, GameState.state);
	}

	[Fact]
	public void ACarChangingIntoALaneThatABlockClosesTurnsBackToTheMiddle()
	{
		GameHost host = drive();
		Ai ai = spawn(1, 35, Ai.SteeringType.Left);
		host.run("wait 20");
		// Steering left from lane 1, the helper's target is lane 0 after 20 frames.
		Assert.Equal(0, ai.aiSteeringHelper.laneType);
		// Closing lane 0 and announcing the block sends the car back to exactly lane 1's centre.
		AiCreator.limitLane = 0;
		AiController.instance.onRoadBlockEnter();
		host.run("wait 30");
		Assert.Equal(1, ai.laneType);
		Assert.Equal(Lane.convertToXpos(1), ai.transform.position.x);
	}

	[Theory]
	[InlineData("click btPause", "click btResume")]
	[InlineData("press Escape", "press Escape")]
	[InlineData("focus off", "focus on\nclick btResume")]
	public void PauseFreezesTheRunAndResumes(string pause, string resume)
	{
		GameHost host = drive();
		Ai ai = spawn(0, 40);
		host.run(pause);
		Assert.Equal(GameState.State.Pause, GameState.state);
		Assert.NotNull(Game.find("uiPause"));
		// Distance and a car's z must stay the same through 30 paused frames.
		float distance = RoadController.distance, z = ai.transform.position.z;
		host.run("wait 30");
		Assert.Equal(distance, RoadController.distance);
		Assert.Equal(z, ai.transform.position.z);
		host.run(resume + "\nwait 5");
		Assert.Equal(GameState.State.Play, GameState.state);
		Assert.Null(Game.find("uiPause"));
		Assert.True(RoadController.distance > distance);
	}

	[Theory]
	[InlineData("btRetry", GameState.State.Prepare)]
	[InlineData("btMainMenu", GameState.State.UI)]
	public void PauseScreenRetriesOrLeaves(string button, GameState.State state)
	{
		GameHost host = drive();
		host.run("click btPause\nclick " + button + "\nwait 1");
		Assert.Equal(state, GameState.state);
		// Leaving from the pause screen must set the time scale back to 1 and the distance to 0.
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Game.find("uiPause"));
		Assert.Equal(0, (int)RoadController.distance);
	}

	[Fact]
	public void TutorialTeachesTheControlsOnTheFirstRunOnly()
	{
		GameHost host = Game.start(tutorial: true);
		host.run("click btPlay\nwait 30");
		Assert.Equal(GameState.State.Tutorial, GameState.state);
		Assert.Contains("tutorial_1_steer=", host.show());
		// The steer prompt comes first, then the brake prompt after 200 frames, then the
		// accelerate prompt after braking.
		host.run("hold A\nwait 10\nrelease A\nwait 200");
		Assert.Contains("tutorial_5_brake=", host.show());
		host.run("hold Q\nwait 60\nrelease Q");
		Assert.Contains("tutorial_6_acc=", host.show());
		UIPlaying.score = 1000;
		host.run("hold W\nwait 60\nrelease W\nwait 10");
		Assert.Equal(GameState.State.Prepare, GameState.state);
		// Beginner, completed in the tutorial, whose coins are not kept: its bonus is saved.
		Assert.Equal(100, GameData.goldAmounts);
		// The tutorial ends in Prepare with the car at x 0, and Play follows 100 frames later.
		Assert.Equal(0f, car.transform.position.x);
		host.run("wait 100");
		Assert.Equal(GameState.State.Play, GameState.state);

		// fresh: false keeps the saved data, so the next run skips the tutorial and goes straight
		// to the countdown.
		host = Game.start(fresh: false);
		host.run("click btPlay\nwait 1");
		Assert.Equal(GameState.State.Prepare, GameState.state);
		Assert.DoesNotContain("tutorial", host.show());
	}
}
