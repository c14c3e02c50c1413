/*
 * Plays runs at full throttle and checks the road: tunnel and bridge sections, road blocks,
 * accelerate and decelerate strips, fog with its Drive Fog item and hint, the Hide item, and the
 * reset at the start of a new run. startRun buys the items and waits for the Play state. until
 * then advances one frame at a time, renewing Hide so random traffic does not end the run while a
 * test waits for a road event. Conditions are lambdas polled each frame; some also assert, so a
 * wrong state fails on the frame it appears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Road sections, road blocks, speed strips, fog and the Hide item.</summary>
public class RoadTests
{
	/// <summary>
	/// Properties rather than fields, so each use reads the instance that the latest Game.start
	/// created.
	/// </summary>
	static RoadController road { get { return RoadController.instance; } }
	static Car car { get { return CarController.instance.currentCar; } }
	static List<Ai> ais { get { return AiController.instance.createdAis; } }

	/// <summary>A run at full throttle with the given items, past the countdown.</summary>
	static GameHost startRun(int hide = 0, int fog = 0, bool rightHand = true)
	{
		GameHost host = Game.start();
		GameData.isRightHand = rightHand;
		GameProp.instance.buyProp(GameProp.Type.Hide, hide);
		GameProp.instance.buyProp(GameProp.Type.DriveFog, fog);
		Game.run(host, "click btPlay\nhold W");
		// Up to 300 frames for the countdown, with no Hide renewal since the run has not begun;
		// the game output serves as the failure message.
		Assert.True(until(host, () => GameState.state == GameState.State.Play, 300, false), Game.output.ToString());
		return host;
	}

	/// <summary>Runs frames until done() holds; hidden keeps a Hide item in use against traffic.</summary>
	static bool until(GameHost host, Func<bool> done, int frames = 3000, bool hidden = true)
	{
		// done is checked before each frame and once more after the last, so a condition that
		// already holds returns true without running a frame.
		for (int i = 0; i < frames; i++)
		{
			if (done())
			{
				return true;
			}
			// Renewed before it runs out, so no frame is left open to a crash.
			if (hidden && GameProp.instance.remainTime(GameProp.Type.Hide) < 0.1f)
			{
				GameProp.instance.useProp(GameProp.Type.Hide);
			}
			host.frames(1);
		}
		return done();
	}

	/// <summary>A block is shown (currentRoadEx may still hold one of a scene left, destroyed).</summary>
	static bool isBlock()
	{
		return RoadEx.currentRoadEx != null && RoadEx.currentRoadEx.roadex_Type == RoadEx.RoadEx_Type.RoadBlock;
	}

	/// <summary>Steers (A left, S right) to the middle of the lane.</summary>
	static void steerTo(GameHost host, int lane)
	{
		// Holding the key stops once the car is within 1 unit of the lane centre or after 60
		// frames. The result of until is not checked, so steerTo returns either way.
		float x = Lane.convertToXpos(lane);
		Game.run(host, car.transform.position.x < x ? "hold S" : "hold A");
		until(host, () => Mathf.Abs(car.transform.position.x - x) < 1f, 60);
		Game.run(host, "release S\nrelease A");
	}

	[Fact]
	public void LongRunPassesTunnelAndBridgeWithNoTrafficMadeInTheTunnel()
	{
		GameHost host = startRun(hide: 10);
		List<Ai> atEntry = null;
		// atEntry records the traffic on the first tunnel frame, when roads[1] must be active and
		// every car within 45 plus its length ahead. On later tunnel frames every car must be one
		// of those, so none was made inside. The wait ends when the bridge, roads[2], is active.
		Assert.True(until(host, () =>
		{
			if (RoadController.isInTunnel)
			{
				if (atEntry == null)
				{
					atEntry = new List<Ai>(ais);
					Assert.True(road.roads[1].gameObject.activeSelf);
					Assert.All(ais, ai => Assert.True(ai.transform.position.z < 45f + ai.aiLength));
				}
				Assert.All(ais, ai => Assert.Contains(ai, atEntry));
			}
			return road.roads[2].gameObject.activeSelf;
		}));
		Assert.NotNull(atEntry);
		// Under the bridge the sea's texture rolls.
		Material sea = ((Bridge)road.roads[2]).seaPlanes[0].GetComponent<Renderer>().material;
		float offset = sea.mainTextureOffset.y;
		until(host, () => false, 15);
		// Over the 15 frames waited, the sea's offset is expected to grow by 0.05.
		Assert.Equal(offset + 0.05f, sea.mainTextureOffset.y, 3);
		Assert.False(RoadController.isInTunnel);
		Assert.Equal(GameState.State.Play, GameState.state);
	}

	[Fact]
	public void RoadBlockClosesALaneThatTrafficAvoidsAndHittingItCostsALife()
	{
		GameHost host = startRun(hide: 10);
		// Up to 9000 frames for a block; the lane it closes must be the one held in
		// AiCreator.limitLane.
		Assert.True(until(host, () => isBlock(), 9000));
		RoadEx block = RoadEx.currentRoadEx;
		Assert.Equal(block.laneType, AiCreator.limitLane);
		int lives = car.blood;
		// On each frame, any car level with the block (within half its length in z) must be out of
		// the closed lane. The check ends when the block's near end is less than 5 ahead of the
		// car.
		Func<bool> trafficAvoids = () =>
		{
			foreach (Ai ai in ais)
			{
				if (Mathf.Abs(ai.transform.position.z - block.transform.position.z) < 0.5f * block.length)
				{
					Assert.NotEqual(block.laneType, Lane.inLane(ai.transform.position.x));
				}
			}
			return block.transform.position.z - 0.5f * block.length < 5f;
		};
		Assert.True(until(host, trafficAvoids));
		// steerTo keeps renewing Hide, yet driving into the closed lane still crashes and costs
		// one life.
		steerTo(host, block.laneType);
		Assert.Contains("state: Crash", Game.output.ToString());
		Assert.Equal(lives - 1, car.blood);
	}

	[Fact]
	public void AccelerateStripDoublesTheScoreGainAndDecelerateStripSlowsTheCar()
	{
		GameHost host = startRun(hide: 20);
		// The order matters: the decelerate pass ends the test with a return, so the accelerate
		// strip has to be checked first.
		foreach (RoadEx.RoadEx_Type type in new[] { RoadEx.RoadEx_Type.Accelerate, RoadEx.RoadEx_Type.Decelerate })
		{
			Assert.True(until(host, () => RoadEx.currentRoadEx != null && RoadEx.currentRoadEx.roadex_Type == type, 6000));
			RoadEx strip = RoadEx.currentRoadEx;
			steerTo(host, strip.laneType);
			// Waits until the strip's near end has passed the car at z 0, then measures score and
			// distance over 10 frames.
			Assert.True(until(host, () => strip.transform.position.z - 0.5f * strip.length < 0));
			float score = UIPlaying.score, distance = RoadController.distance, speed = CarController.carSpeed;
			until(host, () => false, 10);
			// Points gained per metre: 2 on the accelerate strip, and at most about 1 on the
			// decelerate strip.
			float rate = (UIPlaying.score - score) / (RoadController.distance - distance);
			if (type == RoadEx.RoadEx_Type.Accelerate)
			{
				// At full throttle the multiplier is 5: a point a metre, two on the strip.
				Assert.Contains("OnAccelerateRoad", host.show());
				Assert.Equal(2f, rate, 1);
			}
			else
			{
				Assert.Contains("OnDecelerateRoad", host.show());
				Assert.True(CarController.carSpeed < speed - 1f);
				Assert.True(rate < 1.01f);
				// The run ends on the strip: its sound ends with it.
				GameController.instance.gameOver();
				host.run("wait 30");
				Assert.DoesNotContain("OnDecelerateRoad", host.show());
				return;
			}
			// Between the strips the test waits for the current strip to clear, then steers back
			// to lane 1.
			until(host, () => RoadEx.currentRoadEx == null);
			steerTo(host, 1);
		}
	}

	[Theory]
	[InlineData(true, "driveFogHintTemplate(Clone)")]
	[InlineData(false, "driveFogHintTemplate_LeftHand(Clone)")]
	public void DriveFogSpendsAnItemAndFadesTheFogAndTheFirstFogHint(bool rightHand, string hint)
	{
		// 20 Hide items keep traffic away; the single Drive Fog item is spent by the click below.
		GameHost host = startRun(20, 1, rightHand);
		Fog fog = road.fog;
		Assert.True(until(host, () => fog.gameObject.activeSelf));
		until(host, () => false, 30);
		Assert.NotNull(Game.find(hint));
		Assert.Contains("numDriveFogCount=\"1\"", host.show());
		// Spending the only item sets the count to 0, disables the button and clears
		// isFirstShowFog. The fog must then be gone within 90 frames, and the hint one frame
		// later.
		Game.run(host, "click btDriveFog");
		string shown = host.show();
		Assert.Contains("numDriveFogCount=\"0\"", shown);
		Assert.Contains("[btDriveFog disabled]", shown);
		Assert.False(GameData.isFirstShowFog);
		Assert.True(until(host, () => !fog.gameObject.activeSelf, 90));
		host.frames(1);
		Assert.Null(Game.find(hint));
	}

	[Fact]
	public void FogThatPassesWithNoItemUsedLeavesTheHintForTheNextFog()
	{
		GameHost host = startRun(hide: 30);
		Fog fog = road.fog;
		Assert.True(until(host, () => fog.gameObject.activeSelf, 9000));
		until(host, () => false, 30);
		Assert.NotNull(Game.find("driveFogHintTemplate(Clone)"));
		// With no item used, the fog passes by itself within 900 frames. Its hint goes with it,
		// but isFirstShowFog stays true for the next fog.
		Assert.True(until(host, () => !fog.gameObject.activeSelf, 900));
		host.frames(1);
		Assert.Null(Game.find("driveFogHintTemplate(Clone)"));
		Assert.True(GameData.isFirstShowFog);
	}

	[Fact]
	public void HideLetsTheCarPassThroughTrafficWhileItLastsAndItsBarFills()
	{
		GameHost host = startRun(hide: 1);
		// Hide renewal is off so the test's own click spends the single item; a car more than 20
		// ahead must exist to chase.
		Assert.True(until(host, () => GameState.state == GameState.State.Play && ais.Exists(ai => ai.transform.position.z > 20f), 900, false));
		Game.run(host, "click btHide");
		Assert.Contains("numHideCount=\"0\"", host.show());
		Assert.Contains("[btHide disabled]", host.show());
		int lives = car.blood, passed = 0;
		float fill = 0;
		// Drives at the nearest car ahead, out of a closed lane.
		Action chase = () =>
		{
			Ai next = null;
			foreach (Ai ai in ais)
			{
				// A car level with ours, within half its length in z and closer in x than our
				// car's width, counts as driven through.
				if (Mathf.Abs(ai.transform.position.z) < 0.5f * ai.aiLength && Mathf.Abs(ai.transform.position.x - car.transform.position.x) < car.CarBoxColliderWidth)
				{
					passed++;
				}
				if (ai.transform.position.z > 0 && Lane.inLane(ai.transform.position.x) != AiCreator.limitLane && (next == null || ai.transform.position.z < next.transform.position.z))
				{
					next = ai;
				}
			}
			float dx = (next == null ? 0 : next.transform.position.x) - car.transform.position.x;
			// A dead zone of half a unit releases both keys near the target, so the car does not
			// switch between A and S on every frame.
			Game.run(host, Mathf.Abs(dx) < 0.5f ? "release A\nrelease S" : dx < 0 ? "release S\nhold A" : "release A\nhold S");
		};
		// While Hide lasts, the state must stay Play during the chase and the bar's fill must
		// never go down; the wait ends when Hide ends, within 400 frames.
		Assert.True(until(host, () =>
		{
			if (!GameProp.instance.isPropUsing(GameProp.Type.Hide))
			{
				return true;
			}
			Assert.Equal(GameState.State.Play, GameState.state);
			UISprite bar = Game.find("hideProgressBar").GetComponent<UISprite>();
			Assert.True(bar.fillAmount >= fill);
			fill = bar.fillAmount;
			chase();
			return false;
		}, 400, false));
		Assert.True(passed > 0);
		Assert.True(fill > 0.9f);
		// Once Hide is over, the same chase must end in a crash that costs one life.
		Assert.True(until(host, () =>
		{
			chase();
			return GameState.state == GameState.State.Crash;
		}, 3000, false));
		Assert.Equal(lives - 1, car.blood);
	}

	[Theory]
	[InlineData("btRetry")]
	[InlineData("btMainMenu")]
	public void NewRunStartsOnThePlainRoadWithNoBlockFogOrDistance(string leave)
	{
		GameHost host = startRun(hide: 30);
		// Waits for a run past level 1 with fog and a block both shown, so the new run has all of
		// them to clear.
		Assert.True(until(host, () => RoadController.countLevel > 1 && road.fog.gameObject.activeSelf && isBlock(), 9000));
		Game.run(host, "click btPause");
		float distance = RoadController.distance;
		Game.run(host, "wait 30");
		Assert.Equal(distance, RoadController.distance);
		// From the main menu a second click on Play is needed to start the new run.
		Game.run(host, "click " + leave + "\nwait 2");
		if (leave == "btMainMenu")
		{
			Game.run(host, "click btPlay\nwait 2");
		}
		// The new run is back at level 1 on the plain road, roads[0], with no tunnel, block,
		// closed lane (-1) or fog, and less than 5 of distance.
		Assert.Equal(1, RoadController.countLevel);
		Assert.True(RoadController.distance < 5f);
		Assert.False(RoadController.isInTunnel);
		Assert.True(road.roads[0].gameObject.activeSelf);
		Assert.False(road.roads[1].gameObject.activeSelf || road.roads[2].gameObject.activeSelf);
		Assert.True(RoadEx.currentRoadEx == null);
		Assert.Equal(-1, AiCreator.limitLane);
		Assert.False(road.fog.gameObject.activeSelf);
	}
}
