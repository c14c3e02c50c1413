/*
 * Runs the traffic cars in a Unity scene. During Play or Tutorial, each frame it asks the AI
 * creator for new cars, except in tunnels, adds them to createdAis, and forces one car to slow
 * down when cars in all three lanes close up on each other. It also shows a pass-car bonus object
 * for a lane, plays its animation, and returns it to a per-lane pool once the animation ends.
 * Game-state hooks reset, clear or notify the cars; reset removes every child of this transform.
 * Awake sets the static instance and builds the pools, which must exist before Start's reset tries
 * to pool bonuses.
 */
using System.Collections.Generic;
using UnityEngine;

public class AiController : MonoBehaviour
{
    public GameController gameCtrl;
    public AiStorage aiStorage;
    public AiCreator aiCreator = new AiCreator();
	public GameObject[] templateAis;
	public List<Ai> createdAis = new List<Ai>();

	/// <summary>
	/// Lane types run from 0 to 2 and index both bonusStorage and passCarBonusTemplate.
	/// </summary>
	private const int PassCarBonusTypeCount = 3;
	public GameObject[] passCarBonusTemplate;
	public GameObject passCarBonusStorageOject;
	/// <summary>
	/// Holds the bonuses that are animating, in spawn order; Update only checks the head, so they
	/// are removed in order.
	/// </summary>
	private List<GameObject> passCarBonusQueue = new List<GameObject>();
	/// <summary>
	/// Holds one pool per lane type; putBackPassCarBonus fills the pools, sorting each object by
	/// its name.
	/// </summary>
	private List<GameObject>[] bonusStorage = new List<GameObject>[PassCarBonusTypeCount];
	
	public static AiController instance;

    void Awake()
    {
		instance = this;
		for (int i = 0; i < PassCarBonusTypeCount; i++)
		{
			bonusStorage[i] = new List<GameObject>();
		}
    }
	
    void Start()
    {
        // Stops AI cars from colliding with each other in normal play; onCrashEnter turns
        // collisions on and onCrashExit turns them off again.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("AI"), LayerMask.NameToLayer("AI"));
        aiCreator.init(templateAis, this);
        reset();
    }

	public void addAi(Ai ai)
	{
		createdAis.Add(ai);
	}

	public void addAis(Ai[] ais)
	{
		if (ais != null) 
		{
			for (int i = 0; i < ais.Length; i++)
			{
				createdAis.Add(ais[i]);
			}
		}
	}

    public void backToMenu()
    {

    }

	/// <summary>
	/// Uses the steering helper's lane when a helper exists, and otherwise the car's own laneType.
	/// </summary>
	private bool checkAiIsInLane(Ai ai, int lane)
	{
        if (ai.aiSteeringHelper != null)
        {
            if (ai.aiSteeringHelper.laneType == lane)
            {
                return true;
            }
        }
        else
        {
            if (ai.laneType == lane)
            {
                return true;
            }
        }
		return false;
	}

	/// <summary>
	/// 同时逼近时，强制减速
	/// </summary>
	public void checkCanAcross()
	{
		// Looks for a lane-0 car, a lane-1 car close to it, and a lane-2 car close to that lane-1
		// car, where close means a gap of 10 units or less. Cars that are already force-slowed are
		// skipped. When such a triple is found, one car is slowed and complete ends all loops, so
		// a call slows at most one car.
		if (createdAis.Count >= 3)
		{
			Ai ai1 = null;
			Ai ai2 = null;
			Ai ai3 = null;
			bool complete = false;
			for (int i = 0; i < createdAis.Count; i++) 
			{
				if (complete)
				{
					break;
				}
				// Setting ai1 to null for a car that doesn't match skips the inner search for it.
				if (checkAiIsInLane(createdAis[i], 0) && !createdAis[i].hasForceSlow)
				{
					ai1 = createdAis[i];
				}
				else
				{
					ai1 = null;
				}

				if (ai1 != null) 
				{
					for (int j = 0; j < createdAis.Count; j++) 
					{
						if (complete)
						{
							break;
						}
						if (checkAiIsInLane(createdAis[j], 1) && !isInAcrossDistance(ai1, createdAis[j]) && !createdAis[j].hasForceSlow)
						{
							ai2 = createdAis[j];
						}
						else
						{
							ai2 = null;
						}

						if (ai2 != null) 
						{
							for (int m = 0; m < createdAis.Count; m++) 
							{
								if (checkAiIsInLane(createdAis[m], 2) && !isInAcrossDistance(ai2, createdAis[m]) && !createdAis[m].hasForceSlow)
								{
									ai3 = createdAis[m];
									selectToForceSlow(ai1, ai2, ai3).forceSlow();
									complete = true;
									break;
								}
							}
							
						}
					}
				}
			}
		}
	}
    
