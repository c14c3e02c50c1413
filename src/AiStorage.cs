/*
 * Pools inactive AI cars in six lists, one per style, and hands out the oldest stored car first.
 */
using UnityEngine;
using System.Collections.Generic;

public class AiStorage : MonoBehaviour {

	private const int AiStyleCount = 6;
	private List<Ai>[] ais = new List<Ai>[AiStyleCount];

	// Use this for initialization
	void Awake () {
		for (int i=0; i<AiStyleCount; i++)
		{
			ais[i] = new List<Ai>();
		}
	}
	
	/// <summary>
	/// Returns null for a style outside 0..5 or an empty list, so the caller instantiates a new car
	/// instead.
	/// </summary>
	public Ai getAi(int aiStyle)
	{
		if (aiStyle >= AiStyleCount || aiStyle < 0)
		{
			return null;
		}
		List<Ai> e = ais[aiStyle];
		if (e.Count == 0)
		{
			return null;
		}
		Ai ret = e[0];
		e.RemoveAt(0);
		return ret;
	}
	
	public void putBackAi(Ai ai)
	{
		if (ai != null)
		{
			ais[ai.aiStyle].Add(ai);
		}
	}
}
