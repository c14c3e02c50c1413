/*
 * Static hooks that add gameplay events into the GameData.statistics array. Each call adds to the
 * slot whose index is a STATISTICS_TYPE value cast to int.
 */
using UnityEngine;

public class StatisticsSystem
{
    public static void onDistanceUpdate(float deltaDistance)
    {
        GameData.statistics[(int)STATISTICS_TYPE.Distance] += deltaDistance;
    }

    public static void onPlayTimeUpdate(float deltaTime)
    {
        GameData.statistics[(int)STATISTICS_TYPE.PlayTime] += deltaTime;
    }

    public static void onUseGold(int count)
    {
        GameData.statistics[(int)STATISTICS_TYPE.UseGold] += count;
    }

    public static void onUseItem(GameProp.Type itemType)
    {
        // Only the hide and magnet props are counted. Any other prop type leaves the statistics
        // unchanged.
        switch (itemType)
        {
            case GameProp.Type.Hide:
                GameData.statistics[(int)STATISTICS_TYPE.UseHideProp]++;
                break;
            case GameProp.Type.Magnet:
                GameData.statistics[(int)STATISTICS_TYPE.UseMagnerProp]++;
                break;
            default:
                break;
        }
    }
}
