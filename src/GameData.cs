using UnityEngine;

/// <summary>
/// All saved data, kept in PlayerPrefs.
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
	public static int selectedCar;
	public static bool isMusicing = true;
	public static bool isSounding = true;
	public static bool isRightHand = true;
	public static bool isFirstStartGame = true;
	public static bool isFirstShowFog = true;
	public static int CameraMode;

	public static void init() { }
	public static void saveGoldAmounts(int amount) { goldAmounts = amount; }
	public static void insertScore(int score) { }
	public static void replaceScore(int newScore, int oldScore) { }
	public static int getTopScore() { return scores[0]; }
	public static void saveStatistics() { }
	public static void saveOwnedItems(int[] items) { }
	public static void setFirstInGameToFalse() { isFirstStartGame = false; }
	public static void setFirsShowFogToFalse() { isFirstShowFog = false; }
	public static void saveCameramode(int mode) { CameraMode = mode; }
	public static void saveCarLocks() { }
	public static void saveSelectedCar(int car) { selectedCar = car; }
	public static void saveSettings() { }
	public static void saveData() { }
	public static void saveAllData() { }
}
