/*
 * Spawns waves of AI traffic cars ahead of the player and sets how often and how densely they
 * appear through a difficulty index from 0 to 6. init must run first to set the templates, the
 * controller and the per-difficulty distance ranges. Each frame, updateCreateAis counts down a gap
 * distance and a time limit. The gap is measured against the fastest car of the last wave. When
 * either runs out, it picks a wave size and calls one of the create methods. These take pooled
 * cars from the controller's storage or instantiate templates, place them at birthLine along z,
 * and set lane, speed and steering.
 */
using UnityEngine;

public class AiCreator
{
	private const int diffcultyCount = 7;	
	private const float maxTimeToCreate = 7;
	public const float birthLine = 50f;
	public const float deathLine = 80;
	
	private const int type_Null = 0;
	private const int type_Create_One = 1;
	private const int type_Create_Two = 2;
	private const int type_Create_Three = 3;
	
	//make the speed of tracker
	public static float[] aiSpeeds = new float[]{35f, 38f, 32f};
	
	//------debug params-----------
	public static int limitLane = -1;
	public static float minCreateDistance = 30f;
	public static float maxCreateDistance = 80f;
	public static float debugSteeringP = 0.2f;
	public static float startLength = 100f;
	
	public static float startPosition = 15f;
	//-----------------------------
	
	private AiController aiCtrl;
	/// <summary>
	/// Cumulative thresholds out of 100 that updateCreateAis tests in order, one entry per
	/// difficulty; a roll below the One value makes a single car.
	/// </summary>
	private int[] createAmountsFlag_One = new int[]{90,75,60,60,50,50,50};
	private int[] createAmountsFlag_Two = new int[]{90,80,70,60,55,50,45};
	private int[] createAmountsFlag_Three = new int[]{90,80,70,60,55,50,45};
	/// <summary>
	/// Chance per difficulty that a spawned car steers at all, read by getSteeringType.
	/// </summary>
	private float[] steeringProbability = new float[]{0.01f,0.05f,0.15f,0.3f,0.45f,0.6f,0.6f};
	private Pair[] createDistanceRanges;
	private GameObject[] templateAis;
	private int diffcultyIndex;
	private float lastAiSpeed;
	/// <summary>
	/// Remaining relative distance before the next wave; it shrinks while the player outruns
	/// lastAiSpeed.
	/// </summary>
	private float aiRunFlag;
	private float timeFlag;//用来控制，当有限制的时候，AI的创建速度
	
	public static bool isTwoLanes;
	/// <summary>
	/// Kind of the previous wave (1, 2, 3, or the car count for larger waves), used to stop the
	/// same multi-car wave repeating back to back.
	/// </summary>
	private int createType;
	/// <summary>
	/// Fastest car of the latest wave, whose speed is kept in lastAiSpeed.
	/// </summary>
	private Ai tmpCar;

	/// <summary>
	/// Takes a pooled car of this style if storage has one, otherwise instantiates the template;
	/// either way the caller then sets style, parent and position.
	/// </summary>
	private Ai createAiObject(int aiStyle)
	{
		Ai ai = aiCtrl.aiStorage.getAi(aiStyle);
		
		if(ai == null)
		{
			GameObject go = GameObject.Instantiate(templateAis[aiStyle]);
			return go.GetComponent<Ai>();
		}
		else
			return ai;
	}
	
