// Server message (J17): the main menu checks the stand-in message server that MessageServer.txt
// points at, downloads and caches the picture, shows it, and X asks the launcher to switch game.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerMessageTests : IDisposable
{
	readonly string mDataPath = Application.dataPath;
	readonly string mDir = Path.Combine(Path.GetTempPath(), "rhs-msg-" + Guid.NewGuid().ToString("N"));
	readonly MessageServer mServer;
	readonly byte[] mPicture = new Texture2D(8, 4).EncodeToPNG();

	public ServerMessageTests()
	{
		Directory.CreateDirectory(mDir);
		File.WriteAllBytes(Path.Combine(mDir, "news.png"), mPicture);
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		mServer = new MessageServer(port, mDir) { Version = 3, FileName = "news.png", Command = "SwitchGame\t160" };
		mServer.Start();
		// The setting in the data folder points ServerUrl at the stand-in.
		Application.dataPath = mDir;
		File.WriteAllText(Path.Combine(mDir, "MessageServer.txt"), mServer.Url + "\n");
		Application.persistentDataPath = Path.Combine(mDir, "save");
	}

	public void Dispose()
	{
		mServer.Stop();
		Application.dataPath = mDataPath;
		ResetStatics();
	}

	static void Set(Type t, string field, object value)
	{
		t.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	static object Get(Type t, string field)
	{
		return t.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
	}

	// A new run of the game: its statics as a fresh process has them.
	static void ResetStatics()
	{
		Set(typeof(SytaVanManager), "IsEnable", false);
		Set(typeof(SytaVanManager), "IsSwitchGame", false);
		Set(typeof(SytaVanManager), "IsDisplayMessage", false);
		Set(typeof(SytaVanManager), "WaitSwitchGame", false);
		Set(typeof(SytaVanManager), "mFirstShow", false);
		Set(typeof(SytaVanDownload), "IsFinish", false);
		Set(typeof(SytaVanDownload), "mNewVersion", -1);
		Set(typeof(SytaVanDownload), "MsgTexture", null);
		RHS_GlobalProcess.sSwitchGameResultMessage = string.Empty;
		RHS_GlobalProcess.g_ExitTime = 0;
		RHS_MainMenuProcess.g_MenuState = RHS_MainMenuState.MainMenu_Start;
	}

	// From the logo with a phone to the main menu, whose entry asks the server.
	static void ToMainMenu()
	{
		ResetStatics();
		Engine.Reset(); Scenes.Register(); LauncherPort.Reset();
		Engine.LoadScene("RHS_LogoMenu");
		Engine.Step(5);
		LauncherPort.Feed(1, "DevList\t0\tType:Phone");
		for(int i = 0; i < 900 && Application.loadedLevelName != "RHS_MainMenu"; i++) Engine.Step();
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
	}

	// Frames in real time until the download ends (or 2 s), then past the 1 s before it shows.
	static void WaitDownload(Func<bool> done)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while(clock.ElapsedMilliseconds < 2000 && !done()) { Engine.Step(); Thread.Sleep(10); }
		Engine.RunFor(1.2f);
	}

	static void Say(string line) { LauncherPort.Feed(1, line); Engine.Step(2); }

	static bool Sent(string msg) { return LauncherPort.Sent.Any(s => s.Msg == msg); }

	[Fact]
	public void J17_CheckDownloadCacheShowAndSwitchGame()
	{
		ToMainMenu();
		WaitDownload(() => SytaVanDownload.IsFinish);
		Assert.StartsWith("CMD=Check", mServer.LastRequest, StringComparison.OrdinalIgnoreCase);
		Assert.True(SytaVanManager.IsEnable && SytaVanDownload.IsFinish);
		Assert.Equal(8, SytaVanDownload.MsgTexture.width);
		Assert.Equal(mPicture, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "download", "news.png")));

		// X sends the message's command; the launcher's 0 closes the game.
		Say("X");
		Assert.True(Sent("SwitchGame\t160"));
		Say("SwitchGameResult:0");
		Assert.True(Sent("CloseGame"));
		Assert.False(SytaVanManager.IsEnable);
		Engine.RunFor(1.5f);
		Assert.True(Engine.HasQuit);

		// A second run with the same version reads the cached picture, not the server's new one.
		File.WriteAllBytes(Path.Combine(mDir, "news.png"), new Texture2D(16, 2).EncodeToPNG());
		ToMainMenu();
		WaitDownload(() => SytaVanDownload.IsFinish);
		Assert.Equal(8, SytaVanDownload.MsgTexture.width);
		Assert.Equal("SwitchGame\t160", SytaVanDownload.Command);
	}

	[Theory]
	[InlineData("-1", 0)]
	[InlineData("-3", 2)]
	[InlineData("-4", 1)]
	public void SwitchGameAnswers(string answer, int notice)
	{
		ToMainMenu();
		WaitDownload(() => SytaVanDownload.IsFinish);
		Say("X");
		Say("SwitchGameResult:" + answer);
		Engine.Step(2);
		if(notice == 0)
		{
			// Cancel leaves the game too.
			Assert.True(Sent("CloseGame"));
			Assert.False(SytaVanManager.IsEnable);
			return;
		}
		// -3 (game not supported) and -4 (needs download) show their notice; Back closes the message.
		Assert.False(Sent("CloseGame"));
		Assert.True((bool)Get(typeof(SytaVanManager), "IsDisplayMessage"));
		FieldInfo text = typeof(SytaVanManager).GetField("mShowText", BindingFlags.Instance | BindingFlags.NonPublic);
		FieldInfo warning = typeof(SytaVanManager).GetField("mWarningText" + notice, BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(warning.GetValue(SytaVanManager.Me), text.GetValue(SytaVanManager.Me));
		Say("Back");
		Engine.RunFor(1.2f);
		Assert.False(SytaVanManager.IsEnable);
		Say("Enter");
		Assert.Equal(RHS_MainMenuState.MainMenu_Lite, RHS_MainMenuProcess.g_MenuState);
	}

	// No message, a file name that leaves the download folder, a server error: nothing is fetched or
	// shown, and the menu keeps its keys.
	[Theory]
	[InlineData(0, "news.png", 0)]
	[InlineData(1, "../news.png", 0)]
	[InlineData(1, "news.png", 500)]
	public void NothingShownWhenTheAnswerIsRefused(int status, string file, int error)
	{
		mServer.Status = status; mServer.FileName = file; mServer.ErrorCode = error;
		ToMainMenu();
		WaitDownload(() => (int)Get(typeof(SytaVanDownload), "mNewVersion") != -1 && error == 0);
		Assert.False(SytaVanDownload.IsFinish);
		Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "download")));
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "news.png")));
		Say("Enter");
		Assert.Equal(RHS_MainMenuState.MainMenu_Lite, RHS_MainMenuProcess.g_MenuState);
	}
}
