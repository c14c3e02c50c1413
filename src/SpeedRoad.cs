using UnityEngine;

/// <summary>
/// A speed strip in one lane, RoadEx_Type Accelerate or Decelerate. It moves with the road like
/// RoadBlock and tells its carCtrl when the car drives onto it and off it.
/// </summary>
public class SpeedRoad : RoadEx
{
	private bool isCarOn = false;

	public override bool show(Vector3 startPos)
	{
		if(!base.show(startPos))
		{
			return false;
		}

		laneType = Random.Range(0, X_Global.Instance.TrackNum);
		transform.position = new Vector3(Lane.convertToXpos(laneType), 0, startPos.z + 0.5f * length);
		return true;
	}

	public override bool hide()
	{
		if(!base.hide())
		{
			return false;
		}

		setCarOn(false);
		return true;
	}

	private void setCarOn(bool isOn)
	{
		if(isOn == isCarOn)
		{
			return;
		}

		isCarOn = isOn;
		if(roadex_Type == RoadEx_Type.Accelerate)
		{
			if(isOn)
			{
				carCtrl.onAccelerateRoadEnter();
			}
			else
			{
				carCtrl.onAccelerateRoadExit();
			}
		}
		else
		{
			if(isOn)
			{
				carCtrl.onDecelerateRoadEnter();
			}
			else
			{
				carCtrl.onDecelerateRoadExit();
			}
		}
	}

	void Update()
	{
		if(GameState.state != GameState.State.UI)
		{
			if(!GameController.isUseFixedUpdate && GameState.state != GameState.State.Pause)
			{
				transform.position += new Vector3(0, 0, -CarController.carSpeed * MySmoothDeltaTime.deltaTime);
			}

			setCarOn(isCarIn());

			if(transform.position.z + 0.5f * length < -10f)
			{
				hide();
			}
		}
	}
}
