using UnityEngine;

/// <summary>
/// Notifications to the phone platform's ad and services layer.
/// </summary>
public class PlatfomFacade
{
	public static void InnerGameOver() { }
	public static void InnerGamePause() { }
	public static void InnerGameRestart() { }
	public static void InnerGame2MainMenu() { }
	public static void OnBack2MainMenu() { }
	public static void OnAchievements(object[] parameters) { }
}
