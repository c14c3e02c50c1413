/*
 * Defines the achievement kinds and a table of their names, texts, bonuses and targets in the same
 * order, then measures each one from GameData. checkAchievements compares each unfinished one with
 * its target, saves the flag it sets and calls every registered method. getAchievementProgress
 * formats the same measure for display. The enum's order links the table, GameData.achivements and
 * the saved "achivement" keys by index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The position of each member indexes achievementsContents and GameData.achivements, so adding or
/// reordering one must keep both in step.
/// </summary>
public enum ACHIVMENT_TYPE
{
	Score_1000,
	Score_5000,
	Score_10000,
	Distance_10km,
	Distance_100km,
	PlayTime_1h,
	Tunnels_10,
	Gold_1000,
	SpendGold_1000,
	Items_10,
	Games_10,
}

/// <summary>
/// The achievements, one per ACHIVMENT_TYPE. EventManager has them checked on each event; one is
/// completed once its value (getValue) reaches its target.
/// </summary>
public class AchievementsSystem
{
	public class AchievementsContent
	{
		public string name;
		public string describe;
		public int bonus;
		public int target;

		public AchievementsContent(string name, string describe, int bonus, int target)
		{
			this.name = name;
			this.describe = describe;
			this.bonus = bonus;
			this.target = target;
		}
	}

	public delegate void ObtainAchievementMethod(ACHIVMENT_TYPE type);

	public static AchievementsContent[] achievementsContents = new AchievementsContent[]
	{
		new AchievementsContent("Beginner", "Score 1000 in a run", 100, 1000),
		new AchievementsContent("Racer", "Score 5000 in a run", 300, 5000),
		new AchievementsContent("Champion", "Score 10000 in a run", 500, 10000),
		new AchievementsContent("Road trip", "Drive 10 km (10000 m) in total", 200, 10000),
		new AchievementsContent("Long haul", "Drive 100 km (100000 m) in total", 500, 100000),
		new AchievementsContent("Marathon", "Drive for an hour (3600 s) in total", 300, 3600),
		new AchievementsContent("Mole", "Pass 10 tunnels", 200, 10),
		new AchievementsContent("Saver", "Save up 1000 coins", 200, 1000),
		new AchievementsContent("Big spender", "Spend 1000 coins", 200, 1000),
		new AchievementsContent("Magician", "Use 10 Hide or Magnet items", 200, 10),
		new AchievementsContent("Regular", "Play 10 runs", 200, 10),
	};

	// The score of the current run (EventManager.onScoreUpdate).
	public static float runScore;

	/// <summary>
	/// Called in the order they were registered; a method registered twice is called twice.
	/// </summary>
	private static List<ObtainAchievementMethod> obtainMethods = new List<ObtainAchievementMethod>();

	public static void registerObtainAchievementMethod(ObtainAchievementMethod method)
	{
		obtainMethods.Add(method);
	}

	public static void unRegisterAllObtainAchievementMethod()
	{
		obtainMethods.Clear();
	}

	static float getValue(ACHIVMENT_TYPE type)
	{
		switch (type)
		{
			case ACHIVMENT_TYPE.Score_1000:
			case ACHIVMENT_TYPE.Score_5000:
			case ACHIVMENT_TYPE.Score_10000:
				// All three score achievements share this value, the better of the current run and
				// the best saved score. A run at 5200 completes Score_1000 and Score_5000 in one
				// check.
				return Mathf.Max(runScore, GameData.getTopScore());
			case ACHIVMENT_TYPE.Distance_10km:
			case ACHIVMENT_TYPE.Distance_100km:
				return GameData.statistics[(int)STATISTICS_TYPE.Distance];
			case ACHIVMENT_TYPE.PlayTime_1h:
				return GameData.statistics[(int)STATISTICS_TYPE.PlayTime];
			case ACHIVMENT_TYPE.Tunnels_10:
				return GameData.tunnelsPassed;
			case ACHIVMENT_TYPE.Gold_1000:
				return GameData.goldAmounts;
			case ACHIVMENT_TYPE.SpendGold_1000:
				return GameData.statistics[(int)STATISTICS_TYPE.UseGold];
			case ACHIVMENT_TYPE.Items_10:
				// Hide and Magnet uses count together: 4 and 6 reach the target of 10.
				return GameData.statistics[(int)STATISTICS_TYPE.UseHideProp] + GameData.statistics[(int)STATISTICS_TYPE.UseMagnerProp];
			// Covers Games_10, and any member added later unless it gets its own case.
			default:
				return GameData.gamesPlayed;
		}
	}

	/// <summary>Completes each unfinished achievement whose target is reached: sets and saves its
	/// flag and tells the registered methods.</summary>
	public static void checkAchievements()
	{
		for (int i = 0; i < achievementsContents.Length; i++)
		{
			// A finished one is skipped, so each is reported once. The loop runs over the table,
			// whose order matches the enum.
			if (!GameData.achivements[i] && getValue((ACHIVMENT_TYPE)i) >= achievementsContents[i].target)
			{
				GameData.achivements[i] = true;
				// Saved at each completion, so every flag set so far is stored before the methods
				// run.
				GameData.saveAchivements();
				foreach (ObtainAchievementMethod method in obtainMethods)
				{
					method((ACHIVMENT_TYPE)i);
				}
			}
		}
	}

	/// <summary>" (value/target)", appended to an unfinished one's name.</summary>
	public static string getAchievementProgress(ACHIVMENT_TYPE type)
	{
		int target = achievementsContents[(int)type].target;
		// The value is capped at the target and truncated: 4321.7 m of 10000 gives "
		// (4321/10000)", and 12000 gives " (10000/10000)".
		return " (" + (int)Mathf.Min(getValue(type), target) + "/" + target + ")";
	}
}
