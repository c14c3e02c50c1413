/// <summary>
/// The game's events: forwards them to StatisticsSystem and lets AchievementsSystem check what each
/// can complete.
/// </summary>
public class EventManager
{
	// GameController.play and the tutorial's end both send onGameStart for one run, so a run is
	// counted at its first frame of play after it.
	static bool isNewGame;

	public static void onGameStart()
	{
		isNewGame = true;
		AchievementsSystem.runScore = 0;
	}

	public static void onGameOver()
	{
		AchievementsSystem.checkAchievements();
	}

	// Gold was saved: the gold achievements.
	public static void onSaveGoldUpdate()
	{
		AchievementsSystem.checkAchievements();
	}

	public static void onScoreUpdate(float score)
	{
		AchievementsSystem.runScore = score;
		AchievementsSystem.checkAchievements();
	}

	public static void onDistanceUpdate(float deltaDistance)
	{
		StatisticsSystem.onDistanceUpdate(deltaDistance);
		AchievementsSystem.checkAchievements();
	}

	public static void onPlayTimeUpdate(float deltaTime)
	{
		if (isNewGame)
		{
			isNewGame = false;
			GameData.gamesPlayed++;
		}
		StatisticsSystem.onPlayTimeUpdate(deltaTime);
		AchievementsSystem.checkAchievements();
	}

	public static void onExitTunnel()
	{
		GameData.tunnelsPassed++;
		AchievementsSystem.checkAchievements();
	}
}
