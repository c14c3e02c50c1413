using UnityEngine;

public class Needle : MonoBehaviour
{
	
	public GameObject  needle_speed;
	public GameObject  needle_rpm;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	float getAngle()
	{
		return -(UIPlaying.showSpeedf / 300 * 270);
	}
	
	float getRpmAngle()
	{
		return -(UIPlaying.showSpeedf / 300 * 180);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//speed
		needle_speed.transform.localEulerAngles = new Vector3(0,0,getAngle());
		
		//rpm
		needle_rpm.transform.localEulerAngles = new Vector3(0,0,getRpmAngle());
	}
}
