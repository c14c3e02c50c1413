/*
 * Checks what the player first sees and the two menu screens. A fresh start sits in the UI state
 * on the main menu with its music playing. The scores and achievements screens each replace the
 * main menu, and each is closed again by both the back button and Escape.
 */
using UnityEngine;
using Xunit;

/// <summary>The start and the main menu's screens.</summary>
public class StartTests
{
	[Fact]
	public void StartShowsTheMainMenuWithItsMusic()
	{
		GameHost host = Game.start();
		string shown = host.show();
		Assert.Contains("state: UI", shown);
		Assert.Contains("uiMainMenu:", shown);
		Assert.Contains("[btPlay]", shown);
		Assert.Contains("sounds: Music_Menu", shown);
	}

	[Theory]
	[InlineData("click btBack")]
	[InlineData("press Escape")]
	public void HighScoresListTenRowsAndGoBack(string back)
	{
		// A fresh start has no saved scores, so each of the ten rows labelled "names" must show
		// the "-- --" placeholder. Labels with other names are not counted.
		GameHost host = Game.start();
		host.run("click btScores");
		Assert.Null(Game.find("uiMainMenu"));
		UILabel[] names = Game.find("uiScores").GetComponentsInChildren<UILabel>();
		int empty = 0;
		foreach (UILabel l in names)
		{
			if (l.gameObject.name == "names" && l.text.Trim() == "-- --")
			{
				empty++;
			}
		}
		Assert.Equal(10, empty);
		host.run(back);
		Assert.Null(Game.find("uiScores"));
		Assert.NotNull(Game.find("uiMainMenu"));
	}

	[Theory]
	[InlineData("click btBack")]
	[InlineData("press Escape")]
	public void AchievementsListEveryOneWithProgressAndGoBack(string back)
	{
		GameHost host = Game.start();
		host.run("click btAchievements");
		UIAchievements list = Game.find("uiAchievements").GetComponent<UIAchievements>();
		// One row per achievement, in table order. Each row's text is the achievement's name
		// followed by its progress text, so row i is matched to the enum value i.
		Assert.Equal(AchievementsSystem.achievementsContents.Length, list.listItems.Length);
		for (int i = 0; i < list.listItems.Length; i++)
		{
			Assert.True(list.listItems[i].gameObject.activeInHierarchy);
			Assert.Equal(AchievementsSystem.achievementsContents[i].name + AchievementsSystem.getAchievementProgress((ACHIVMENT_TYPE)i), list.listItems[i].Name.text);
		}
		host.run(back);
		Assert.Null(Game.find("uiAchievements"));
		Assert.NotNull(Game.find("uiMainMenu"));
	}
}
