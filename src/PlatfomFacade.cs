using UnityEngine;

/// <summary>
/// Notifications to the phone platform's ad and services layer, and the coin purchase. On Android
/// each calls the method of the same name on the activity; the platform answers through
/// PlatformListener.
/// </summary>
public class PlatfomFacade
{
	public static void InnerGameOver() { call("InnerGameOver"); }
	public static void InnerGamePause() { call("InnerGamePause"); }
	public static void InnerGameRestart() { call("InnerGameRestart"); }
	public static void InnerGame2MainMenu() { call("InnerGame2MainMenu"); }
	public static void OnBack2MainMenu() { call("OnBack2MainMenu"); }
	public static void OnAchievements(object[] parameters) { call("OnAchievements", parameters); }
	/// <summary>Asks the platform to sell a coin pack; PlatformListener.OnPayment reports it paid.</summary>
	public static void OnPurchase(string placement) { call("OnPurchase", placement); }

	static void call(string method, params object[] args)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (GameController.currentActivity == null)
			{
				GameController.jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				GameController.currentActivity = GameController.jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			GameController.currentActivity.Call(method, args);
		}
	}
}
