using System.Collections.Generic;

public enum ACHIVMENT_TYPE
{
	Score_1000,
}

public class AchievementsSystem
{
	public class AchievementsContent
	{
		public string name;
		public string describe;
		public int bonus;

		public AchievementsContent(string name, string describe, int bonus)
		{
			this.name = name;
			this.describe = describe;
			this.bonus = bonus;
		}
	}

	public delegate void ObtainAchievementMethod(ACHIVMENT_TYPE type);

	public static AchievementsContent[] achievementsContents = new AchievementsContent[]
	{
		new AchievementsContent("Beginner", "Score 1000 in a run", 100),
	};

	private static List<ObtainAchievementMethod> obtainMethods = new List<ObtainAchievementMethod>();

	public static void registerObtainAchievementMethod(ObtainAchievementMethod method)
	{
		obtainMethods.Add(method);
	}

	public static void unRegisterAllObtainAchievementMethod()
	{
		obtainMethods.Clear();
	}

	public static string getAchievementProgress(ACHIVMENT_TYPE type)
	{
		return "";
	}
}
