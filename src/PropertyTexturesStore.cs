/*
 * Sets a fill bar to one third, two thirds or full for counts 1 to 3; any other count indexes
 * outside levels.
 */
using UnityEngine;

public class PropertyTexturesStore : MonoBehaviour
{
    public UISprite FG;
    private float[] levels = new float[3] { 0.333f, 0.666f, 1.0f };

    public bool setProperty(int count)
    {
        FG.fillAmount = levels[count - 1];
        return true;
    }
}
