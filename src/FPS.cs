using System;
using UnityEngine;

/// <summary>
/// Shows the average frame rate over each updateInterval on the attached GUIText. The text turns
/// red below 20, yellow below 30 and green otherwise.
/// </summary>
public class FPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	void Start()
	{
		if (GetComponent<GUIText>() == null) {
			Debug.Log ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		timeleft -= MySmoothDeltaTime.deltaTime;
		// Multiplying by timeScale means paused frames (timeScale 0) add nothing. At deltaTime
		// 0.02 and timeScale 1 this adds 50.
		accum += Time.timeScale / MySmoothDeltaTime.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// frames is at least 1 here because it is incremented every Update.
			float fps = accum/frames;
			string format = System.String.Format(fps + "  FPS");
			GetComponent<GUIText>().text = format;

			if(fps < 20)
			{
				GetComponent<GUIText>().material.color = Color.red;
			}
			else if(fps < 30)
			{
				GetComponent<GUIText>().material.color = Color.yellow;
			}
			else
			{
				GetComponent<GUIText>().material.color = Color.green;
			}

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
