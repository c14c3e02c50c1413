using UnityEngine;

/// <summary>
/// The player's car: lives, speeds by level, the in-car camera.
/// </summary>
public class Car : MonoBehaviour
{
	public int blood = 3;
	public GameObject CameraCarIn;
	public float currentBaseSpeed = 30f;
	public float currentTopSpeed = 50f;
	public float CarBoxColliderWidth = 2f;

	public void rebirth() { }
	public void resetState() { }
}
