/*
 * Shows and hides one road event of a chosen type on one lane over a stretch of road. The static
 * currentRoadEx holds the single shown event, so show refuses a second event until hide clears it.
 * Subclasses can override show and hide and call isCarIn to test the player's car against the
 * stretch.
 */
using UnityEngine;

public class RoadEx : MonoBehaviour
{
    public enum RoadEx_Type
    {
        Accelerate,
        Decelerate,
        RoadBlock,
    }

    public RoadEx_Type roadex_Type;
    public int laneType;
    public float length;
    public CarController carCtrl;

    protected bool isShow = false;

    public static RoadEx currentRoadEx;

    public virtual bool hide()
    {
        if (!isShow)
        {
            return false;
        }

        gameObject.SetActive(false);
        AiCreator.limitLane = -1;
        isShow = false;

        currentRoadEx = null;
        return true;
    }

    protected bool isCarIn()
    {
        float carZ = carCtrl.currentCar.transform.position.z;
        float carX = carCtrl.currentCar.transform.position.x;

        // The stretch is centred on this object's z. With length 20 at z 100, the car counts for z
        // from 90 to 110, and then the lane test on its x decides.
        if (carZ >= transform.position.z - 0.5f * length && carZ <= transform.position.z + 0.5f * length)
        {
            return Lane.isInLane(laneType, carX);
        }

        return false;
    }

    public virtual bool show(Vector3 startPos)
    {
        if (isShow)
        {
            return false;
        }

        if (currentRoadEx != null)
        {
            return false;
        }

        gameObject.SetActive(true);

        isShow = true;

        currentRoadEx = this;

        return true;
    }
}
