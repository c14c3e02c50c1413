using UnityEngine;

/// <summary>
/// The fire under Blow: cycles its textures on its renderer.
/// </summary>
public class CarFire : MonoBehaviour
{
	public int textureIndex;
	public Texture[] textures = new Texture[0];
}
