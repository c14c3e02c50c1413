using UnityEngine;

/// <summary>
/// All saved data, kept in PlayerPrefs. init loads it (a first start gets the defaults); every save
/// writes it at once.
/// </summary>
public class GameData
{
	public const int scoreCount = 10;
	public const int carCount = 7;

	public static int goldAmounts;
	public static int[] scores = new int[scoreCount];
	public static int[] carsScore = new int[scoreCount];
	public static bool[] carLocks = new bool[carCount];
	public static bool[] achivements = new bool[System.Enum.GetValues(typeof(ACHIVMENT_TYPE)).Length];
	public static float[] statistics = new float[System.Enum.GetValues(typeof(STATISTICS_TYPE)).Length];
	public static int[] ownedItems = new int[System.Enum.GetValues(typeof(GameProp.Type)).Length];
	// Counted for the achievements, saved with the statistics.
	public static int tunnelsPassed;
	public static int gamesPlayed;
	public static int selectedCar;
	public static bool isMusicing = true;
	public static bool isSounding = true;
	public static bool isRightHand = true;
	public static bool isFirstStartGame = true;
	public static bool isFirstShowFog = true;
	public static int CameraMode;

	public static void init()
	{
		goldAmounts = PlayerPrefs.GetInt("gold", 0);
		for (int i = 0; i < scoreCount; i++)
		{
			scores[i] = PlayerPrefs.GetInt("score" + i, 0);
			carsScore[i] = PlayerPrefs.GetInt("carScore" + i, 0);
		}
		// Car 0 is free; the others are locked until bought.
		for (int i = 0; i < carCount; i++)
		{
			carLocks[i] = PlayerPrefs.GetInt("carLock" + i, i == 0 ? 0 : 1) == 1;
		}
		for (int i = 0; i < achivements.Length; i++)
		{
			achivements[i] = PlayerPrefs.GetInt("achivement" + i, 0) == 1;
		}
		for (int i = 0; i < statistics.Length; i++)
		{
			statistics[i] = PlayerPrefs.GetFloat("statistics" + i, 0);
		}
		for (int i = 0; i < ownedItems.Length; i++)
		{
			ownedItems[i] = PlayerPrefs.GetInt("item" + i, 0);
		}
		tunnelsPassed = PlayerPrefs.GetInt("tunnelsPassed", 0);
		gamesPlayed = PlayerPrefs.GetInt("gamesPlayed", 0);
		selectedCar = PlayerPrefs.GetInt("selectedCar", 0);
		isMusicing = PlayerPrefs.GetInt("music", 1) == 1;
		isSounding = PlayerPrefs.GetInt("sound", 1) == 1;
		isRightHand = PlayerPrefs.GetInt("rightHand", 1) == 1;
		isFirstStartGame = PlayerPrefs.GetInt("firstStart", 1) == 1;
		isFirstShowFog = PlayerPrefs.GetInt("firstFog", 1) == 1;
		CameraMode = PlayerPrefs.GetInt("cameraMode", 0);
	}

