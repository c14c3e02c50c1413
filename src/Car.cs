using UnityEngine;

/// <summary>
/// The player's car: lives, speeds by level, the in-car camera. CarController drives it.
/// </summary>
public class Car : MonoBehaviour
{
	public const int maxBlood = 3;
	// Speeds rise by levelSpeedUp a level up to maxLevel (UIPlaying's speed table has 15 levels).
	public const int maxLevel = 15;
	// Each level of a bar over the first (UIStore.carsProperty) adds this share to what it rates.
	public const float propertyStep = 0.1f;

	/// <summary>The car's row in UIStore's tables.</summary>
	public int index;

	public int blood = maxBlood;
	public GameObject CameraCarIn;
	public float baseSpeed = 45f;
	public float topSpeed = 70f;
	public float minSpeed = 20f;
	public float levelSpeedUp = 3f;
	public float currentBaseSpeed = 45f;
	public float currentTopSpeed = 70f;
	public float CarBoxColliderWidth = 2f;
	public float CarBoxColliderLength = 4.5f;

	/// <summary>1 at level 1 of the bar, more a level: 0 speed, 1 acceleration, 2 handling.</summary>
	public float getProperty(int bar)
	{
		return 1f + (UIStore.carsProperty[index, bar] - 1) * propertyStep;
	}

	public float getBaseSpeed(int level)
	{
		return (baseSpeed + (Mathf.Min(level, maxLevel) - 1) * levelSpeedUp) * getProperty(0);
	}

	public float getTopSpeed(int level)
	{
		return (topSpeed + (Mathf.Min(level, maxLevel) - 1) * levelSpeedUp) * getProperty(0);
	}

	/// <summary>
	/// Save me revived the car: lives back, the wreck out, and it recovers into the run.
	/// </summary>
	public void rebirth()
	{
		blood = maxBlood;
		CarController.instance.blow.hide();
		CarController.instance.recover();
	}

	/// <summary>
	/// Back to the start of a run: lives, the middle of the road, the first level's speeds.
	/// </summary>
	public void resetState()
	{
		blood = maxBlood;
		transform.position = new Vector3(0, transform.position.y, 0);
		currentBaseSpeed = getBaseSpeed(1);
		currentTopSpeed = getTopSpeed(1);
	}
}
