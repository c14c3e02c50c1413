using UnityEngine;

public class GlobalDefine
{
	// The size the screens' layout was made for.
	public const float designWidth = 800f;
	public const float designHeight = 480f;

	public static Vector2 screenScale = Vector2.one;

	public static void init()
	{
		screenScale = new Vector2(Screen.width / designWidth, Screen.height / designHeight);
	}
}
