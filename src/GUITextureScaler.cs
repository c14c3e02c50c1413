/*
 * On Awake, multiplies the GUITexture pixel inset and the GUIText pixel offset on this object by
 * GlobalDefine.screenScale, per axis.
 */
using UnityEngine;

public class GUITextureScaler : MonoBehaviour
{  
	void Awake()
	{
		// Each component is scaled only if present, and an object with both gets both. Example:
		// inset x 10 with screenScale.x 1.5 becomes 15, with width and height scaled the same way.
		if(GetComponent<GUITexture>() != null)
		{
			// Modify the pixel inset
			
			float pixelInsetX = GetComponent<GUITexture>().pixelInset.x * GlobalDefine.screenScale.x;
			float pixelInsetY = GetComponent<GUITexture>().pixelInset.y * GlobalDefine.screenScale.y;
			float pixelInsetWidth = GetComponent<GUITexture>().pixelInset.width * GlobalDefine.screenScale.x;
			float pixelInsetHeight = GetComponent<GUITexture>().pixelInset.height * GlobalDefine.screenScale.y;
			
			GetComponent<GUITexture>().pixelInset = new Rect(pixelInsetX, pixelInsetY, pixelInsetWidth, pixelInsetHeight);
		}

		if(GetComponent<GUIText>() != null)
		{
			float pixelOffsetX = GetComponent<GUIText>().pixelOffset.x * GlobalDefine.screenScale.x;
			float pixelOffsetY = GetComponent<GUIText>().pixelOffset.y * GlobalDefine.screenScale.y;
			
			GetComponent<GUIText>().pixelOffset = new Vector2(pixelOffsetX, pixelOffsetY);
		}		
	}
}
