using UnityEngine;

/// <summary>
/// The mean of the last few frames' deltas; Time.deltaTime while none are recorded.
/// </summary>
public class MySmoothDeltaTime
{
	private const int count = 5;
	private static float[] deltas = new float[count];
	private static int amount;
	private static int next;

	public static float deltaTime
	{
		get
		{
			if (amount == 0)
			{
				return Time.deltaTime;
			}
			float sum = 0;
			for (int i = 0; i < amount; i++)
			{
				sum += deltas[i];
			}
			return sum / amount;
		}
	}

	public static void clear()
	{
		amount = 0;
		next = 0;
	}

	public static void insertDeltaTime(float dt)
	{
		deltas[next] = dt;
		next = (next + 1) % count;
		if (amount < count)
		{
			amount++;
		}
	}
}
