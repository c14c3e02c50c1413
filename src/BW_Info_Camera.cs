/*
 * Runs a debug camera panel that keeps two views of its on-screen area in step. One is a viewport
 * rect (0 to 1, origin bottom-left) used by the Camera; the other is a pixel screenPosition
 * (origin top-left) used to place its IMGUI button. Setting either property recomputes the other,
 * and the rect is clamped so it stays inside the screen. init applies the Inspector rect,
 * background colour and title, and the H button turns the camera on and off.
 */
using UnityEngine;

public class BW_Info_Camera : BW_Infomations
{
	// Constant
	private const float TITLE_HEIGHT = 0.05f;
	
	// Property
	private Rect _cameraScreenRect;
	
	// Inspector
	public Rect CameraScreenRect;
	/// <summary>
	/// Size last given through cameraScreenRect. Moving the panel through screenPosition uses it to
	/// restore the full width and height once the panel no longer reaches the screen edge.
	/// </summary>
	private Vector2 screenOrgArea;
	
	public GUIText 	title;
 	public Color 	backgroundColor;
	

	// ------------------------------------------------
	//	intefaces
	// ------------------------------------------------
	protected override void init( )
	{
		infoType 			= BW_INFO_TYPE.BW_INFO_CAMERA;
		
		infoName			= name;
		cameraScreenRect	= CameraScreenRect;
		GetComponent<Camera>().rect			= cameraScreenRect;
		GetComponent<Camera>().ViewportToScreenPoint(new Vector3(cameraScreenRect.x, cameraScreenRect.y, 0) );
		GetComponent<Camera>().backgroundColor = backgroundColor;
		
		title.text 			= name;
		title.transform.rotation = Quaternion.identity;
		// Places the title, in viewport units, TITLE_HEIGHT above the rect's lower-left corner.
		title.transform.position = new Vector3(cameraScreenRect.x, 
												cameraScreenRect.y + TITLE_HEIGHT,
												1);
	}
	
	public void OnGUI( )
	{
		// The button sits at the rect's top-left in GUI coordinates. With an 800×600 screen and a
		// rect with y 0.5 and height 0.25, its top is (1 − 0.75) × 600 = 150 pixels down.
		if(GUI.Button(new Rect(screenPosition.x, (1- _cameraScreenRect.y - _cameraScreenRect.height ) * Screen.height , BW_INFO_COMMON_BUTTON_WIDTH, BW_INFO_COMMON_BUTTON_HEIGHT), "H"))
		{
			hide();
		}
	}
	
	protected override void addListener( )
	{ 	BW_Info_Controler.addListener(this);  }
	public override void show( )
	{
	}
	
	public override void hide( )
	{
		isHided = !isHided;
		GetComponent<Camera>().enabled = !isHided;
	}
	
	
	// ----------------------
	//		get 
	// ----------------------
	public override Vector2 screenPosition 
	{
		get {  return _screenPosition;  }
		// screenPosition marks the rect's lower-left corner in pixels from the top-left. On
		// 800×600, (200, 450) gives x 0.25 and y 0.25. Width returns to the original width unless
		// that would run past 1, in which case it becomes 1 − x.
		set 
		{ 
		  _screenPosition = value;
		  _cameraScreenRect.x = _screenPosition.x / Screen.width;
		  _cameraScreenRect.y = 1 - _screenPosition.y / Screen.height;
		  _cameraScreenRect.width = 1- _cameraScreenRect.x >= screenOrgArea.x ? screenOrgArea.x: 1- _cameraScreenRect.x;
		  _cameraScreenRect.height= 1- _cameraScreenRect.y >= screenOrgArea.y ? screenOrgArea.y: 1- _cameraScreenRect.y;
		}
	}
	public Rect cameraScreenRect
	{
		get {  return _cameraScreenRect;  }
		set 
		{
			  // clamp camear rect into screen
			  _cameraScreenRect = value;
			  // Clamps so that x + width stays within 1: x 0.8 with width 0.5 becomes width 0.2.
			  _cameraScreenRect.width = 1- _cameraScreenRect.x >= _cameraScreenRect.width ? _cameraScreenRect.width: 1- _cameraScreenRect.x;
			  _cameraScreenRect.height= 1- _cameraScreenRect.y >= _cameraScreenRect.height? _cameraScreenRect.height:1- _cameraScreenRect.y;
		
			  // assign to Inspector
			  CameraScreenRect = _cameraScreenRect;
			  
			  // set screen original area
			  screenOrgArea.x = value.width;
			  screenOrgArea.y = value.height;
			  
			  // update screenPosition
			  _screenPosition.x = _cameraScreenRect.x 	* Screen.width;
			  _screenPosition.y = (1- _cameraScreenRect.y) 	* Screen.height;
		}
	}
}
