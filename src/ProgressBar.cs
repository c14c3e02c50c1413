/*
 * Draws a texture as a bar cropped to fractions of its width and height, at a position and size
 * scaled by GlobalDefine.screenScale. The scaled values are cached in Start and recomputed by
 * setNewDrawPos. The setters clamp progress into 0..1.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	// Draw position of progress bar
    public Vector2 fixedDrawPos;
	public Vector2 drawPos = new Vector2(11,64);
	private Vector2 fixedTextureSize;
	
	// Load texture from Project View  	
	public Texture texture;
	
	// Rendered zero to one between 0 - 100% of the progress bar is shown
	public float xProgress = 1;
	public float yProgress = 1;
	
	void OnGUI()
	{
        // A bar at or below 1% in either direction is not drawn at all.
        if (yProgress > 0.01f && xProgress > 0.01f)
        {
            GUI.DrawTextureWithTexCoords(new Rect(
                                             fixedDrawPos.x,
                                             fixedDrawPos.y + (1 - yProgress) * fixedTextureSize.y,
                                             fixedTextureSize.x * xProgress,
                                             fixedTextureSize.y * yProgress
                                         ),
                                     texture, new Rect(0, 0, xProgress, yProgress));
        }
	}

    public void setNewDrawPos(Vector2 newPos)
    {
        drawPos = newPos;
        fixedDrawPos = new Vector2(drawPos.x * GlobalDefine.screenScale.x, drawPos.y * GlobalDefine.screenScale.y);
        fixedTextureSize = new Vector2(texture.width * GlobalDefine.screenScale.x, texture.height * GlobalDefine.screenScale.y);
    }

    public void setXProgress(float newValue)
    {
        // Clamps into 0..1: 1.4 becomes 1 and -0.2 becomes 0. Writing xProgress directly skips
        // this clamp.
        xProgress = newValue < 1 ? newValue : 1;
        xProgress = xProgress > 0 ? xProgress : 0;
    }

    public void setYProgress(float newValue)
    {
        yProgress = newValue < 1 ? newValue : 1;
        yProgress = yProgress > 0 ? yProgress : 0;
    }

    void Start()
    {
        fixedDrawPos = new Vector2(drawPos.x * GlobalDefine.screenScale.x, drawPos.y * GlobalDefine.screenScale.y);
        fixedTextureSize = new Vector2(texture.width * GlobalDefine.screenScale.x, texture.height * GlobalDefine.screenScale.y);
    }

    void Update()
    {

    }
}
