using UnityEngine;

/// <summary>
/// The fire under Blow: cycles its textures on its renderer, one a frame.
/// </summary>
public class CarFire : MonoBehaviour
{
	public int textureIndex;
	public Texture[] textures = new Texture[0];

	void Update()
	{
		textureIndex = (textureIndex + 1) % textures.Length;
		GetComponent<Renderer>().material.mainTexture = textures[textureIndex];
	}
}
