/// <summary>
/// The game's events: forwards them to StatisticsSystem and lets AchievementsSystem check what each
/// can complete.
/// </summary>
public class EventManager
{
	public static void onGameStart() { }
	public static void onGameOver() { }
	public static void onSaveGoldUpdate() { }
	public static void onScoreUpdate(float score) { }
	public static void onDistanceUpdate(float deltaDistance) { }
	public static void onPlayTimeUpdate(float deltaTime) { }
	public static void onExitTunnel() { }
}
