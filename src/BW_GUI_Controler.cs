/*
 * Provides a debug overlay. A button at the bottom centre of the screen, labelled with the current
 * flag value, shows or hides sliders that edit Time.timeScale and the AiCreator minimum and
 * maximum create distances live.
 */
using UnityEngine;

public class BW_GUI_Controler : MonoBehaviour 
{
	/// <summary>
	/// Static, so every instance and scene shares one toggle; Start sets it back to false.
	/// </summary>
	static bool debugFlag;
	static BW_Slider SLD_BIG_AI_Speed;
	static BW_Slider SLD_CarSensitivityFactor;
	static BW_Slider SLD_FogP;
	static BW_Slider SLD_MaxCreateDistance;
	static BW_Slider SLD_MIDDLE_AI_Speed;
	static BW_Slider SLD_MinCreateDistance;
	static BW_Slider SLD_RoadExP;
	static BW_Slider SLD_SMALL_AI_Speed;
	static BW_Slider SLD_SteeringP;
	static BW_Slider SLD_Time_Scale;
	
	void Awake()
	{
		SLD_Time_Scale = new BW_Slider();
		SLD_Time_Scale.init(0, 700, BW_Slider.GUI_TYPE_HORIZONTAL, 300, 2, "Scale");
		
		SLD_MinCreateDistance = new BW_Slider();
		SLD_MinCreateDistance.init(0, 200, BW_Slider.GUI_TYPE_HORIZONTAL, 300, 500, "minS");
		
		SLD_MaxCreateDistance = new BW_Slider();
		SLD_MaxCreateDistance.init(0, 300, BW_Slider.GUI_TYPE_HORIZONTAL, 300, 1000, "maxS");
	}	
	
	void OnGUI()
	{
		// ----------
		// ACTION
		// ----------
		if(GUI.Button(new Rect(Screen.width / 2- 37, Screen.height - 50, 75, 50), debugFlag.ToString()))
			debugFlag = !debugFlag;
		
		// ----------
		// INFO
		// ----------
		if(debugFlag)
		{
			// Each slider's onGUI receives the current value and returns the possibly edited one,
			// which is written straight back to the game setting.
			Time.timeScale = SLD_Time_Scale.onGUI(Time.timeScale);
			AiCreator.minCreateDistance = SLD_MinCreateDistance.onGUI(AiCreator.minCreateDistance);
			AiCreator.maxCreateDistance = SLD_MaxCreateDistance.onGUI(AiCreator.maxCreateDistance);
		}
	}
	
	void Start() 
	{
		debugFlag = false;
	}
}
