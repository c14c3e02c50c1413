/*
 * While GameState is Play, shows the raw per-frame rate, colours it red, yellow or green, and
 * enables the Profiler on slow frames.
 */
using UnityEngine;

public class FpsTest : MonoBehaviour
{
	public int fps;
	public int minFps;
	public float runtimeMemery;

	void debutBreakDelay()
	{
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameState.state == GameState.State.Play)
		{
			// The rate is truncated: a 0.025 s frame gives 40, which is not below 40, so green.
			fps = (int)(1f / Time.deltaTime); 
			GetComponent<GUIText>().text = "frame:" + fps.ToString(); 
			if(fps < 20)
			{
				Invoke("debutBreakDelay", 0.1f);
				Profiler.enabled = true;
				GetComponent<GUIText>().material.color = Color.red;
			}
			else if(fps < 40)
			{
				GetComponent<GUIText>().material.color = Color.yellow;
				if(Time.time > 10)
				{
					if(!IsInvoking("debutBreakDelay"))
					{
						Invoke("debutBreakDelay", 0.1f);
					}
					Profiler.enabled = true;
				}
			}
			else
			{
				GetComponent<GUIText>().material.color = Color.green;
			}
			
			// minFps starts at its inspector value and ignores the first ten seconds of play time.
			if(fps < minFps && Time.time > 10)
			{
				minFps = fps;
			}
		}
	}
}
