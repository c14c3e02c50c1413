using UnityEngine;

public class MathUtil
{
	/// <summary>True with probability p.</summary>
	public static bool isProbabilityTrue(float p)
	{
		return Random.value < p;
	}
}
