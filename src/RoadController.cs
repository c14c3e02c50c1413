using UnityEngine;

/// <summary>
/// The road of a run: distance, level, road sections, road blocks, speed strips and fog.
/// </summary>
public class RoadController : MonoBehaviour
{
	// The level rises every levelDistance of the run.
	private const float levelDistance = 1000f;
	// Road blocks and speed strips come one at a time, exStartZ ahead, every exMinGap to exMaxGap.
	private const float exStartZ = 100f;
	private const float exMinGap = 200f;
	private const float exMaxGap = 500f;
	// Fog comes every fogMinGap to fogMaxGap; it lasts about 19 s.
	private const float fogMinGap = 2500f;
	private const float fogMaxGap = 4500f;

	public static RoadController instance;
	public static float distance;
	public static int countLevel = 1;
	public static bool isInTunnel;

	public GameController gameCtrl;
	public AiController aiCtrl;
	public Fog fog;
	// The plain road, the tunnel and the bridge, shown in turn, each for its roadLengths.
	public Road[] roads;
	public GameObject[] tunnelDoors;
	// The road block and the speed strips.
	public RoadEx[] roadExs;

	private float[] roadLengths = { 1000f, 300f, 500f };
	private int roadIndex;
	private float nextRoadDistance;
	private float nextExDistance;
	private RoadEx nextEx;
	private float nextFogDistance;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// Only a moving run counts distance: Play, and the tutorial's drive.
		if(GameState.state == GameState.State.Play || GameState.state == GameState.State.Tutorial)
		{
			distance += CarController.carSpeed * MySmoothDeltaTime.deltaTime;
		}

		if(GameState.state == GameState.State.Play)
		{
			if(distance >= countLevel * levelDistance)
			{
				aiCtrl.aiCreator.changeDifficultByDistance();
			}

			if(distance >= nextRoadDistance)
			{
				switchRoad();
			}

			// A block waits until the traffic leaves room for it.
			if(distance >= nextExDistance && RoadEx.currentRoadEx == null
				&& (nextEx.roadex_Type != RoadEx.RoadEx_Type.RoadBlock || aiCtrl.isCanCreateBlock()))
			{
				nextEx.show(new Vector3(0, 0, exStartZ));
				nextEx = roadExs[Random.Range(0, roadExs.Length)];
				nextExDistance = distance + Random.Range(exMinGap, exMaxGap);
			}

			if(distance >= nextFogDistance)
			{
				if(!fog.gameObject.activeSelf)
				{
					fog.show();
				}
				nextFogDistance = distance + Random.Range(fogMinGap, fogMaxGap);
			}
		}
	}

	private void switchRoad()
	{
		Road last = roads[roadIndex];
		Vector3 startPos = last.getLastAndNextPartPos();
		last.hide();

		roadIndex = (roadIndex + 1) % roads.Length;
		isInTunnel = roads[roadIndex] is Tunnel;
		if(isInTunnel)
		{
			((Tunnel)roads[roadIndex]).show(startPos, tunnelDoors[Random.Range(0, tunnelDoors.Length)]);
			aiCtrl.onTunnelEnter();
		}
		else
		{
			roads[roadIndex].show(startPos);
		}
		aiCtrl.onSwitchRoad();
		nextRoadDistance = distance + roadLengths[roadIndex];
	}

	private void reset()
	{
		distance = 0;
		countLevel = 1;
		isInTunnel = false;

		for(int i = 1; i < roads.Length; i++)
		{
			roads[i].gameObject.SetActive(false);
		}
		roadIndex = 0;
		roads[0].show(Vector3.zero);
		nextRoadDistance = roadLengths[0];

		for(int i = 0; i < roadExs.Length; i++)
		{
			roadExs[i].hide();
		}
		// A block shown when the scene was left kept its lane closed in AiCreator's statics.
		AiCreator.limitLane = -1;
		AiCreator.isTwoLanes = false;
		nextEx = roadExs[Random.Range(0, roadExs.Length)];
		nextExDistance = Random.Range(exMinGap, exMaxGap);

		fog.forceHide();
		nextFogDistance = Random.Range(fogMinGap, fogMaxGap);
	}

	public void backToMenu()
	{
		reset();
	}

	public void gameOver() { }
	public void pause() { }

	public void play()
	{
		reset();
	}

	public void resume() { }

	public void retry()
	{
		reset();
	}

	public void onPrepareEnter()
	{
		// The run after the tutorial starts from zero, as UIPlaying's score does.
		distance = 0;
	}

	public void onPrepareExit() { }
	public void onPlayEnter() { }
	public void onPlayExit() { }
	public void onCrashEnter() { }
	public void onCrashExit() { }
	public void onRecoverEnter() { }
	public void onRecoverExit() { }
	public void onOverEnter() { }
	public void onOverExit() { }
	public void onPauseEnter() { }
	public void onPauseExit() { }
	public void onUIEnter() { }
	public void onUIExit() { }
}
