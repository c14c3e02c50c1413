using UnityEngine;

/// <summary>
/// Scene 2: the debug overlay, only in debug mode (GameController.isDebugMode).
/// </summary>
public partial class Scene2
{
	static void buildDebug(Transform root)
	{
		if (!GameController.isDebugMode)
		{
			return;
		}
	}
}
