/*
 * Keeps a static, growable list of info panels that register themselves, and forwards text to the
 * printer panels in it, either to all of them or to those with a given name. Awake allocates the
 * list, so it must run before any panel registers.
 */
using UnityEngine;

public class BW_Info_Controler : MonoBehaviour 
{
	// Constant
	public const string INFO_CONTROLER_NAME = "BW_Info_Controler";
	private static int  INFOS_MAX_NUMBER = 16;
	
	// Temp
	static BW_Infomations[] infos;
	static int infosTail;
	

	void Awake()
	{
		infos = new BW_Infomations[INFOS_MAX_NUMBER];
		infosTail = 0;
		name = INFO_CONTROLER_NAME;
	}	
	
	// -----------
	//	 static
	// -----------
	public static void addListener(BW_Infomations newInfo)
	{
		// When the list is full, the capacity doubles and the entries are copied over: the 17th
		// registration grows 16 slots to 32.
		if(infosTail >= INFOS_MAX_NUMBER)
		{
			INFOS_MAX_NUMBER *= 2;
			BW_Infomations[] temp = new BW_Infomations[INFOS_MAX_NUMBER];
			for(int i=0; i<infosTail; ++i)
			{
				temp[i] = infos[i];
			}
			infos = temp;
		}
		
		infos[infosTail++] = newInfo;
	}
	
	public static void display(string str)
	{
		for(int i=0; i<infosTail; ++i)
		{
			if(infos[i].infoType == BW_INFO_TYPE.BW_INFO_PRINTER)
			{
				BW_Info_Printer info = (BW_Info_Printer) infos[i];
				info.display(str);
			}
		}
	}
	
	public static void display(string name, string str)
	{
		for(int i=0; i<infosTail; ++i)
		{
			// Every printer with a matching name receives the text, so panels that share a name
			// all get it.
			if(infos[i].infoType == BW_INFO_TYPE.BW_INFO_PRINTER && 
			   infos[i].infoName == name)
			{
				BW_Info_Printer info = (BW_Info_Printer) infos[i];
				info.display(str);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
