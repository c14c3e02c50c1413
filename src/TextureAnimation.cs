/*
 * Scrolls this renderer's main texture each frame by offsetSpeed_X and offsetSpeed_Y units per
 * second, and pulls each offset back by one once it passes 1.
 */
using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
    public float offsetSpeed_X;
    public float offsetSpeed_Y;

    private void Update()
    {
        float offsetY = GetComponent<Renderer>().material.mainTextureOffset.y;
        float offsetX = GetComponent<Renderer>().material.mainTextureOffset.x;

        offsetY = offsetY + Time.deltaTime * offsetSpeed_Y;
        offsetX = offsetX + Time.deltaTime * offsetSpeed_X;

        if (offsetY > 1)
        {
            offsetY = offsetY - 1;
        }

        if (offsetX > 1)
        {
            offsetX = offsetX - 1;
        }

        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
}