    void destoryAllAis()
    {
        // Children are copied first because destroyBonus reparents them, which would shift
        // GetChild indices during the loop.
        GameObject[] gameObjs = new GameObject[transform.GetChildCount()];
        for (int i = 0; i < gameObjs.Length; i++)
        {
            gameObjs[i] = transform.GetChild(i).gameObject;
        }

        for (int i = 0; i < gameObjs.Length; i++)
        {
            GameObject go = gameObjs[i];
            // Treats any child without an Ai component as a bonus.
            Ai ai = go.GetComponent<Ai>();
            if (ai != null)
            {
                ai.destory();
            }
            else
            {
                destroyBonus(go);
            }
        }

        // Clears the queue because its bonuses were just sent back to their pools.
        passCarBonusQueue.Clear();
    }

	private void destroyBonus(GameObject oj)
	{
        // Hides the bonus and parks it under the storage object before pooling it.
        oj.active = false;
        oj.transform.parent = passCarBonusStorageOject.transform;
		putBackPassCarBonus(oj);
	}

    public void gameOver()
    {

    }

    private GameObject getPassCarBonus(int laneType)
    {
        // Returns null for lane types outside 0..2 or for an empty pool; otherwise it takes the
        // oldest pooled object.
        if (laneType >= PassCarBonusTypeCount || laneType < 0)
        {
            return null;
        }

        List<GameObject> storage = bonusStorage[laneType];
        if (storage.Count == 0)
        {
            return null;
        }
        else
        {
            GameObject obj = storage[0];
            storage.RemoveAt(0);
            return obj;
        }
    }

    public void init()
    {

    }

    /// <summary>
    /// 能否创建障碍物
    /// 3车道连续生成，防止造成霸车情况
    /// </summary>
    public bool isCanCreateBlock()
    {
        // Returns false if any two cars, in any lanes, are within 15 units of each other along z.
        // For example, cars at z=100 and z=110 give false, while cars at z=100 and z=116 give
        // true.
        float gap = 15;
        for (int i = 0; i < createdAis.Count - 1; i++)
        {
            Ai ai = createdAis[i];
            for (int j = i+1; j < createdAis.Count; j++)
            {
                Ai ai1 = createdAis[j];
                if (ai1.transform.position.z < ai.transform.position.z+gap &&
                    ai1.transform.position.z > ai.transform.position.z-gap)
                {
                    return false;
                }
            }
        }
        return true;
    }

	/// <summary>
	/// 是否在逼近距离外
	/// </summary>
	private bool isInAcrossDistance(Ai ai1, Ai ai2)
	{
		// Measures the gap between facing ends: the front car's rear (z minus half its length)
		// minus the rear car's front. For example, cars at z=30 and z=15, each 4 long, give 28 −
		// 17 = 11, which is more than 10, so the result is true.
		float minDistance = 10;
		if (ai1.transform.position.z > ai2.transform.position.z)
		{
			return ai1.transform.position.z - ai1.aiLength * 0.5 - (ai2.transform.position.z + ai2.aiLength * 0.5f) > minDistance;
		}
		else
		{
			return ai2.transform.position.z - ai2.aiLength * 0.5 - (ai1.transform.position.z + ai1.aiLength * 0.5f) > minDistance;
		}
	}

