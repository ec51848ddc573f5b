// The level: story, hold, HUD clock, cars, keys, bays, pause, finish menu, level chain.
using UnityEngine;
using Xunit;

public class LevelTests
{
	// The clock's units digit on the HUD.
	static string ClockDigit(RHS_ParkingProcess p)
	{
		return p.singlePlayMenu.Find("Gameplay_Menu_C/Aj_Clockicon_04").renderer.material.mainTexture.name;
	}

	static bool Shown(RHS_ParkingProcess p, string path) { return p.finishMenu.Find(path).renderer.enabled; }

	// A flat footprint whose corners are the vertices 7, 13, 0 and 20 that the bay reads.
	static Mesh Footprint(float halfX, float halfZ)
	{
		Vector3[] v = new Vector3[21];
		v[7] = new Vector3(-halfX, 0, -halfZ); v[13] = new Vector3(halfX, 0, -halfZ);
		v[0] = new Vector3(halfX, 0, halfZ); v[20] = new Vector3(-halfX, 0, halfZ);
		return new Mesh { vertices = v };
	}

	static RHS_ParkSpaceProcess Bay(Vector3 pos, float halfX, float halfZ)
	{
		GameObject bay = new GameObject("ParkSpace");
		bay.transform.position = pos;
		bay.AddComponent<MeshFilter>().mesh = Footprint(halfX, halfZ);
		bay.AddComponent<MeshRenderer>().material = new Material((Shader)null);
		return bay.AddComponent<RHS_ParkSpaceProcess>();
	}

	static void Stay(RHS_ParkSpaceProcess bay, GameObject car)
	{
		MeshFilter mf = car.GetComponent<MeshFilter>();
		if(!mf) mf = car.AddComponent<MeshFilter>();
		mf.mesh = Footprint(1.0f, 0.5f);
		Collider c = car.GetComponent<Collider>() ?? car.AddComponent<BoxCollider>();
		bay.SendMessage("OnTriggerEnter", c);
		bay.SendMessage("OnTriggerStay", c);
	}

