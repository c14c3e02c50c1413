using UnityEngine;

/// <summary>
/// The power-up items: amounts owned, and the ones in use with their timers. Hide and Magnet last
/// a while; DriveFog and Life act at once.
/// </summary>
public class GameProp : MonoBehaviour
{
	public enum Type
	{
		DriveFog,
		Hide,
		Life,
		Magnet,
	}

	public static GameProp instance;

	// By Type: how long an item lasts once used (0: at once).
	float[] durationTimes = new float[] { 0, 10, 0, 10 };

	int[] amounts = new int[System.Enum.GetValues(typeof(Type)).Length];
	float[] remainTimes = new float[System.Enum.GetValues(typeof(Type)).Length];

	void Awake()
	{
		instance = this;
	}

	// Timers run on Time.deltaTime, so a pause freezes them.
	void Update()
	{
		for (int i = 0; i < remainTimes.Length; i++)
		{
			remainTimes[i] = Mathf.Max(0, remainTimes[i] - Time.deltaTime);
		}
	}

	public void init()
	{
		amounts = (int[])GameData.ownedItems.Clone();
		reset();
	}

	/// <summary>A new run: no item in use.</summary>
	public void reset()
	{
		for (int i = 0; i < remainTimes.Length; i++)
		{
			remainTimes[i] = 0;
		}
	}

	public int getPropAmounts(Type type)
	{
		return amounts[(int)type];
	}

	public bool hasProp(Type type)
	{
		return getPropAmounts(type) > 0;
	}

	public void buyProp(Type type, int count)
	{
		amounts[(int)type] += count;
		GameData.saveOwnedItems(getPropsInPack());
	}

	/// <summary>Spends one and starts it; false when none is owned.</summary>
	public bool useProp(Type type)
	{
		if (!hasProp(type))
		{
			return false;
		}
		amounts[(int)type]--;
		remainTimes[(int)type] = durationTimes[(int)type];
		switch (type)
		{
			case Type.DriveFog:
				AudioController.playSound(AudioName.UseDriveFog);
				break;
			case Type.Hide:
				AudioController.playSound(AudioName.UseHide);
				break;
			case Type.Magnet:
				AudioController.playSound(AudioName.GetMagnet);
				break;
		}
		StatisticsSystem.onUseItem(type);
		return true;
	}

	public bool isPropUsing(Type type)
	{
		return remainTimes[(int)type] > 0;
	}

	public float remainTime(Type type)
	{
		return remainTimes[(int)type];
	}

	public float getDurationTime(Type type)
	{
		return durationTimes[(int)type];
	}

	public int[] getPropsInPack()
	{
		return (int[])amounts.Clone();
	}
}
