/*
 * Draws a grid of row by col equally sized IMGUI buttons, each labelled with its index, and
 * reports which one was clicked; init must run first to set the position and cell size.
 */
using UnityEngine;

public class BW_Button_Box
{
	public static  int NULL_BUTTON_CLICK = -1;
	
	public Vector2 position;
	public int 	posX;
	public int 	poxY;
	
	public int 	width;
	private int 	singleWidth;
	public int 	height;
	private int 	singleHeight;
	
	public int 	col;
	public int 	row;
	
	public void init(int initPosX, int initPosY, int initWidth, int initHeight, int initCol, int initRow)
	{
		position.x  	= initPosX;
		position.y  	= initPosY;
		width 	= initWidth;
		height 	= initHeight;
		col 	= initCol;
		row 	= initRow;
		
		// Integer division: 100 pixels over 3 columns gives 33-pixel cells and leaves 1 pixel
		// unused. A col or row of zero throws.
		singleWidth = 	width  / col;
		singleHeight= 	height / row;
	}
	
	/// <summary>
	/// Returns the row-major index of the clicked button (with col 3, row 1 column 2 gives 5), or
	/// NULL_BUTTON_CLICK if none was clicked. GUI.Button is evaluated before enable, so the buttons
	/// are drawn even when disabled.
	/// </summary>
	public int OnGUI(bool enable)
	{
		for(int i=0; i<row; i++)
		{
			for(int j=0; j<col; j++)
			{
				int index = i * col + j;
				if(GUI.Button(new Rect(position.x + j * singleWidth,
				                       position.y + i * singleHeight,
				                       singleWidth, singleHeight), index.ToString( )) && enable)
				{
					return index;
				}
			}
		}
		
		return NULL_BUTTON_CLICK;
	}
}
