// Achievements: counters, the check rule, got flags from the launcher, pop-ups, the list.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	// The launcher's answers during the logo: the user u1 and its got flags (entry 2 got).
	static readonly string[] User = { "License\tStd", "UserInfo2\t\tid:u1\tpw\t363\tmac\turl", "GetAchieve\t0", "GetAchieveResult\tStatus:0\tCount:2\tList:0,1" };

	static string Text(GameObject root, string path)
	{
		return root.transform.FindChild(path).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void GotFlagsCounterPopUpCommitAndList()
	{
		Launch.MainMenu(User);
		Assert.Contains("UserInfo2", Launch.Sent());
		Assert.Contains("GetAchieve", Launch.Sent());
		Assert.True(AchievementManager.mInitOK);
		Assert.True(((AchievementData)AchievementManager.AchievementList[1]).IsGet);

		// Stage1_1 played to its end (as the level menu starts it): the finish menu saves the level,
		// and the achievement of its counter pops up over it and is committed.
		Launch.Level("Stage1_1");
		Launch.TimeOut();
		MAchivementUIManager ui = MAchivementUIManager.Instance();
		for(int i = 0; i < 300 && ui.mInfoUI == null; i++) Engine.Step();
		Assert.True(ui.mInfoUI != null);
		Assert.Equal("restaurant 2", Text(ui.mInfoUI, "Page_B/Achive_Bar1/Text1a"));
		Assert.Equal(1, Launch.Sent().Count(m => m.StartsWith("CommitAchieve")));
		Assert.Contains("CommitAchieve\t1", Launch.Sent());
		Engine.RunFor(3.2f);
		Assert.True(ui.mInfoUI == null);
		Launch.Say("Right", "Enter");             // finish menu: Main menu
		Launch.Until("RHS_MainMenu");

		// X opens the list with the got count and asks for reward points; the answer shows.
		Launch.Say("X");
		Assert.True(ui.mUI != null);
		Assert.Contains("GetRewardPoint", Launch.Sent());
		Assert.EndsWith("2 / 50", Text(ui.mUI, "TextGO/TitleText"));
		Launch.Say("GetRewardPointResult:Status:0:Point:120");
		Assert.Equal("120", Text(ui.mUI, "TextGO/BtnText7"));
		Launch.Say("Down");
		Engine.RunFor(0.5f);
		Assert.Equal("2 / 7", Text(ui.mUI, "TextGO/BtnText4"));
		Launch.Say("Back");
		Assert.True(ui.mUI == null);
		Assert.Empty(Engine.Exceptions);
	}

	// A key pressed while the pop-up shows only closes it: Enter does not choose Buy.
	[Fact]
	public void KeyOverThePopUpOnlyClosesIt()
	{
		Launch.MainMenu(User);
		Launch.Level("Stage1_1");
		Launch.TimeOut();
		MAchivementUIManager ui = MAchivementUIManager.Instance();
		for(int i = 0; i < 300 && ui.mInfoUI == null; i++) Engine.Step();
		Launch.Say("Enter");
		Engine.RunFor(2f);
		Assert.True(ui.mInfoUI == null);
		Assert.Equal("RHS_Parking", Application.loadedLevelName);
	}

	// The tester panel: typed key and count bump a counter, Commit sends number plus game ID,
	// GetAll asks the launcher for the achievements.
	[Fact]
	public void TesterPanelCountsCommitsAndAsks()
	{
		Launch.Fresh(); RHS_GameFifo.InitGameFifo();
		AchievementUtility.AutoLoad("t1");
		AchievementManager.LoadAchievement(0, new int[0]);
		AchivementTestBug panel = new GameObject("Tester").AddComponent<AchivementTestBug>();
		Action<string, string> type = (field, text) => typeof(AchivementTestBug).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(panel, text);
		type("key", "club 2"); type("num", "1"); type("mCommitNO", "5");
		foreach(string button in new[] { "Check", "Commit", "GetAll" }) { GUI.Press = button; Engine.Step(); }

		Assert.Equal(new[] { "CommitAchieve\t368", "GetAchieve" }, Launch.Sent());
		Assert.Equal("Commit :5", AchivementTestBug.sResult);
		Assert.Equal(13, ((AchievementData)AchievementManager.CheckAchievement()[0]).ID);
	}

	[Theory]
	[InlineData("restaurant 3", 1, 0, 2)]   // reached: got, committed, returned
	[InlineData("restaurant 3", 1, 1, 0)]   // already got by the launcher's flags
	[InlineData("no such counter", 5, 0, 0)] // a counter that no entry reads
	public void CheckReturnsReachedEntriesOnce(string varName, int n, int gotFlag, int id)
	{
		Launch.Fresh(); RHS_GameFifo.InitGameFifo();
		AchievementUtility.AutoLoad("t1");
		int[] flags = new int[AchievementUtility.iMaxAchievementCount];
		flags[1] = gotFlag;
		AchievementManager.LoadAchievement(flags.Length, flags);
		AchievementManager.AddVarCount(varName, n);

		int[] got = AchievementManager.CheckAchievement().Cast<AchievementData>().Select(d => d.ID).ToArray();
		Assert.Equal(id == 0 ? new int[0] : new[] { id }, got);
		Assert.Equal(id == 0 ? new string[0] : new[] { "CommitAchieve\t" + id }, Launch.Sent());
		Assert.Empty(AchievementManager.CheckAchievement());
	}

	[Fact]
	public void CountersAreKeptPerUserAndCheckedOnlyWithFlags()
	{
		Launch.Fresh(); RHS_GameFifo.InitGameFifo();
		int[] none = new int[AchievementUtility.iMaxAchievementCount];
		AchievementUtility.AutoLoad("t1");
		AchievementManager.AddVarCount("hotel 1", 1);
		Assert.Empty(AchievementManager.CheckAchievement());      // flags not in yet

		AchievementUtility.AutoLoad("t2");
		AchievementManager.LoadAchievement(none.Length, none);
		Assert.Empty(AchievementManager.CheckAchievement());      // another user's counter

		AchievementUtility.AutoLoad("t1");
		AchievementManager.LoadAchievement(none.Length, none);
		Assert.Equal(8, ((AchievementData)AchievementManager.CheckAchievement()[0]).ID);
	}

	[Fact]
	public void ListPagesStopAtFirstAndSeventhPage()
	{
		Launch.MainMenu(User);
		foreach(AchievementData d in AchievementManager.AchievementList) d.Name = "E" + d.ID;
		Launch.Say("X");
		GameObject list = MAchivementUIManager.Instance().mUI;
		Func<int, string> bar = i => Text(list, "Page_A/PageGroup/PageGroup2/Achive_Bar" + i + "/Text1a");
		Action<string, int> press = (word, times) => { for(int i = 0; i < times; i++) { Launch.Say(word); Engine.RunFor(0.8f); } };

		press("Up", 1);
		Assert.Equal("1 / 7", Text(list, "TextGO/BtnText4"));
		Assert.Equal("E1", bar(1));
		Assert.True(list.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar1").gameObject.active);	// not got: greyed, shown
		press("Down", 5);
		Assert.Equal("6 / 7", Text(list, "TextGO/BtnText4"));
		Assert.Equal("E41", bar(1)); Assert.Equal("E48", bar(8));
		press("Down", 2);
		Assert.Equal("7 / 7", Text(list, "TextGO/BtnText4"));
		Assert.Equal("E49", bar(1)); Assert.Equal("E50", bar(2));
		Assert.False(list.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar3").gameObject.active);
	}
}