	public static void saveGoldAmounts(int amount)
	{
		goldAmounts = amount;
		PlayerPrefs.SetInt("gold", goldAmounts);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Keeps the ten best, highest first, each with the car it was driven with. A score no better
	/// than the tenth (or 0) stays out; among equal scores the older one stays first.
	/// </summary>
	public static void insertScore(int score)
	{
		for (int i = 0; i < scoreCount; i++)
		{
			if (score > scores[i])
			{
				System.Array.Copy(scores, i, scores, i + 1, scoreCount - 1 - i);
				System.Array.Copy(carsScore, i, carsScore, i + 1, scoreCount - 1 - i);
				scores[i] = score;
				carsScore[i] = selectedCar;
				break;
			}
		}
		saveScores();
	}

	/// <summary>
	/// The run's entry (oldScore with the selected car; the last of equal ones, as it was inserted
	/// after them) gives way to newScore.
	/// </summary>
	public static void replaceScore(int newScore, int oldScore)
	{
		for (int i = scoreCount - 1; i >= 0; i--)
		{
			if (scores[i] == oldScore && carsScore[i] == selectedCar)
			{
				System.Array.Copy(scores, i + 1, scores, i, scoreCount - 1 - i);
				System.Array.Copy(carsScore, i + 1, carsScore, i, scoreCount - 1 - i);
				scores[scoreCount - 1] = 0;
				carsScore[scoreCount - 1] = 0;
				break;
			}
		}
		insertScore(newScore);
	}

	public static int getTopScore()
	{
		return scores[0];
	}

	static void saveScores()
	{
		for (int i = 0; i < scoreCount; i++)
		{
			PlayerPrefs.SetInt("score" + i, scores[i]);
			PlayerPrefs.SetInt("carScore" + i, carsScore[i]);
		}
		PlayerPrefs.Save();
	}

	public static void saveStatistics()
	{
		for (int i = 0; i < statistics.Length; i++)
		{
			PlayerPrefs.SetFloat("statistics" + i, statistics[i]);
		}
		PlayerPrefs.SetInt("tunnelsPassed", tunnelsPassed);
		PlayerPrefs.SetInt("gamesPlayed", gamesPlayed);
		PlayerPrefs.Save();
	}

	public static void saveAchivements()
	{
		for (int i = 0; i < achivements.Length; i++)
		{
			PlayerPrefs.SetInt("achivement" + i, achivements[i] ? 1 : 0);
		}
		PlayerPrefs.Save();
	}

	/// <summary>The amounts owned by GameProp.Type, as GameProp.getPropsInPack gives them.</summary>
	public static void saveOwnedItems(int[] items)
	{
		for (int i = 0; i < ownedItems.Length; i++)
		{
			ownedItems[i] = items[i];
			PlayerPrefs.SetInt("item" + i, ownedItems[i]);
		}
		PlayerPrefs.Save();
	}

	public static void setFirstInGameToFalse()
	{
		isFirstStartGame = false;
		PlayerPrefs.SetInt("firstStart", 0);
		PlayerPrefs.Save();
	}

	public static void setFirsShowFogToFalse()
	{
		isFirstShowFog = false;
		PlayerPrefs.SetInt("firstFog", 0);
		PlayerPrefs.Save();
	}

	public static void saveCameramode(int mode)
	{
		CameraMode = mode;
		PlayerPrefs.SetInt("cameraMode", CameraMode);
		PlayerPrefs.Save();
	}

	public static void saveCarLocks()
	{
		for (int i = 0; i < carCount; i++)
		{
			PlayerPrefs.SetInt("carLock" + i, carLocks[i] ? 1 : 0);
		}
		PlayerPrefs.Save();
	}

	public static void saveSelectedCar(int car)
	{
		selectedCar = car;
		PlayerPrefs.SetInt("selectedCar", selectedCar);
		PlayerPrefs.Save();
	}

	public static void saveSettings()
	{
		PlayerPrefs.SetInt("music", isMusicing ? 1 : 0);
		PlayerPrefs.SetInt("sound", isSounding ? 1 : 0);
		PlayerPrefs.SetInt("rightHand", isRightHand ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>What a run changes: gold, scores, statistics and achievements.</summary>
	public static void saveData()
	{
		saveGoldAmounts(goldAmounts);
		saveScores();
		saveStatistics();
		saveAchivements();
	}

	public static void saveAllData()
	{
		saveData();
		saveOwnedItems(ownedItems);
		saveCarLocks();
		saveSelectedCar(selectedCar);
		saveSettings();
		saveCameramode(CameraMode);
		PlayerPrefs.SetInt("firstStart", isFirstStartGame ? 1 : 0);
		PlayerPrefs.SetInt("firstFog", isFirstShowFog ? 1 : 0);
		PlayerPrefs.Save();
	}
}
