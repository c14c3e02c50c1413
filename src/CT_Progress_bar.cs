/*
 * Reveals a texture as a progress bar by copying its pixels into a blank working texture shown by
 * the object's GUITexture. Progress is an integer from 0 to 128, so a pixel count is progress
 * times size shifted right 7 bits. The setters copy only the strip between the old and new
 * progress: from the source texture when growing, and transparent pixels when shrinking. TT_get
 * must be assigned before Awake, which reads its size.
 */
using UnityEngine;
public class CT_Progress_bar : MonoBehaviour {
	public const int FULL_PERCENT = 128;
	public const int FULL_PERCENT_BIT = 7;
	public int newPercent;
	int percent;
	Texture2D TT_draw;//默认设置 长X宽
	Color[] nullColors;
	public Texture2D TT_get;
	int tmpStepCount;
	int textureHeight,textureWidth;
	void Awake () {
		textureWidth = TT_get.width;
		textureHeight = TT_get.height;
		TT_draw = new Texture2D (textureWidth, textureHeight);
		// Default Color entries are all zero, so the working texture starts fully transparent.
		nullColors = new Color[textureWidth * textureHeight];
		TT_draw.SetPixels (nullColors);
		TT_draw.Apply ();
		this.GetComponent<GUITexture> ().texture = TT_draw;
	}
	public void changeTexture_X (Texture2D newTexuture) {
		int widthCount;
		// Copies the already-filled width from the new texture so the bar keeps its progress and
		// takes on the new look.
		widthCount = percent * textureWidth >> FULL_PERCENT_BIT;
		TT_draw.SetPixels (0, 0, widthCount, textureHeight, newTexuture.GetPixels (0, 0, widthCount , textureHeight));
		TT_draw.Apply ();
		TT_get = newTexuture;
	}
	public void changeTexture_Y (Texture2D newTexuture) {
		int heightCount;
		heightCount = percent * textureHeight >> FULL_PERCENT_BIT;
		TT_draw.SetPixels (0, 0, textureWidth, heightCount, newTexuture.GetPixels (0, 0, textureWidth, heightCount));
		TT_draw.Apply ();
		TT_get = newTexuture;
	}
	public void setPercent_X (int newValue) {
		// Only every sixth call is applied; values passed in the other five calls are dropped.
		tmpStepCount ++;
		if (tmpStepCount > 5) {
			tmpStepCount = 0;
			if (newValue > FULL_PERCENT) {
				newValue = FULL_PERCENT;
			} else if (newValue < 0) {
				newValue = 0;
			}
			int drawColumnStart, drawColumnCount;
			if (newValue > percent) {
				// With width 256, going from 32 to 64 starts at column 32*256>>7 = 64 and copies
				// 128-64 = 64 columns.
				drawColumnStart = (percent * textureWidth) >> FULL_PERCENT_BIT;
				drawColumnCount = (newValue * textureWidth >> FULL_PERCENT_BIT) - drawColumnStart;
				TT_draw.SetPixels (drawColumnStart, 0, drawColumnCount, textureHeight, TT_get.GetPixels (drawColumnStart, 0, drawColumnCount, textureHeight));
				TT_draw.Apply ();
			} else if (newValue < percent) {
				drawColumnStart = (newValue*textureWidth) >> FULL_PERCENT_BIT;
				drawColumnCount = (percent*textureWidth >> FULL_PERCENT_BIT) - drawColumnStart;
				// Shrinking clears the columns between the new and old edges with transparent
				// pixels.
				TT_draw.SetPixels (drawColumnStart, 0, drawColumnCount, textureHeight, nullColors);
				TT_draw.Apply ();
			}
			percent = newValue;
		}
	}
	/// <summary>
	/// Same as setPercent_X but fills rows from the bottom, and every call is applied.
	/// </summary>
	public void setPercent_Y (int newValue) {
		if (newValue > FULL_PERCENT) {
			newValue = FULL_PERCENT;
		} else if (newValue < 0) {
			newValue = 0;
		}
		int drawColumnStart, drawColumnCount;
		if (newValue > percent) {
			drawColumnStart = (percent * textureHeight) >> FULL_PERCENT_BIT;
			drawColumnCount = (newValue * textureHeight >> FULL_PERCENT_BIT) - drawColumnStart;
			TT_draw.SetPixels (0, drawColumnStart, textureWidth, drawColumnCount ,TT_get.GetPixels (0 , drawColumnStart, textureWidth, drawColumnCount));
			TT_draw.Apply ();
		} else if (newValue < percent) {
			drawColumnStart = (newValue*textureHeight) >> FULL_PERCENT_BIT;
			drawColumnCount = (percent*textureHeight >> FULL_PERCENT_BIT) - drawColumnStart;
			TT_draw.SetPixels (0, drawColumnStart, textureWidth, drawColumnCount , nullColors);
			TT_draw.Apply ();
		}
		percent = newValue;
	}
	void Start () {
	}

	void Update () {
	}
}
