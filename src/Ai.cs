using UnityEngine;

/// <summary>
/// An AI car of the traffic.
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

	public void forceSlow() { hasForceSlow = true; }
	public void reset() { }
	public void destory() { }
	public void onRoadBlockEnter() { }
	public void onRoadBlockExit() { }
}
