// The one start for all tests: a new run of the game on a fresh engine, from its logo scene with
// typed launcher lines, and the ways through the menus and a level that a player takes.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Launch
{
	public const string Phone = "DevList\t0\tType:Phone";	// the launcher pairs a phone as player 1
	static string sSaves;

	// The tests' data folder: its MessageServer.txt points at a message server of their own that holds
	// no message, so that no other program on the machine reaches the main menu. A test may set Data.
	public static readonly string QuietData = Path.Combine(Path.GetTempPath(), "rhs-data-" + Guid.NewGuid().ToString("N"));
	static readonly MessageServer sQuiet = Serve(QuietData, 0);
	public static string Data = QuietData;

	// The game's statics as the process starts with them: taken when Launch is first used, which
	// every test that runs the game does before anything else.
	static readonly (FieldInfo Field, object Value)[] sStatics = typeof(RHS_GlobalProcess).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, Copy(f.GetValue(null)))).ToArray();

	// A collection copied, so that the first values stay as they were.
	static object Copy(object v)
	{
		if(v is ICloneable c) return c.Clone();
		return v is IList ? Activator.CreateInstance(v.GetType(), v) : v;
	}

	// A message server of the tests' own on a free port, holding a message of that status, and the
	// folder's MessageServer.txt pointing at it.
	public static MessageServer Serve(string folder, int status = 1)
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		var server = new MessageServer(port, folder) { Status = status };
		server.Start();
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "MessageServer.txt"), server.Url + "\n");
		return server;
	}

	// A new run, no scene yet: fresh engine, scene table, launcher, touch device and saves folder
	// (restart: the last run's saves), and the game's statics, which outlive Engine.Reset, as a new
	// process has them.
	public static void Fresh(bool restart = false)
	{
		Engine.Reset(); Scenes.Register(); LauncherPort.Reset(); TouchDevice.Reset();
		Engine.FrameTime = 1f / 30f;
		foreach(var s in sStatics) s.Field.SetValue(null, Copy(s.Value));
		AchievementManager.AchievementList = AchievementUtility.LoadTable();	// its entries change in place
		RHS_GlobalProcess.g_ModuleVerson = 0;	// the lite version, as MDefineCenter sets it, also for scenes loaded directly
		if(!restart || sSaves == null) sSaves = Path.Combine(Path.GetTempPath(), "rhs-test-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = sSaves;
		Application.dataPath = Data;
	}

	// A new run from the logo scene; before: what is set or saved before the game starts.
	public static void Logo(bool restart = false, Action before = null)
	{
		Fresh(restart);
		before?.Invoke();
		Engine.LoadScene("RHS_LogoMenu");
		Engine.Step(20);
	}

	// Lines from the launcher for player 1, a few frames each.
	public static void Say(params string[] lines)
	{
		foreach(string line in lines) { LauncherPort.Feed(1, line); Engine.Step(8); }
	}

	// Frames until that scene is loaded, then past its fade-in.
	public static void Until(string scene)
	{
		for(int i = 0; i < 900 && Application.loadedLevelName != scene; i++) Engine.Step();
		Assert.Equal(scene, Application.loadedLevelName);
		Engine.RunFor(1.2f);
	}

	// The main menu's start item, after a logo in which the launcher paired a phone, then gave these lines.
	public static void MainMenu(params string[] lines) { MainMenu(false, null, lines); }

	public static void MainMenu(bool restart, Action before, params string[] lines)
	{
		Logo(restart, before);
		Say(Phone); Say(lines);
		Until("RHS_MainMenu");
	}

	// From the main menu's start item: Arcade.
	public static void ControlMenu() { Say("Enter", "Enter"); Until("RHS_ControlMenu"); }

	// On with motion control (the phone).
	public static void StageMenu() { ControlMenu(); Say("Enter"); Until("RHS_StageMenu"); }

	// On to the first stage's level menu.
	public static void LevelMenu() { StageMenu(); Say("Enter"); Until("RHS_LevelMenu"); }

	// A level started as the level menu starts it, past its story; hold: lines typed during the hold.
	public static RHS_ParkingProcess Level(string level, params string[] hold)
	{
		RHS_GlobalProcess.g_StageIndex = level[5] - '0';
		RHS_GlobalProcess.g_LevelIndex = level[7] - '0';
		RHS_GlobalProcess.g_LevelName = level;
		RHS_GlobalProcess.LoadGameLevel();
		return PassStory(hold);
	}

	// Enter through the story, then the 3-second loading hold starts the game.
	public static RHS_ParkingProcess PassStory(params string[] hold)
	{
		Until("RHS_Parking");
		for(int i = 0; i < 30 && RHS_LoadingProcess.g_LoadState == RHS_LoadState.LoadIng; i++) Say("Enter");
		Assert.Equal(RHS_LoadState.LoadEnd, RHS_LoadingProcess.g_LoadState);
		Assert.False(RHS_ParkingProcess.CallGameStart);
		Say(hold);
		Engine.RunFor(3.2f);
		Assert.True(RHS_ParkingProcess.CallGameStart);
		Assert.False(RHS_LoadingProcess.IsLoading());
		return Find<RHS_ParkingProcess>();
	}

	// Runs the level's clock out with long frames; the finish menu rolls.
	public static void TimeOut()
	{
		Engine.FrameTime = 0.5f;
		for(int i = 0; i < 800 && !RHS_ParkingProcess.isGameOver; i++) Engine.Step();
		Engine.FrameTime = 1f / 30f;
		Assert.True(RHS_ParkingProcess.isGameOver);
		Engine.RunFor(2f);
	}

	public static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	// What the game sent the launcher, and whether player 1's line got that message.
	public static string[] Sent() { return LauncherPort.Sent.Select(s => s.Msg).ToArray(); }

	public static bool Sent(string msg) { return LauncherPort.Sent.Contains((1, msg)); }
}
