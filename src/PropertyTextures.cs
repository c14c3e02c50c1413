/*
 * Shows a count as a row of sprites: the first count sprites get the on sprite and the rest get
 * the off sprite.
 */
using UnityEngine;

public class PropertyTextures : MonoBehaviour
{
    public UISprite[] guiTextures;
    public string textureOff = "02.game palying_Right_life2";
    public string textureOn = "02.game palying_Right_life";

    public bool setProperty(int count)
    {
        // Counts outside 0..Length are rejected and no sprite changes. With three sprites, 2 gives
        // on, on, off, while 4 returns false.
        if( count > guiTextures.Length || count < 0)
        {
            return false;
        }
        else
        {
            for( int index = 0 ; index < guiTextures.Length ; index++ )
            {
                if( index < count )
                {
                    guiTextures[index].spriteName = textureOn;
                }
                else
                {
                    guiTextures[index].spriteName = textureOff;
                }
            }
        }
        return true ;
    }
}
