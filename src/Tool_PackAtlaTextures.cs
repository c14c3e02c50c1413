/*
 * On start, packs the assigned textures into textureAtla with one pixel of padding and stores each
 * texture's UV rectangle. It then shows the atlas on this object's GUITexture and writes it as a
 * PNG under the data path.
 */
using UnityEngine;
using System.IO;

public class Tool_PackAtlaTextures : MonoBehaviour
{
    public Texture2D[] textures;
    public Texture2D textureAtla;
    public Rect[] UVRects;
    private byte[] bytes;

    private void Start()
    {
        UVRects = textureAtla.PackTextures(textures, 1);
        GetComponent<GUITexture>().texture = textureAtla;
        bytes = textureAtla.EncodeToPNG();
        File.WriteAllBytes(Application.dataPath + "/SavedScreen.png", bytes);
        print(Application.dataPath);
    }

    private void Update()
    {
    }
}
