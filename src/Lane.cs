using UnityEngine;

/// <summary>
/// The road is 19.8 wide, edges at x = -9.9 and 9.9, split into X_Global.Instance.TrackNum equal
/// lanes; lane 0 is the left one.
/// </summary>
public class Lane
{
	public const float roadWidth = 19.8f;

	static float laneWidth
	{
		get { return roadWidth / X_Global.Instance.TrackNum; }
	}

	public static float convertToXpos(int lane)
	{
		return -roadWidth * 0.5f + (lane + 0.5f) * laneWidth;
	}

	public static int inLane(float x)
	{
		int lane = Mathf.FloorToInt((x + roadWidth * 0.5f) / laneWidth);
		return Mathf.Clamp(lane, 0, X_Global.Instance.TrackNum - 1);
	}

	public static bool isInLane(int lane, float x)
	{
		return inLane(x) == lane;
	}
}
