/*
 * Keeps a grid of 5 columns by 3 rows of spawn slots, where rows are lanes 0 to 2 and columns are
 * spread along z, and checks that chosen slots leave a way through. refreshMap fills the shared
 * static positions, and getRandomIndexs picks slots. isIndexsCanWork clears and marks per-instance
 * occupancy and rejects walls. getPosByIndex and isCanSteering then mark slots and move cars on
 * that occupancy. limitLane and isTwoLanes are static settings shared by all instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class AiMap
{
	public const int row = 3;
	public const int column = 5;
	
	private static Vector3[,] map = new Vector3[column, row];
	/// <summary>
	/// Occupied slots for the current layout; resetData and isIndexsCanWork clear it.
	/// </summary>
	private bool[,] mapFlag = new bool[column, row];
	private bool[] steeringFlag = new bool[column];
	public static bool isTwoLanes;
	public static int limitLane = -1;
	
	public Vector3 getPosByIndex(Pair index)
	{
		mapFlag[index.first, index.second] = true;
		return map[index.first, index.second];
	}
	
	/// <summary>
	/// count is both input and output: if every column is used up before count slots are picked, it
	/// is lowered to the number returned.
	/// </summary>
	public static Pair[] getRandomIndexs(ref int count)
	{
		Pair[] tmp = new Pair[count];
		List<Pair> cols = new List<Pair>();
		for (int i=0; i<column; i++)
		{
			// second == row marks a column that has no car yet.
			cols.Add(new Pair(i, row));
		}
//		col for column
		for (int i=0; i<count; i++)
		{
			if (cols.Count == 0)
			{
				count = i;
				break;
			}
			int index = Random.Range(0, cols.Count);
			Pair col = cols[index];
			tmp[i].first = col.first;
			if(col.second == row)
			{
				int rndInt = 0;
				if(limitLane == -1)
				{
					// The value 3 folds into 1, so the middle row comes up half the time and each
					// edge row a quarter of the time.
					rndInt = Random.Range(0, 4);
					if(rndInt == 3)
					{
						rndInt = 1;
					}
					tmp[i].second = rndInt;
					// A middle car closes the column, while an edge car leaves only the opposite
					// edge open, so a column holds at most two cars and never fills all three
					// lanes.
					switch (rndInt)
					{
					case 1:
						cols.Remove(col);
						break;
					case 0:
						Pair tmpPair0 = cols[index];
						cols[index] = new Pair(tmpPair0.first, row-1);
						break;
					case 2:
						Pair tmpPair2 = cols[index];
						cols[index] = new Pair(tmpPair2.first, 0);
						break;
					default:
						break;
					}
				}else
				{
					// Remaps both the blocked lane and 3, so for limitLane 0 to 2 the result is
					// never limitLane; e.g. limitLane 0 turns draws 0..3 into 1, 1, 2, 2.
					rndInt= Random.Range(0,4);	
					if(rndInt == limitLane)
					{
						rndInt = (limitLane + 1)%3;
					}else if (rndInt == 3)
					{
						rndInt = (limitLane + 2)%3;
					}
					tmp[i].second = rndInt;
					// One car per column, unless the middle lane is blocked, in which case the
					// opposite edge stays open.
					if (limitLane != 1)
					{
						cols.Remove(col);				
					}else{
						switch (rndInt)
						{
						case 0:
							Pair tmpPair0_2 = cols[index];
							cols[index] = new Pair(tmpPair0_2.first, row-1);
							break;
						case 2:
							Pair tmpPair2_2 = cols[index];
							cols[index] = new Pair(tmpPair2_2.first, 0);
							break;	
						default:
							break;
						}
					}
				}
			}
			else if(col.second == 0)
			{
				tmp[i].second = 0;
				cols.Remove(col);
			}
			else if(col.second == row-1)
			{
				tmp[i].second = row-1;
				cols.Remove(col);
			}
		}
		Pair[] ret = new Pair[count];
		for (int i=0; i<count; i++)
		{
			ret[i] = tmp[i];
		}
		return ret;
	}
	
	/// <summary>
	/// Returns false when steering would leave the grid, hit an occupied slot or enter the blocked
	/// lane; on success it moves the occupancy mark. Intelligence leaves the row unchanged, so it
	/// tests the car's own slot.
	/// </summary>
	public bool isCanSteering(Pair index, Ai.SteeringType steeringType)
	{
		if (index.second == 0 && steeringType == Ai.SteeringType.Left)
		{
			return false;
		}
		if (index.second == 2 && steeringType == Ai.SteeringType.Right)
		{
			return false;
		}
		int lastRow = index.second;
		if (steeringType == Ai.SteeringType.Left)
		{
			index.second--;
		}
		else if (steeringType == Ai.SteeringType.Right)
		{
			index.second++;
		}
		if (mapFlag[index.first, index.second])
		{
			return false;
		}
		if (index.second == limitLane) 
		{
			return false;
		}
		
		mapFlag[index.first, index.second] = true;
		mapFlag[index.first, lastRow] = false;    
		return true;
	}
	
	/// <summary>
	/// Rebuilds occupancy from indexs, then fails if any slot is in the blocked lane, if any column
	/// fills all three rows, or, with two lanes, if any column has two cars.
	/// </summary>
	public bool isIndexsCanWork(Pair[] indexs)
	{
		for (int i=0; i<column; i++)
		{
			for (int j=0; j<row; j++)
			{
				mapFlag[i, j] = false;
			}
		}
		for (int i=0; i<indexs.Length; i++)
		{
			mapFlag[indexs[i].first, indexs[i].second] = true;
		}
		for (int i=0; i<indexs.Length; i++)
		{
			if (indexs[i].second == limitLane)
			{
                Debug.Log("the lane is limited!");
				return false;
			}
		}
		if (isInRow(mapFlag, 3))
		{
            Debug.Log("can't work!");
            for (int i = 0; i < indexs.Length; i++)
            {
                Debug.Log("pair:(" + indexs[i].first + "," + indexs[i].second + ")");
            }
			return false;
		}
		if (isTwoLanes && isInRow(mapFlag, 2))
		{
			Debug.Log("can't work! there are two lanes!");
			return false;
		}
		
		Debug.Log("can work!");
		return true;
	}
	
	/// <summary>
	/// Counts marked rows in each column (the first dimension) and reports whether any column
	/// reaches amounts.
	/// </summary>
	private bool isInRow(bool[,] flag, int amounts)
	{
		int m = flag.GetLength(0);
		int n = flag.GetLength(1);
		Debug.Log("m:" + m + ", n:" + n);
		int count = 0;
		for (int i=0; i<m ;i++)
		{
			count = 0;
			for (int j=0; j<n; j++)
			{
				if (flag[i, j])
				{
					count++;
				}
			}
			if (count >= amounts)
			{
				return true;
			}
		}
		return false;
	}
	
	public static void refreshMap (float aiPartLength)
	{
		float lane0 = Lane.convertToXpos(0);
		float lane1 = Lane.convertToXpos(1);
		float lane2 = Lane.convertToXpos(2);
		for (int i=0; i<AiMap.column; i++)
		{
			float everyPart = aiPartLength/AiMap.column;
			// (column-1)/2 is the integer 2, which centres the columns on z 0; e.g. aiPartLength
			// 50 gives z 20, 10, 0, -10 and -20 for columns 0 to 4.
			float tmp = everyPart*((AiMap.column-1)/2-i);
			map[i, 0] = new Vector3(lane0, 0, tmp);
			map[i, 1] = new Vector3(lane1, 0, tmp);
			map[i, 2] = new Vector3(lane2, 0, tmp);
		}
	}
    /// <summary>
    /// Clears occupancy and turns steering back on for every column.
    /// </summary>
    public void resetData()
    {
        for (int i = 0; i < column; i++)
        {
            for (int j = 0; j < row; j++)
            {
                mapFlag[i, j] = false;
            }
        }
        for (int i = 0; i < column; i++)
        {
            steeringFlag[i] = true;
        }
    }
}