	[Fact]
	public void StoryHoldClockCarKeysParkAndGameOver()
	{
		Launch.MainMenu();
		Launch.LevelMenu();
		Launch.Say("Enter");            // Stage1_1
		RHS_ParkingProcess p = Launch.PassStory();
		Assert.Equal("Stage1_1", RHS_GlobalProcess.g_LevelName);

		// The clock runs on the HUD: 3:00, then 2:58.
		Assert.Equal("whiteTimeTexture_0", ClockDigit(p));
		Engine.RunFor(2f);
		Assert.Equal("whiteTimeTexture_8", ClockDigit(p));

		// The first car comes through the gate and is driven by the launcher's keys.
		GameObject car = RHS_ParkingProcess.controlCar;
		Assert.NotNull(car);
		Assert.Equal(car.transform, RHS_ArrowProcess.target);
		Assert.StartsWith("Game", car.name);
		Vector3 start = car.transform.position;
		Launch.Say("Up");
		Engine.RunFor(1f);
		RHS_CarControl cc = car.GetComponent<RHS_CarControl>();
		Assert.Equal(1, cc.getCarSpeedState());
		Assert.True(car.transform.position.x > start.x + 1f);
		Launch.Say("Right");
		Engine.RunFor(0.5f);
		Assert.True(car.transform.position.z < start.z);
		Launch.Say("Enter");
		Assert.False(cc.getBodyVisible());

		// A bay around the car reports it inside and headed right; it counts once it stops.
		RHS_ParkSpaceProcess bay = Bay(car.transform.position, 30, 30);
		bay.transform.rotation = Quaternion.Euler(0, car.transform.eulerAngles.y + 90, 0);
		Stay(bay, car);
		Assert.False(cc.isParkOk());
		Launch.Say("Down");                 // off the gas: it rolls to a stop
		Engine.RunFor(3f);
		Assert.Equal(1, RHS_ParkingProcess.curParkCarNum);
		Assert.True(RHS_ParkingProcess.curMoney > 0 && RHS_ParkingProcess.curPleasureValue > 0);
		Assert.True(cc.getBodyVisible());
		Engine.RunFor(4f);
		Assert.NotNull(RHS_ParkingProcess.controlCar);
		Assert.NotEqual(car, RHS_ParkingProcess.controlCar);

		Launch.TimeOut();
		Assert.Equal(180, RHS_ParkingProcess.parkFinishTime);
		Assert.False(p.singlePlayMenu.Find("Gameplay_Menu").gameObject.active);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PauseResumeRestartQuitByKeys()
	{
		Launch.MainMenu();
		RHS_ParkingProcess p = Launch.Level("Stage1_1");
		Launch.Say("Back");
		Assert.True(RHS_ParkingProcess.isGamePause);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(p.pauseMenu.Find("PauseCamera").gameObject.active);
		string digit = ClockDigit(p);
		Engine.RunFor(2f);
		Assert.Equal(digit, ClockDigit(p));
		Launch.Say("Enter");                // resume
		Assert.False(RHS_ParkingProcess.isGamePause);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(p.pauseMenu.Find("PauseCamera").gameObject.active);

		Launch.Say("Back", "Down", "Enter");   // restart
		Engine.Step(2);
		Launch.PassStory();
		Assert.False(RHS_ParkingProcess.isGamePause);

		Launch.Say("Back", "Down", "Down", "Enter");   // quit
		Launch.Until("RHS_MainMenu");
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FinishMenuScoreBadgesSaveAndChoices()
	{
		Launch.MainMenu();
		RHS_ParkingProcess p = Launch.Level("Stage1_1");
		Launch.TimeOut();
		// Nothing parked: the score is 0, one badge, saved as one star; Stage1_2 unlocked and kept.
		Assert.Equal("whiteTimeTexture_0", p.finishMenu.Find("GameFinish_Menu_2/TatolNumber_07").renderer.material.mainTexture.name);
		Assert.True(Shown(p, "GameFinish_Menu_2/Aj_Badge_01"));
		Assert.False(Shown(p, "GameFinish_Menu_2/Aj_Badge_02"));
		Assert.Equal(2, RHS_GlobalProcess.g_LevelState[0]);
		Assert.Equal(0, PlayerPrefs.GetInt("RHS_Level1State", 1));

		// Lite: the highlight starts on Buy; Right twice is Retry.
		Launch.Say("Right", "Right", "Enter");
		Launch.PassStory();
		Launch.TimeOut();
		Launch.Say("Left", "Enter");   // Buy -> Next
		Launch.PassStory();
		Assert.Equal("Stage1_2", RHS_GlobalProcess.g_LevelName);
		Launch.TimeOut();
		Launch.Say("Right", "Enter");  // Main menu
		Launch.Until("RHS_MainMenu");

		Assert.Equal(0, RHS_GlobalProcess.GetLevelState(1, 3));

		// The level menu shows Stage1_2 open with its one star.
		Launch.LevelMenu();
		Launch.Say("Right");
		Transform levels = Launch.Find<RHS_LevelMenuProcess>().levelMenu;
		Assert.False(levels.Find("Aj_Btn_SelectBox_Lock").renderer.enabled);
		Assert.True(levels.Find("Aj_Star_01").renderer.enabled);
		Assert.False(levels.Find("Aj_Star_02").renderer.enabled);
		Assert.Empty(Engine.Exceptions);
	}

	// Keys typed during the hold do nothing; the goal's cars parked at once bring the money to the
	// goal (also where it does not divide by the cars), and the quick clear gets all five badges.
	[Theory]
	[InlineData("Stage1_1", 3, 600)]
	[InlineData("Stage3_1", 6, 1400)]
	public void QuickClearMeetsTheMoneyGoalAndTopsTheBadges(string level, int cars, int money)
	{
		Launch.MainMenu();
		RHS_ParkingProcess p = Launch.Level(level, "Up", "Left", "Back");
		for(int i = 0; i < cars; i++)
		{
			for(int f = 0; f < 300 && !RHS_ParkingProcess.controlCar; f++) Engine.Step();
			GameObject car = RHS_ParkingProcess.controlCar;
			Assert.False(RHS_ParkingProcess.isGamePause || RHS_ParkingProcess.speedKeyDown || RHS_ParkingProcess.angleOff != 0);
			RHS_ParkSpaceProcess bay = Bay(car.transform.position, 3, 3);
			bay.transform.rotation = Quaternion.Euler(0, car.transform.eulerAngles.y + 90, 0);
			Stay(bay, car);
			Engine.Step(2);
		}
		Assert.Equal(money, RHS_ParkingProcess.curMoney);
		Assert.True(RHS_ParkingProcess.isGameOver);
		Engine.RunFor(3f);
		Assert.True(Shown(p, "GameFinish_Menu_2/Aj_Badge_05"));
	}

	[Fact]
	public void LiteStopsAfterStage1_4AndEndingAfterStage5_2()
	{
		Launch.MainMenu();
		Launch.Level("Stage1_4");
		Launch.TimeOut();
		Launch.Say("Left", "Enter");   // Next in the lite version does nothing
		Engine.RunFor(1f);
		Assert.Equal("RHS_Parking", Application.loadedLevelName);
		Assert.Equal("Stage1_4", RHS_GlobalProcess.g_LevelName);

		Launch.Level("Stage5_2");
		Launch.TimeOut();
		Launch.Say("Left", "Enter");
		Launch.Until("RHS_EndingMenu");
		Engine.Step(2);
		int lines = ((System.Collections.ArrayList)RHS_StoryTextData.g_StoryMap["StageEnding"]).Count;
		for(int i = 0; i < lines - 1; i++) Launch.Say("Enter");
		Assert.Equal("RHS_EndingMenu", Application.loadedLevelName);
		Launch.Say("Enter");
		Launch.Until("RHS_MainMenu");
		Assert.Empty(Engine.Exceptions);
	}

	// The bay: all four corners strictly inside and the car's nose (right axis) within 90 degrees
	// of the bay's forward makes it ready; wrong heading is a park error that holds the bay
	// (yellow); a corner out frees it.
	[Theory]
	[InlineData(0f, 0f, -90f, true, false)]    // inside, nose along the bay
	[InlineData(0f, 0f, 90f, false, true)]     // inside, facing out of the bay
	[InlineData(3f, 0f, -90f, false, false)]   // corners past the bay's edge
	[InlineData(0f, 1f, -90f, false, false)]   // corners exactly on the edge are not inside
	public void Bay_CornersAndHeading(float dx, float dz, float yaw, bool ready, bool error)
	{
		Launch.Fresh();
		RHS_ParkSpaceProcess bay = Bay(Vector3.zero, 3f, 2f);
		GameObject car = new GameObject("GameCar10");
		car.transform.position = new Vector3(dx, 0, dz);
		car.transform.rotation = Quaternion.Euler(0, yaw, 0);
		RHS_CarControl cc = car.AddComponent<RHS_CarControl>();
		Stay(bay, car);
		Assert.Equal(ready, cc.isParkOk());
		Assert.Equal(error, cc.isParkError());
		Engine.Step();
		Color c = bay.renderer.material.color;
		Assert.Equal(ready ? Color.red : error ? Color.yellow : Color.green, c);
	}

	// The finish menu's badges: one below 15000, one more per 5000, five from 30000; the badge
	// count is saved as the level's stars (state = badges + 1).
	[Theory]
	[InlineData(14999, 1)]
	[InlineData(15000, 2)]
	[InlineData(20000, 3)]
	[InlineData(25000, 4)]
	[InlineData(30000, 5)]
	public void Finish_BadgeThresholds(int score, int badges)
	{
		Launch.Logo();
		RHS_GlobalProcess.g_StageIndex = 1; RHS_GlobalProcess.g_LevelIndex = 1;
		GameObject menu = Engine.Placeholder("finishMenu");
		RHS_SingleFinishMenuProcess f = menu.AddComponent<RHS_SingleFinishMenuProcess>();
		Engine.Step();
		f.setSingleFinishMenuActive(true);
		f.setScoreMenu(score);
		Engine.RunFor(1f);
		for(int i = 1; i <= 5; i++)
			Assert.Equal(i <= badges, menu.transform.Find("GameFinish_Menu_2/Aj_Badge_0" + i).renderer.enabled);
		Assert.Equal(badges + 1, RHS_GlobalProcess.g_LevelState[0]);
	}
}
