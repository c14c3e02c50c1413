using System;

public class X_Global
{
	private static X_Global instance;

	public static X_Global Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new X_Global();
			}
			return instance;
		}
	}

	// AiController.checkCanAcross and selectToForceSlow know lanes 0, 1 and 2.
	public int TrackNum = 3;
	// Added to the AI birth line and to the tunnel's clearing distance.
	public float ExtraDistance = 0f;

	/// <summary>Now, in minutes of the day.</summary>
	public static float GetCurrentTime()
	{
		DateTime now = DateTime.Now;
		return now.Hour * 60 + now.Minute;
	}

	/// <summary>Minutes of the day as "hh:mm".</summary>
	public static string TimeTranslate(float minutes)
	{
		int total = (int)minutes;
		return (total / 60 % 24).ToString("00") + ":" + (total % 60).ToString("00");
	}
}
