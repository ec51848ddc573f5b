// Server message: the main menu checks the stand-in message server that MessageServer.txt
// points at, downloads and caches the picture, shows it, and X asks the launcher to switch game.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerMessageTests : IDisposable
{
	readonly string mDir = Path.Combine(Path.GetTempPath(), "rhs-msg-" + Guid.NewGuid().ToString("N"));
	readonly MessageServer mServer;
	readonly byte[] mPicture = new Texture2D(8, 4).EncodeToPNG();

	public ServerMessageTests()
	{
		Directory.CreateDirectory(mDir);
		File.WriteAllBytes(Path.Combine(mDir, "news.png"), mPicture);
		mServer = Launch.Serve(mDir);
		mServer.Version = 3; mServer.FileName = "news.png"; mServer.Command = "SwitchGame\t160";
		Launch.Data = mDir;
	}

	public void Dispose()
	{
		mServer.Stop();
		Launch.Data = Launch.QuietData;
	}

	static object Get(Type t, string field)
	{
		return t.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
	}

	// Frames in real time until the download ends (or 2 s), then past the 1 s before it shows.
	static void WaitDownload(Func<bool> done)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while(clock.ElapsedMilliseconds < 2000 && !done()) { Engine.Step(); Thread.Sleep(10); }
		Engine.RunFor(1.2f);
	}

	[Fact]
	public void CheckDownloadCacheShowAndSwitchGame()
	{
		Launch.MainMenu();
		WaitDownload(() => SytaVanDownload.IsFinish);
		Assert.StartsWith("CMD=Check", mServer.LastRequest, StringComparison.OrdinalIgnoreCase);
		Assert.True(SytaVanManager.IsEnable && SytaVanDownload.IsFinish);
		Assert.Equal(8, SytaVanDownload.MsgTexture.width);
		Assert.Equal(mPicture, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "download", "news.png")));

		// X sends the message's command; the launcher's 0 closes the game.
		Launch.Say("X");
		Assert.True(Launch.Sent("SwitchGame\t160"));
		Launch.Say("SwitchGameResult:0");
		Assert.True(Launch.Sent("CloseGame"));
		Assert.False(SytaVanManager.IsEnable);
		Engine.RunFor(1.5f);
		Assert.True(Engine.HasQuit);

		// A second run with the same version reads the cached picture, not the server's new one.
		File.WriteAllBytes(Path.Combine(mDir, "news.png"), new Texture2D(16, 2).EncodeToPNG());
		Launch.MainMenu(true, null);
		WaitDownload(() => SytaVanDownload.IsFinish);
		Assert.Equal(8, SytaVanDownload.MsgTexture.width);
		Assert.Equal("SwitchGame\t160", SytaVanDownload.Command);
	}

	// The launcher's answer to X: -1 (cancel) leaves the game as 0 does; -3 (game not supported) and
	// -4 (needs download) show their notice; with none in 2 s, or another answer, the message waits
	// again. Back closes it.
	[Theory]
	[InlineData("-1", -1)]
	[InlineData("-3", 2)]
	[InlineData("-4", 1)]
	[InlineData(null, 0)]
	[InlineData("-2", 0)]
	public void SwitchGameAnswers(string answer, int notice)
	{
		Launch.MainMenu();
		WaitDownload(() => SytaVanDownload.IsFinish);
		Launch.Say("X");
		if(answer != null) Launch.Say("SwitchGameResult:" + answer);
		else Engine.RunFor(2.5f);
		Engine.Step(2);
		Assert.Equal(notice < 0, Launch.Sent("CloseGame"));
		if(notice < 0)
		{
			Assert.False(SytaVanManager.IsEnable);
			return;
		}
		Assert.Equal(notice > 0, (bool)Get(typeof(SytaVanManager), "IsDisplayMessage"));
		if(notice > 0)
		{
			FieldInfo text = typeof(SytaVanManager).GetField("mShowText", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo warning = typeof(SytaVanManager).GetField("mWarningText" + notice, BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(warning.GetValue(SytaVanManager.Me), text.GetValue(SytaVanManager.Me));
		}
		Launch.Say("Back");
		Engine.RunFor(1.2f);
		Assert.False(SytaVanManager.IsEnable);
		Launch.Say("Enter");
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
		Launch.MainMenu();
		WaitDownload(() => (int)Get(typeof(SytaVanDownload), "mNewVersion") != -1 && error == 0);
		Assert.False(SytaVanDownload.IsFinish);
		Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "download")));
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "news.png")));
		Launch.Say("Enter");
		Assert.Equal(RHS_MainMenuState.MainMenu_Lite, RHS_MainMenuProcess.g_MenuState);
	}
}
