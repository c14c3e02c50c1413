using UnityEngine;

/// <summary>
/// An AI car of the traffic. It drives at aiSpeed while the world moves at carSpeed, changes lanes
/// by its steering type as it nears the player, and goes back to the storage when it leaves the
/// road ahead or behind.
/// </summary>
public class Ai : MonoBehaviour
{
	public enum SteeringType
	{
		Null,
		Left,
		Right,
		Intelligence,
	}

	/// <summary>Indexes AiCreator.aiSpeeds.</summary>
	public enum AiType
	{
		Small,
		Middle,
		Big,
	}

	/// <summary>Holds the target lane while the car changes lanes.</summary>
	public class AiSteeringHelper
	{
		public int laneType;
	}

	private const float steerDistance = 30f;
	private const float steerSpeed = 5f;
	private const float behindLine = -20f;
	private const float forceSlowSpeed = 10f;

	public AiController aiCtrl;
	public int aiStyle;
	public int laneType;
	public float aiSpeed;
	public AiType type;
	public SteeringType steeringType;
	public AiSteeringHelper aiSteeringHelper;
	public bool hasForceSlow;
	public float aiLength = 4.5f;
	public float Carhight = 0f;

	private bool hasPassed;

	/// <summary>AiController breaks up three abreast by slowing one of them.</summary>
	public void forceSlow()
	{
		hasForceSlow = true;
		aiSpeed -= forceSlowSpeed;
	}

	/// <summary>A new car from AiCreator, which has set its lane, speed and steering type.</summary>
	public void reset()
	{
		hasPassed = false;
		hasForceSlow = false;
		aiSteeringHelper = null;
		gameObject.SetActive(true);
	}

	public void destory()
	{
		aiCtrl.aiStorage.putBackAi(this);
		aiCtrl.removeAi(this);
		transform.parent = aiCtrl.aiStorage.transform;
		gameObject.SetActive(false);
	}

	/// <summary>A car in the lane a road block closes, or heading for it, moves to the middle lane.</summary>
	public void onRoadBlockEnter()
	{
		int lane = aiSteeringHelper != null ? aiSteeringHelper.laneType : laneType;
		if (lane == AiCreator.limitLane)
		{
			steerTo(1);
		}
	}

	// The lane stays closed to steering through AiCreator.limitLane until the block is gone.
	public void onRoadBlockExit() { }

	private void steerTo(int lane)
	{
		if (lane >= 0 && lane < X_Global.Instance.TrackNum && lane != AiCreator.limitLane
			&& lane != (aiSteeringHelper != null ? aiSteeringHelper.laneType : laneType))
		{
			aiSteeringHelper = new AiSteeringHelper();
			aiSteeringHelper.laneType = lane;
		}
	}

	void Update()
	{
		if (GameState.state == GameState.State.UI || GameState.state == GameState.State.Pause)
		{
			return;
		}
		Vector3 pos = transform.position;
		float carZ = CarController.instance.currentCar.transform.position.z;
		pos.z += (aiSpeed - CarController.carSpeed) * MySmoothDeltaTime.deltaTime;

		if (steeringType != SteeringType.Null && aiSteeringHelper == null && pos.z - carZ < steerDistance && pos.z > carZ)
		{
			switch (steeringType)
			{
				case SteeringType.Left:
					steerTo(laneType - 1);
					break;
				case SteeringType.Right:
					steerTo(laneType + 1);
					break;
				default:
					steerTo(Lane.inLane(CarController.instance.currentCar.transform.position.x));
					break;
			}
			steeringType = SteeringType.Null;
		}
		if (aiSteeringHelper != null)
		{
			float x = Lane.convertToXpos(aiSteeringHelper.laneType);
			pos.x = Mathf.MoveTowards(pos.x, x, steerSpeed * Time.deltaTime);
			if (pos.x == x)
			{
				laneType = aiSteeringHelper.laneType;
				aiSteeringHelper = null;
			}
		}
		transform.position = pos;

		if (!hasPassed && GameState.state == GameState.State.Play && pos.z + 0.5f * aiLength < carZ)
		{
			hasPassed = true;
			aiCtrl.onPassCar(laneType);
			AudioController.playSound(AudioName.PassCar);
		}
		if (pos.z > AiCreator.deathLine + X_Global.Instance.ExtraDistance || pos.z < behindLine)
		{
			destory();
		}
	}
}
