/*
 * One achievement row that switches between a completed and an uncompleted look. It toggles two
 * background objects and sets all three labels gray when completed or white when not.
 */
using UnityEngine;

public class UIAchievementsItem : MonoBehaviour
{
    public GameObject background_UnSuccess;
    public GameObject background_Success;
    public UILabel Bonus;
    public UILabel Describe;
    public UILabel Name;

    public void setCompleteAchievement()
    {
        background_Success.SetActive(true);
        background_UnSuccess.SetActive(false);
        SetTextColor(Color.gray);
    }

    public void setUnCompleteAchievement()
    {
        background_Success.SetActive(false);
        background_UnSuccess.SetActive(true);
        SetTextColor(Color.white);
    }

    private void SetTextColor(Color color)
    {
        Name.color = color;
        Describe.color = color;
        Bonus.color = color;
    }
}
