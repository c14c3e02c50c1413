/*
 * Smoothly slides the camera sideways to follow the current car's x position, keeping its own
 * height and depth.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	
	public float speed = 0;
	
	private Vector3 targetpos = new Vector3();
	//target tranform;
	private Transform FollowTarget;
	
	public float Hight = 2.8f;
	public float distance = 3.3f;//z的差值

	private void Start()
	{
		FollowTarget = GameController.instance.carCtrl.currentCar.transform;
	}
	
	private void LateUpdate()
	{
		targetpos = new Vector3(FollowTarget.position.x,transform.position.y,transform.position.z);
		// With the default speed of 0, the camera stays put.
		transform.position = Vector3.Lerp(transform.position, targetpos, speed * Time.deltaTime);
	}
}