	private Ai[] createOne()
	{
		createType = type_Create_One;
		int count = 1;
		Ai[] ret = new Ai[count];
		int aiStyle = UnityEngine.Random.Range(0, templateAis.Length);
		Ai ai = createAiObject(aiStyle);
		ai.aiStyle = aiStyle;
		ai.transform.parent = aiCtrl.transform;
		int lane = Random.Range(0, X_Global.Instance.TrackNum);
		// A lane that hits the blocked one is shifted by 1 to TrackNum-1 lanes with wraparound, so
		// it always lands elsewhere; e.g. with 3 lanes and limitLane 1, lane 1 becomes 2 or 0.
		if (limitLane == lane)
		{
			lane = (lane + Random.Range(1, X_Global.Instance.TrackNum)) % X_Global.Instance.TrackNum;
		}
		ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + X_Global.Instance.ExtraDistance);
		ai.laneType = lane;
		ai.aiSpeed = getSpeed((int)ai.type);
		// With two lanes a single car never changes lane.
		if (isTwoLanes)
		{
			ai.steeringType = Ai.SteeringType.Null;
		}
		else
		{
			ai.steeringType = getSteeringType();
		}

		
		// A single car sets the reference speed for the next gap countdown.
		lastAiSpeed = ai.aiSpeed;
		tmpCar = ai;
		ret[0] = ai;
		return ret;
	}
	
	private Ai[] createThree()
	{
		createType = type_Create_Three;
		int count = 3;
		Ai[] ret = new Ai[count];
		int lastLane = -1;
		int lastAiStyle = -1;
		for (int i=0; i<count; i++)
		{
			int lane;
			int aiStyle = 0;
			if (lastAiStyle == -1)
			{
				aiStyle = Random.Range(0, templateAis.Length);
			}
			else
			{
				// An offset of 1 to Length-1 with wraparound always gives a style different from
				// the previous car; e.g. with 4 templates and last style 2, the range 3..5 gives
				// 3, 0 or 1.
				aiStyle = (Random.Range(lastAiStyle+1, lastAiStyle+templateAis.Length)) % templateAis.Length;
			}
			lastAiStyle = aiStyle;
			Ai ai = createAiObject(aiStyle);
			ai.aiStyle = aiStyle;
			ai.transform.parent = aiCtrl.transform;
			// Car 0 takes a random lane, car 1 shares it, and later cars take a lane other than
			// the previous car's.
			switch (i)
			{
			case 0:
				lane = Random.Range(0, X_Global.Instance.TrackNum);
				break;
			case 1:
				lane = lastLane;
				break;
			default:
				lane = (Random.Range(lastLane+1, lastLane+X_Global.Instance.TrackNum)) % X_Global.Instance.TrackNum;
				break;
			}
			switch (i)
			{
			case 0:
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + X_Global.Instance.ExtraDistance);
				break;
			case 1:
				// The car sharing a lane is placed 8 to 14 units further ahead (integer
				// Random.Range excludes its max), so the two do not overlap.
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + Random.Range(8, 15) + X_Global.Instance.ExtraDistance);
				break;
			default:
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + Random.Range(0, 15) + X_Global.Instance.ExtraDistance);
				break;
			}
			
			ai.laneType = lane;
			ai.aiSpeed = getSpeed((int)ai.type);
			ai.steeringType = getSteeringType();
			
			// Keeps the fastest car of the wave in tmpCar and lastAiSpeed; on a tie the earlier
			// car stays.
			if (i == 0)
			{
				lastAiSpeed = ai.aiSpeed;
				tmpCar = ai;
			}
			else if (lastAiSpeed < ai.aiSpeed)
			{
				lastAiSpeed = ai.aiSpeed;
				tmpCar = ai;
			}
			
			ret[i] = ai;
			lastLane = lane;
		}
		return ret;
	}
	
	/// <summary>
	/// When isCreateTwoLine is true, each lane is drawn independently, so both cars may share a
	/// lane. When false, the second car is forced into a different lane; for the first car lastLane
	/// is -1, so its lane comes from 0 to TrackNum-2.
	/// </summary>
	private Ai[] createTwo(bool isCreateTwoLine)
	{
		createType = type_Create_Two;
		int count = 2;
		Ai[] ret = new Ai[count];
		int lastLane = -1;
		int lastAiStyle = -1;
		for (int i=0; i<count; i++)
		{
			int lane;
			int aiStyle = 0;
			if (lastAiStyle == -1)
			{
				aiStyle = Random.Range(0, templateAis.Length);
			}
			else
			{
				aiStyle = (Random.Range(lastAiStyle+1, lastAiStyle+templateAis.Length)) % templateAis.Length;
			}
			lastAiStyle = aiStyle;
			Ai ai = createAiObject(aiStyle);
			ai.aiStyle = aiStyle;
			ai.transform.parent = aiCtrl.transform;
			
			if (isCreateTwoLine)
			{
				lane = (Random.Range(0, X_Global.Instance.TrackNum));
			}
			else
			{
				lane = (Random.Range(lastLane+1, lastLane+X_Global.Instance.TrackNum)) % X_Global.Instance.TrackNum;
			}
			
			if (i == 0)
			{
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + X_Global.Instance.ExtraDistance);
			}
			else if (lane == lastLane)
			{
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + Random.Range(8, 15) + X_Global.Instance.ExtraDistance);
			}
			else if (isCreateTwoLine)
			{
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + Random.Range(0, 15) + X_Global.Instance.ExtraDistance);
			}
			else
			{
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + Random.Range(0, 6) + X_Global.Instance.ExtraDistance);
			}
			
			ai.laneType = lane;
			ai.aiSpeed = getSpeed((int)ai.type);
			ai.steeringType = getSteeringType();
			
			if (i == 0)
			{
				lastAiSpeed = ai.aiSpeed;
				tmpCar = ai;
			}
			else if (lastAiSpeed < ai.aiSpeed)
			{
				lastAiSpeed = ai.aiSpeed;
				tmpCar = ai;
			}
			
			ret[i] = ai;
			lastLane = lane;
		}
		return ret;
	}
	
	/// <summary>
	/// Same layout as createThree, but for CarNum cars; createType is set to the count so
	/// updateCreateAis can detect a repeat of the same size.
	/// </summary>
	private Ai[] CreatMoreCars(int CarNum)
	{
		createType = CarNum;
		int count = CarNum;
		Ai[] ret = new Ai[count];
		int lastLane = -1;
		int lastAiStyle = -1;
		for (int i=0; i<count; i++)
		{
			int lane;
			int aiStyle = 0;
			if (lastAiStyle == -1)
			{
				aiStyle = Random.Range(0, templateAis.Length);
			}
			else
			{
				aiStyle = (Random.Range(lastAiStyle+1, lastAiStyle+templateAis.Length)) % templateAis.Length;
			}
			lastAiStyle = aiStyle;
			Ai ai = createAiObject(aiStyle);
			ai.aiStyle = aiStyle;
			ai.transform.parent = aiCtrl.transform;
			switch (i)
			{
			case 0:
				lane = Random.Range(0, X_Global.Instance.TrackNum);
				break;
			case 1:
				lane = lastLane;
				break;
			default:
				lane = (Random.Range(lastLane+1, lastLane+X_Global.Instance.TrackNum)) % X_Global.Instance.TrackNum;
				break;
			}
			switch (i)
			{
			case 0:
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + X_Global.Instance.ExtraDistance);
				break;
			case 1:
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + Random.Range(8, 15) + X_Global.Instance.ExtraDistance);
				break;
			default:
				ai.transform.position = new Vector3(Lane.convertToXpos(lane), 0f + ai.Carhight, birthLine + Random.Range(0, 15) + X_Global.Instance.ExtraDistance);
				break;
			}
			
			ai.laneType = lane;
			ai.aiSpeed = getSpeed((int)ai.type);
			ai.steeringType = getSteeringType();
			
			if (i == 0)
			{
				lastAiSpeed = ai.aiSpeed;
				tmpCar = ai;
			}
			else if (lastAiSpeed < ai.aiSpeed)
			{
				lastAiSpeed = ai.aiSpeed;
				tmpCar = ai;
			}

			ret[i] = ai;
			lastLane = lane;
		}
		return ret;
	}
	
	private float getCreateDistance()
	{
		// Float Random.Range, so the gap can fall anywhere between the difficulty pair's first and
		// second values.
		return Random.Range(createDistanceRanges[diffcultyIndex].first, createDistanceRanges[diffcultyIndex].second);
	}
	
	private int getCreatFlag_One()
	{
		return createAmountsFlag_One[diffcultyIndex];
	}
	
	private int getCreatFlag_Two()
	{
		return createAmountsFlag_Two[diffcultyIndex];
	}
	
	private int getCreatFlag_Three()
	{
		return createAmountsFlag_Three[diffcultyIndex];
	}
	
	/// <summary>
	/// Speed is looked up in aiSpeeds by the car's type index; a type beyond the array gives speed
	/// 0.
	/// </summary>
	private float getSpeed(int aiTypeIndex)
	{
		if(aiTypeIndex + 1 > aiSpeeds.Length)
		{
			return 0f;
		}
		return aiSpeeds[aiTypeIndex];
	}
	
	/// <summary>
	/// Steers only when the difficulty's probability check passes; then Left, Right and
	/// Intelligence are equally likely.
	/// </summary>
	private Ai.SteeringType getSteeringType()
	{
        if (!MathUtil.isProbabilityTrue(steeringProbability[diffcultyIndex]))
        {
            return Ai.SteeringType.Null;
        }
		switch (Random.Range(0, 3))
		{
		case 0:
			return Ai.SteeringType.Left;
		case 1:
			return Ai.SteeringType.Right;
		default:
			return Ai.SteeringType.Intelligence;
		}
	}

	/// <summary>
	/// Must be called before updateCreateAis. The seven distance ranges line up with diffcultyCount
	/// and shrink as difficulty rises, so waves come closer together.
	/// </summary>
	public void init(GameObject[] _templateAis, AiController _aiCtrl)
	{
		aiCtrl = _aiCtrl;
		templateAis = _templateAis;
		createDistanceRanges = new Pair[]{new Pair(60, 90), new Pair(50, 80), new Pair(45, 75), new Pair(40, 60), new Pair(35, 55), new Pair(30, 50), new Pair(25, 45)};
		// Seeds the first gap, so the opening wave waits for a full distance.
		aiRunFlag = getCreateDistance();
	}
	
	/// <summary>
	/// Raises difficulty, capped at index 6, and also changes the static startLength and
	/// startPosition, which reset does not restore.
	/// </summary>
	public void onSwitchRoad()
	{
		if (diffcultyIndex < diffcultyCount-1)
		{
			diffcultyIndex++;
		}
        startLength -= 10f;
        startPosition += 5f;
    }

    public void changeDifficultByDistance()
    {
        if (diffcultyIndex < diffcultyCount - 1)
        {
            diffcultyIndex++;
        }
        RoadController.countLevel += 1;
    }


    /// <summary>
    /// With aiRunFlag and lastAiSpeed at 0, the next update spawns as soon as the player has a
    /// positive speed; timeFlag and createType are kept.
    /// </summary>
    public void reset()
	{
		aiRunFlag = 0;
		lastAiSpeed = 0;
		diffcultyIndex = 0;
	}

    public Ai[] updateCreateAis()
    {
        // Subtracts the distance gained on the last wave's fastest car; e.g. carSpeed 60,
        // lastAiSpeed 38 and a delta of 0.02 take 0.44 off. If the player is slower, the gap grows
        // instead, so timeFlag caps the wait at maxTimeToCreate seconds.
        aiRunFlag -= (CarController.carSpeed - lastAiSpeed) * MySmoothDeltaTime.deltaTime;

        timeFlag -= Time.deltaTime;

        // A wave is made once either the gap or the timer drops below zero.
        if (aiRunFlag >= 0 && timeFlag >= 0)
        {
            return null;
        }

        aiRunFlag = getCreateDistance();
        timeFlag = maxTimeToCreate;
        Ai[] ret = null;
        // With a blocked lane, only single cars are made.
        if (limitLane == -1)
        {
            // One roll from 0 to 99 is checked against the difficulty's thresholds in order; a
            // chosen multi-car wave that matches the previous wave's type falls back to one car.
            int ran = Random.Range(0, 100);
            if (ran < getCreatFlag_One())
            {
                ret = createOne();
            }
            else if (ran < getCreatFlag_Two())
            {
                if (createType != type_Create_Two)
                {
                    ret = createTwo(true);
                }
                else
                {
                    ret = createOne();
                }
            }
            else if (ran < getCreatFlag_Three())
            {
                if (createType != type_Create_Three)
                {
                    ret = createThree();
                }
                else
                {
                    ret = createOne();
                }
            }
            else
            {
                // Integer Random.Range excludes its max, so CarNum runs from 4 up to TrackNum.
                int CarNum = Random.Range(4, X_Global.Instance.TrackNum + 1);
                if (createType != CarNum)
                {
                    ret = CreatMoreCars(CarNum);
                }
                else
                {
                    ret = createOne();
                }
            }
        }
        else
        {
            ret = createOne();
        }

        if (ret != null)
        {
            // Every returned car gets reset() after its lane, speed and steering are set.
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i].reset();
            }
        }
        return ret;
    }
}
