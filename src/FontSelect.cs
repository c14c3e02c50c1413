/*
 * Picks one of four fonts for the attached GUIText by screen width on Awake, and optionally tints
 * it through a copied material.
 */
using UnityEngine;

public class FontSelect : MonoBehaviour {
	public const int FONT_MINI		= 0;
	public const int FONT_SMALL		= 1;
	public const int FONT_MIDDLE	= 2;
	public const int FONT_LARGE		= 3;
	public const int MAX_FONTS_COUNT= 4;


	//-------------------------------------------------------------
	public UnityEngine.Font[] fonts = new Font[MAX_FONTS_COUNT];
	private int textSize;
	public bool isSetColer = false;
	public Color fontColor = Color.white;
	//-------------------------------------------------------------
	// Use this for initialization
	public void Awake()
	{
		// Example: a width of 360 is not below 300 but is below 400, so FONT_SMALL (1); 500 or
		// more gives FONT_LARGE. fonts needs an entry at the chosen index.
		if (Screen.width<300){
			textSize = FONT_MINI;
		} else if (Screen.width<400){
			textSize = FONT_SMALL;
		}  else if (Screen.width<500){
			textSize = FONT_MIDDLE;
		} else {
			textSize = FONT_LARGE;
		}

		this.GetComponent<GUIText>().font = this.fonts[textSize];
		
		// Tints only when isSetColer is set and the colour is not white; the copy keeps the font's
		// own material unchanged.
		if (this.fontColor != Color.white && isSetColer){
			Material tempMat = new Material(this.GetComponent<GUIText>().font.material);
			tempMat.color = this.fontColor;
			this.GetComponent<GUIText>().material = tempMat;
		}
	}

	public void setActive(bool newActivity)
	{
		this.gameObject.active = newActivity;
	}

}
