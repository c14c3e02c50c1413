/*
 * Fades the attached GUITexture in and out as a timed overlay. While GameData.isFirstShowFog is
 * set, it also drives an instantiated hint object through its show, looping light and hide
 * animations. show() activates the object and starts the fade-in. Update then holds full alpha for
 * timeToLive seconds, calls hide(false), fades out and deactivates. fogState moves Showing,
 * Showed, Hiding, Hided, each move going through setState, which destroys the hint on reaching
 * Hided.
 */
using UnityEngine;

public class Fog : MonoBehaviour
{
	private const float appearTime = 2.0f;
	private const float hideTime = 2.0f;
	private const float maxAlpha = 128.0f;
	/// <summary>
	/// Alpha cap for the fade and the base of its rate: alpha changes by deltaTime * 0.5019608 / 2
	/// per frame, so a full fade from 0 to the cap or back takes about two seconds.
	/// </summary>
	private const float maxAlphaNormalize = 0.5019608f;

	private const int State_Hided = 3;
	private const int State_Hiding = 2;
	private const int State_Showed = 1;
	private const int State_Showing = 0;

	public GameObject driveFogHintTemplate;
	public GameObject driveFogHintTemplate_LeftHand;

	private GameObject driveFogHint = null;

	private int fogState = State_Hided;
	private float timeToLive = 15.0f;
	/// <summary>
	/// Seconds left at full alpha; show resets it to timeToLive, and it is counted down only in the
	/// Showed state.
	/// </summary>
	private float timeFlag = 0.0f;
	
	/// <summary>
	/// Returns true once the alpha would drop below zero, after clamping it to exactly 0; alphaUp
	/// mirrors this at maxAlphaNormalize. Update uses the true result to end the fade.
	/// </summary>
	private bool alphaDown()
	{
		float temp = GetComponent<GUITexture>().color.a - Time.deltaTime * maxAlphaNormalize / hideTime;

		if(temp < 0)
		{
			temp = 0;
			GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r,GetComponent<GUITexture>().color.g,GetComponent<GUITexture>().color.b,temp);
			return true;
		}
		else
		{
			GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r,GetComponent<GUITexture>().color.g,GetComponent<GUITexture>().color.b,temp);
			return false;
		}
	}

	private bool alphaUp()
	{
		float temp = GetComponent<GUITexture>().color.a + Time.deltaTime * maxAlphaNormalize / appearTime;
		
		if(temp > maxAlphaNormalize)
		{
			temp = maxAlphaNormalize;
			GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r,GetComponent<GUITexture>().color.g,GetComponent<GUITexture>().color.b,temp);
			return true;
		}
		else
		{
			GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r,GetComponent<GUITexture>().color.g,GetComponent<GUITexture>().color.b,temp);
			return false;
		}
	}

	public void forceHide()
	{
		gameObject.SetActive(false);
		GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r,GetComponent<GUITexture>().color.g,GetComponent<GUITexture>().color.b,0);
		setState(State_Hided);

		if(driveFogHint != null)
		{
			Destroy(driveFogHint);
		}
	}

	/// <summary>
	/// Only starts the fade-out; Update finishes it. Passing true clears the first-show flag, and
	/// only when a hint exists.
	/// </summary>
	public void hide(bool isUseItem)
	{
		setState(State_Hiding);
		if(GameData.isFirstShowFog)
		{
			if(driveFogHint != null)
   			{
    			driveFogHint.GetComponent<Animation>().Play("UseDriveFogHint_Hide");
				if(isUseItem)
					GameData.setFirsShowFogToFalse();
			}
		}
	}

	private void setState(int state)
   	{
    	fogState = state;

		if(driveFogHint != null)
		{
			if(state == State_Hided)
   			{
    			Destroy(driveFogHint);
			}
		}
    }

	public void show()
	{   
		gameObject.SetActive(true);
		timeFlag = timeToLive;

		setState(State_Showing);
		if(GameData.isFirstShowFog)
		{
			driveFogHint = Instantiate(GameData.isRightHand ? driveFogHintTemplate : driveFogHintTemplate_LeftHand);
			driveFogHint.transform.parent = GameController.instance.PageParent;
			driveFogHint.GetComponent<Animation>().Play("UseDriveFogHint_Show");
		}
	}

	public void showHint(bool show)
	{
		if(driveFogHint != null)
		{
			if(show)
			{
				driveFogHint.SetActive(true);
			}
			else
			{
				driveFogHint.SetActive(false);
			}
		}
	}

    void Start()
    {	
		GetComponent<GUITexture>().color = new Color(GetComponent<GUITexture>().color.r,GetComponent<GUITexture>().color.g,GetComponent<GUITexture>().color.b,0);
	}

    void Update()
    {	
		// Nothing advances while GameState is UI, so the fade and the timeout both pause there;
		// Time.deltaTime is scaled, so a zero timeScale stalls them too.
		if(GameState.state != GameState.State.UI)
		{
			if(fogState == State_Showing)
			{
				if(alphaUp())
				{
					setState(State_Showed);
				}
			}
			else if(fogState == State_Hiding)
			{
				if(alphaDown())
				{
					setState(State_Hided);
					gameObject.SetActive(false);
				}
			}
			else if(fogState == State_Showed)
	        {	
				if(driveFogHint)
            	{
                	// Restarts the light clip whenever neither the show nor the light clip is
                	// playing, so it loops once the show clip ends.
                	if(!driveFogHint.GetComponent<Animation>().IsPlaying("UseDriveFogHint_Show") && !driveFogHint.GetComponent<Animation>().IsPlaying("UseDriveFogHint_Light"))
                	{
                    	driveFogHint.GetComponent<Animation>().Play("UseDriveFogHint_Light");
                	}
            	}

                if(timeFlag < 0f)
                {
                    hide(false);
                }
                else
                {
                    timeFlag -= Time.deltaTime;
                }
            }
		}
	}
}
