/*
 * Runs a text panel that keeps the latest lines in a fixed ring buffer and writes them, oldest
 * first and under the panel's name, into its GUIText. head is the oldest stored line and tail is
 * the next slot to write; display drops the oldest line when the buffer fills. Its three IMGUI
 * buttons pause, clear or hide the panel.
 */
using UnityEngine;

public class BW_Info_Printer : BW_Infomations
{
	// Constant 
	public int INFO_COUNT = 16;
	
	private int head;
	private int tail;
	private string[] infos;
	
	
	
	protected override void addListener( )
	{ 	BW_Info_Controler.addListener(this);  }
	
	public void clear()
	{
		// Only resets the indices; the old strings stay in the array until they are overwritten.
		head = tail = 0;
	}

	public void display(string str)
	{
		infos[tail++] = str;
		
		// fit tail loop round
		if(tail >= INFO_COUNT)
		{
			tail = 0;
		}
		
		// One slot always stays empty so that head == tail can mean empty. With INFO_COUNT 16, the
		// 16th line wraps tail to 0, which equals head, so head moves to 1 and 15 lines remain.
		if(tail == head) // if covered, update head
		{
			++head;
			// fit head loop round
			head = head < INFO_COUNT ?  head: 0;
		}
	
		// While the panel is paused, lines are still stored and appear at the next show.
		if(!isPaused)
		{
			show();
		}
	}
	
	public override void hide( )
	{
		isHided = !isHided;
		GetComponent<GUIText>().enabled = !isHided;
	}
	
	protected override void init( )
	{
		infoType 		= BW_INFO_TYPE.BW_INFO_PRINTER;
	
		infoName		= name;
		GetComponent<GUIText>().text 	= infoName;
	
		infos = new string[INFO_COUNT];
	}
	
	public bool isEmpty()
	{
		return head == tail;
	}
	
	public bool isFull()
	{
		return (tail + 1) % INFO_COUNT == head;
	}
	
	public void OnGUI( )
	{
		if(GUI.Button(new Rect(screenPosition.x, screenPosition.y - BW_INFO_COMMON_BUTTON_HEIGHT, BW_INFO_COMMON_BUTTON_WIDTH, BW_INFO_COMMON_BUTTON_HEIGHT), "P"))
		{
			pause();
		}
		
		if(GUI.Button(new Rect(screenPosition.x + BW_INFO_COMMON_BUTTON_WIDTH, screenPosition.y - BW_INFO_COMMON_BUTTON_HEIGHT, BW_INFO_COMMON_BUTTON_WIDTH, BW_INFO_COMMON_BUTTON_HEIGHT), "C"))
		{
			clear();
			show();
		}
		
		if(GUI.Button(new Rect(screenPosition.x + 2 * BW_INFO_COMMON_BUTTON_WIDTH, screenPosition.y - BW_INFO_COMMON_BUTTON_HEIGHT, BW_INFO_COMMON_BUTTON_WIDTH, BW_INFO_COMMON_BUTTON_HEIGHT), "H"))
		{
			hide();
		}
	}
	
	public override void show( )
	{
		string content = infoName + "\n";
		
		for(int i=head; i != tail; i = (i+1) % INFO_COUNT)
		{
			content  += infos[i] + "\n";
		}
		
		GetComponent<GUIText>().text = content;
	}
}
