// Achievements (J16): counters, the check rule, got flags from the launcher, pop-ups, the list.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	// Fresh engine and saves; from the logo, the launcher gives a phone and (with a user) the
	// user and its got flags (entry 2 got), then the game reaches the main menu.
	static void ToMainMenu(string user)
	{
		Engine.Reset(); Scenes.Register(); LauncherPort.Reset();
		FreshPrefs();
		SytaVanManager.mFirstShow = true; SytaVanManager.IsEnable = false;  // server message already seen
		Engine.LoadScene("RHS_LogoMenu");
		Engine.Step(5);
		Say("DevList\t0\tType:Phone");
		if(user != null)
		{
			Say("License\tStd");
			Say("UserInfo2\t\tid:" + user + "\tpw\t363\tmac\turl");
			Say("GetAchieve\t0");
			Say("GetAchieveResult\tStatus:0\tCount:2\tList:0,1");
		}
		for(int i = 0; i < 900 && Application.loadedLevelName != "RHS_MainMenu"; i++) Engine.Step();
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
		Engine.RunFor(1.2f);
	}

	static void FreshPrefs()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "rhs-ach-" + Guid.NewGuid().ToString("N"));
	}

	static void Say(string line) { LauncherPort.Feed(1, line); Engine.Step(2); }

	static string[] Sent() { return LauncherPort.Sent.Select(s => s.Msg).ToArray(); }

	static string Text(GameObject root, string path)
	{
		return root.transform.FindChild(path).GetComponent<TextMesh>().text;
	}

	static void Key(string word) { LauncherPort.Feed(1, word); Engine.RunFor(0.3f); }

	static void WaitFor(Func<bool> done, int frames)
	{
		for(int i = 0; i < frames && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	[Fact]
	public void J16_GotFlagsCounterPopUpCommitAndList()
	{
		ToMainMenu("u1");
		Assert.Contains("UserInfo2", Sent());
		Assert.Contains("GetAchieve", Sent());
		Assert.True(AchievementManager.mINitOK);
		Assert.True(((AchievementData)AchievementManager.AchievementList[1]).IsGet);

		// Stage1_1 played to its end (as the level menu starts it): the finish menu saves the level,
		// and the achievement of its counter pops up over it and is committed.
		RHS_GlobalProcess.g_StageIndex = 1; RHS_GlobalProcess.g_LevelIndex = 1;
		RHS_GlobalProcess.g_LevelName = "Stage1_1";
		RHS_GlobalProcess.LoadGameLevel();
		WaitFor(() => Application.loadedLevelName == "RHS_Parking", 900);
		Engine.Step(2);
		for(int i = 0; i < 30 && RHS_LoadingProcess.g_LoadState == RHS_LoadState.LoadIng; i++) Key("Enter");
		Engine.RunFor(3.2f);
		Engine.FrameTime = 0.5f;                  // run the clock out with long frames
		WaitFor(() => RHS_ParkingProcess.isGameOver, 800);
		Engine.FrameTime = 1f / 30f;
		MAchivementUIManager ui = MAchivementUIManager.Instance();
		WaitFor(() => ui.mInfoUI != null, 300);
		Assert.Equal("restaurant 2", Text(ui.mInfoUI, "Page_B/Achive_Bar1/Text1a"));
		Assert.Equal(1, Sent().Count(m => m.StartsWith("CommitAchieve")));
		Assert.Contains("CommitAchieve\t1", Sent());
		Engine.RunFor(3.2f);
		Assert.True(ui.mInfoUI == null);
		Key("Right"); Key("Enter");               // finish menu: Main menu
		WaitFor(() => Application.loadedLevelName == "RHS_MainMenu", 900);
		Engine.RunFor(1.5f);

		// X opens the list with the got count and asks for reward points; the answer shows.
		Key("X");
		Assert.True(ui.mUI != null);
		Assert.Contains("GetRewardPoint", Sent());
		Assert.EndsWith("2 / 50", Text(ui.mUI, "TextGO/TitleText"));
		Key("GetRewardPointResult:Status:0:Point:120");
		Assert.Equal("120", Text(ui.mUI, "TextGO/BtnText7"));
		Key("Down");
		Engine.RunFor(0.5f);
		Assert.Equal("2 / 7", Text(ui.mUI, "TextGO/BtnText4"));
		Key("Back");
		Assert.True(ui.mUI == null);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData("restaurant 3", 1, 0, 2)]   // reached: got, committed, returned
	[InlineData("restaurant 3", 1, 1, 0)]   // already got by the launcher's flags
	[InlineData("restaurant 3", 0, 0, 0)]   // not reached
	[InlineData("no such counter", 5, 0, 0)] // a counter that no entry reads
	public void CheckReturnsReachedEntriesOnce(string varName, int n, int gotFlag, int id)
	{
		Engine.Reset(); LauncherPort.Reset(); RHS_GameFifo.InitGameFifo(); FreshPrefs();
		AchievementUtility.AutoLoad("t1");
		int[] flags = new int[AchievementUtility.iMaxAchievementCount];
		flags[1] = gotFlag;
		AchievementManager.LoadAchievement(flags.Length, flags);
		AchievementManager.AddVarCount(varName, n);

		int[] got = AchievementManager.CheckAchievement().Cast<AchievementData>().Select(d => d.ID).ToArray();
		Assert.Equal(id == 0 ? new int[0] : new[] { id }, got);
		Assert.Equal(id == 0 ? new string[0] : new[] { "CommitAchieve\t" + id }, Sent());
		Assert.Empty(AchievementManager.CheckAchievement());
	}

	[Fact]
	public void CountersAreKeptPerUserAndCheckedOnlyWithFlags()
	{
		Engine.Reset(); LauncherPort.Reset(); RHS_GameFifo.InitGameFifo(); FreshPrefs();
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
		ToMainMenu("u1");
		foreach(AchievementData d in AchievementManager.AchievementList) d.Name = "E" + d.ID;
		Say("X");
		GameObject list = MAchivementUIManager.Instance().mUI;
		Func<int, string> bar = i => Text(list, "Page_A/PageGroup/PageGroup2/Achive_Bar" + i + "/Text1a");
		Action<string, int> press = (word, times) => { for(int i = 0; i < times; i++) { Say(word); Engine.RunFor(0.8f); } };

		press("Up", 1);
		Assert.Equal("1 / 7", Text(list, "TextGO/BtnText4"));
		Assert.Equal("E1", bar(1));
		press("Down", 5);
		Assert.Equal("6 / 7", Text(list, "TextGO/BtnText4"));
		Assert.Equal("E41", bar(1)); Assert.Equal("E48", bar(8));
		press("Down", 2);
		Assert.Equal("7 / 7", Text(list, "TextGO/BtnText4"));
		Assert.Equal("E49", bar(1)); Assert.Equal("E50", bar(2));
		Assert.False(list.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar3").gameObject.active);
	}
}
