/*
 * Achievements screen. The first show builds one row per achievement from a template under the
 * grid. Every show then refreshes each row from GameData.achivements: completed rows show the
 * plain name, and the others show the name with its progress appended. The back button or Escape
 * hides the screen and returns to the main menu.
 */
using UnityEngine;

public class UIAchievements : UIBase
{
    public GameObject btBack;
    private bool isInit;
    public UIAchievementsItem itemTemplate;
    public UIAchievementsItem[] listItems;
    public UIController uiCtrl;
    public UIGrid grid;
    public UIScrollView scrollview;

    private void Awake()
    {
        AddBtnDelegateEvent(btBack, Event_Click);
    }

    private void createItems()
    {
        listItems = new UIAchievementsItem[AchievementsSystem.achievementsContents.Length];
        // Rows are instantiated from last to first but stored at their own index, so listItems[i]
        // always matches achievementsContents[i], whatever order the grid lays them out in.
        for (int i = AchievementsSystem.achievementsContents.Length-1; i >= 0; i--)
        {
            UIAchievementsItem item = Instantiate(itemTemplate);
            item.Name.text = AchievementsSystem.achievementsContents[i].name;
            item.Describe.text = AchievementsSystem.achievementsContents[i].describe;
            item.Bonus.text = AchievementsSystem.achievementsContents[i].bonus.ToString();
            item.transform.parent = grid.transform;
            // Resets to unit scale after reparenting, so the row ends up at the grid's scale.
            item.transform.localScale = Vector3.one;

            listItems[i] = item;
        }

        grid.Reposition();
        scrollview.ResetPosition();
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    private void init()
    {
        if (!isInit)
        {
            createItems();
            isInit = true;
        }
    }

    public void show()
    {
        gameObject.SetActive(true);
        init();

        // Index i doubles as the ACHIVMENT_TYPE value, so listItems, GameData.achivements and
        // achievementsContents must share one order.
        for (int i = 0; i < listItems.Length; i++)
        {
            if (GameData.achivements[i])
            {
                listItems[i].setCompleteAchievement();
                listItems[i].Name.text = AchievementsSystem.achievementsContents[i].name;
            }
            else
            {
                listItems[i].setUnCompleteAchievement();
                listItems[i].Name.text = AchievementsSystem.achievementsContents[i].name + AchievementsSystem.getAchievementProgress((ACHIVMENT_TYPE)i);
            }
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            hide();
            uiCtrl.uiMainMenu.show();
        }
    }

    public void Event_Click(GameObject btn)
    {
        AudioController.playSound(AudioName.ButtonPress);

        if (btn == btBack)
        {
            hide();
            uiCtrl.uiMainMenu.show();
        }
    }
}