	public void onCrashEnter()
	{
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("AI"), LayerMask.NameToLayer("AI"), false);
	}

	public void onCrashExit()
	{
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("AI"), LayerMask.NameToLayer("AI"), true);
	}

    public void onOverEnter()
    {

    }

	public void onOverExit()
	{

	}

	public void onPassCar(int laneType)
	{
		// Reuses a pooled bonus for this lane, or else clones the lane's template.
		GameObject bonus = getPassCarBonus(laneType);
		if (bonus == null)
		{
			bonus = Instantiate(passCarBonusTemplate[laneType]);
		}
        bonus.active = true;
		passCarBonusQueue.Add(bonus);
        bonus.GetComponent<Animation>().Play();
		// Parenting the bonus to this transform lets destoryAllAis find it and pool it.
		bonus.transform.parent = transform;
	}

    public void onPauseEnter()
    {

    }

	public void onPauseExit()
	{

	}

    public void onPlayEnter()
    {

    }

	public void onPlayExit()
	{

	}

    public void onPrepareEnter()
    {

    }

	public void onPrepareExit()
	{

	}

    public void onRecoverEnter()
    {
        destoryAllAis();
    }

	public void onRecoverExit()
	{

	}

    public void onRoadBlockEnter()
    {
        for (int i = 0; i < createdAis.Count; i++)
        {
            createdAis[i].onRoadBlockEnter();
        }
    }

	public void onRoadBlockExit()
	{
	    for (int i = 0; i < createdAis.Count; i++)
	    {
	        createdAis[i].onRoadBlockExit();
	    }
	}

    public void onSwitchRoad()
    {
        aiCreator.onSwitchRoad();   
    }

    public void onTunnelEnter()
    {
        // Iterating backward keeps the indices valid even if destory removes the car from
        // createdAis.
        for (int i = createdAis.Count - 1; i >= 0;i-- )
        {
            // Destroys cars whose z is past 42 plus their own length plus the global
            // ExtraDistance.
            if (createdAis[i].transform.position.z > 42f
                + createdAis[i].aiLength + X_Global.Instance.ExtraDistance)
            {
                createdAis[i].destory();
                Debug.Log("destroy");
            }
        }
    }

	public void onUIEnter()
	{

	}

	public void onUIExit()
	{

	}

    public void pause()
    {

    }

    public void play()
    {
        reset();
    }

	private void putBackPassCarBonus(GameObject oj)
	{
		if (oj != null)
		{
			int type = 0;
			// Chooses the pool from the object's name: "Left" goes to 0, "Right" goes to 2, and
			// anything else goes to 1. Bonus objects must keep these words in their names to
			// return to the right pool.
			if (oj.name.Contains("Left"))
			{
				type = 0;
			}
			else if (oj.name.Contains("Right"))
			{
				type = 2;
			}
			else
			{
				type = 1;
			}
			bonusStorage[type].Add(oj);
		}
	}

    public void removeAi(Ai ai)
    {
        createdAis.Remove(ai);
    }

    public void reset()
    {
        // Called from Start, play and retry; it clears every car and bonus, then resets the
        // creator.
        destoryAllAis();
        aiCreator.reset();
    }

    public void resume()
    {
        
    }

    public void retry()
    {
        reset();
    }

	/// <summary>
	/// 根据玩家所在位置，选择要强制减速的车子
	/// </summary>
	private Ai selectToForceSlow(Ai ai1, Ai ai2, Ai ai3)
	{
		// Picks one of the two cars outside the player's lane, choosing the one with the smaller
		// z. For example, with the player in lane 1, ai1 at z=50 and ai3 at z=60, ai1 is slowed. A
		// lane value outside 0..2 falls through and returns ai3.
		int laneType = Lane.inLane(CarController.instance.currentCar.transform.position.x);
        
		switch (laneType)
		{
		case 0:
			if (ai2.transform.position.z < ai3.transform.position.z)
			{
				return ai2;
			}
			else
			{
				return ai3;
			}

		case 1:
			if (ai1.transform.position.z < ai3.transform.position.z)
			{
				return ai1;
			}
			else
			{
				return ai3;
			}
		case 2:
			if (ai1.transform.position.z < ai2.transform.position.z)
			{
                return ai1;
			}
			else
			{
                return ai2;
			}
		}
		return ai3;
	}

    void Update()
    {
		// The bonus queue keeps draining in every state except GameOver, even when no cars are
		// spawned.
		if ((GameState.state != GameState.State.GameOver) )
        {
            if (GameState.state == GameState.State.Play || GameState.state == GameState.State.Tutorial)
            {
                if (!RoadController.isInTunnel)
                {
                    Ai[] ais = aiCreator.updateCreateAis();
                    addAis(ais);
                }
			    checkCanAcross();
            }
			
			// Removes finished bonuses from the head of the queue and stops at the first one still
			// animating, so later bonuses wait behind it.
			for (int i = 0; i < passCarBonusQueue.Count; i++)
			{
				if (passCarBonusQueue[0].GetComponent<Animation>().isPlaying)
				{
					break;
				}
				destroyBonus(passCarBonusQueue[0]);
				passCarBonusQueue.RemoveAt(0);
			}
        }
    }
}
