using UnityEngine;

/// <summary>
/// The power-up items: amounts owned, and the ones in use with their timers.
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

	void Awake()
	{
		instance = this;
	}

	public void init() { }
	public void reset() { }
	public int getPropAmounts(Type type) { return 0; }
	public bool hasProp(Type type) { return getPropAmounts(type) > 0; }
	public void buyProp(Type type, int count) { }
	public bool useProp(Type type) { return false; }
	public bool isPropUsing(Type type) { return false; }
	public float remainTime(Type type) { return 0; }
	public float getDurationTime(Type type) { return 1; }
	public int[] getPropsInPack() { return new int[System.Enum.GetValues(typeof(Type)).Length]; }
}
