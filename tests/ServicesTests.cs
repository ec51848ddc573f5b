// Small services (issue 4): control menu (J5), loading (J9), offline notice (J10), story text (J23),
// debug log (J24), quit (J25); the option volume on the music; QR codes that decode back.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public class ServicesTests
{
	const string Pairing = "http://127.0.0.1/pair?room=4711&key=QK9";

	// Fresh engine and saves; the logo runs with the given launcher lines, then the main menu.
	static void ToMainMenu(params string[] lines)
	{
		Engine.Reset(); Scenes.Register(); LauncherPort.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "rhs-svc-" + Guid.NewGuid().ToString("N"));
		QRcodeManager._textToEncode = string.Empty;
		Engine.LoadScene("RHS_LogoMenu");
		Engine.Step(5);
		foreach(string line in lines) Say(line);
		for(int i = 0; i < 900 && Application.loadedLevelName != "RHS_MainMenu"; i++) Engine.Step();
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
		Engine.RunFor(1.2f);
	}

	static void Say(string line) { LauncherPort.Feed(1, line); Engine.Step(2); }

	static string[] Sent() { return LauncherPort.Sent.Select(s => s.Msg).ToArray(); }

	static string[] DrawnNames()
	{
		return GUI.Drawn.OfType<Texture>().Select(t => t.name).ToArray();
	}

	// Reads a texture's dark and light pixels as a QR code (texture rows count from the bottom).
	static string Decode(Texture2D tex)
	{
		int w = tex.width, h = tex.height;
		byte[] lum = new byte[w * h];
		for(int y = 0; y < h; y++)
			for(int x = 0; x < w; x++)
				lum[y * w + x] = tex.GetPixel(x, h - 1 - y).r < 0.5f ? (byte)0 : (byte)255;
		var bitmap = new BinaryBitmap(new HybridBinarizer(new RGBLuminanceSource(lum, w, h, RGBLuminanceSource.BitmapFormat.Gray8)));
		Result result = new QRCodeReader().decode(bitmap);
		return result == null ? null : result.Text;
	}

	static AudioSource Music()
	{
		return GameObject.Find("RHS_GlobalProcess").GetComponents<AudioSource>().First(s => s.loop);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J5_ControlMenu_MotionNeedsPhone_TouchAlways_QrOfPairingText(bool phone)
	{
		if(phone) ToMainMenu("DevList\t0\tType:Phone", "Dev\t0\tQRString\t" + Pairing);
		else ToMainMenu("Dev\t0\tQRString\t" + Pairing);
		// Nothing in the game opens the control menu; it is started as its scene.
		Engine.LoadScene("RHS_ControlMenu");
		Engine.Step(3);
		Transform state = ((RHS_ControlMenuProcess)UnityEngine.Object.FindObjectOfType(typeof(RHS_ControlMenuProcess))).modeMenu.Find("Control menu_111");
		Texture shown = state.renderer.material.mainTexture;
		if(phone) Assert.Equal("On line_cn", shown.name);
		else Assert.Equal(Pairing, Decode((Texture2D)shown));

		Say("Enter");		// motion control
		Engine.Step(3);
		Assert.Equal(phone ? "RHS_StageMenu" : "RHS_ControlMenu", Application.loadedLevelName);
		if(phone)
		{
			Assert.False(RHS_GlobalProcess.g_Win8Touch);
			return;
		}
		Say("Down");
		Say("Enter");		// touch control
		Engine.Step(3);
		Assert.True(RHS_GlobalProcess.g_Win8Touch);
		Assert.Equal("RHS_StageMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J5_ControlMenu_BackReturnsToMainMenu()
	{
		ToMainMenu("DevList\t0\tType:Phone");
		Engine.LoadScene("RHS_ControlMenu");
		Engine.Step(3);
		Say("Back");
		Engine.Step(3);
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J9_LoadingPicturesByState_HoldStartsTheGame()
	{
		ToMainMenu("DevList\t0\tType:Phone");
		RHS_GlobalProcess.g_StageIndex = 1; RHS_GlobalProcess.g_LevelIndex = 1;
		RHS_GlobalProcess.g_LevelName = "Stage1_1";
		RHS_GlobalProcess.LoadGameLevel();
		Engine.Step();
		Assert.Contains("Loading_Text_01_cn", DrawnNames());
		Assert.Equal("RHS_Parking", Application.loadedLevelName);
		Engine.Step();

		// The story holds the loading screen; its last line ends it and the 3-second hold begins.
		int lines = ((ArrayList)RHS_StoryTextData.g_StoryMap["Stage1_1"]).Count;
		for(int i = 0; i < lines; i++) Say("Enter");
		Assert.Equal(RHS_LoadState.LoadEnd, RHS_LoadingProcess.g_LoadState);
		Assert.Contains("Loading_Text_02_cn", DrawnNames());
		Engine.RunFor(1.6f);
		Assert.Contains("Loading_Text_03_cn", DrawnNames());
		Assert.False(RHS_ParkingProcess.CallGameStart);
		Engine.RunFor(1.5f);
		Assert.True(RHS_ParkingProcess.CallGameStart);
		Assert.Equal(RHS_LoadState.LoadNone, RHS_LoadingProcess.g_LoadState);
		Assert.DoesNotContain("Loading_Text_03_cn", DrawnNames());
	}

	[Fact]
	public void J10_OfflineNotice_LostContactAndQr_EscapeQuits()
	{
		// No phone came during the logo: the notice and the pairing QR code show over the menu.
		ToMainMenu("Dev\t0\tQRString\t" + Pairing);
		Assert.Contains("LostContact_cn", DrawnNames());
		Texture2D qr = GUI.Drawn.OfType<Texture2D>().Single(t => t.width == 512);
		Assert.Equal(Pairing, Decode(qr));

		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.Contains("CloseGame", Sent());
		Engine.RunFor(1f);
		Assert.True(Engine.HasQuit);
	}

	[Theory]
	[InlineData("", false, 0)]							// no phone yet: notice, no lost state
	[InlineData("Dev\t0\tStat\t1", true, 0)]				// phone connected: no notice
	[InlineData("Dev\t0\tStat\t0", false, -1)]			// phone gone: notice, lost state
	public void J10_OfflineNotice_FollowsPlayerOnesPhone(string state, bool connected, int connectState)
	{
		if(state.Length > 0) ToMainMenu("DevList\t0\tType:Phone", state);
		else ToMainMenu();
		Assert.Equal(!connected, DrawnNames().Contains("LostContact_cn"));
		Assert.Equal(connectState, RHS_OffLine.g_ConnectState);
	}

	[Theory]
	[InlineData(1, "这么乱的停车场")]
	[InlineData(0, "What a messy parking lot")]
	[InlineData(2, "What a messy parking lot")]	// only 1 is Chinese
	public void J23_StoryInTheChosenLanguage_OverItsPicture(int language, string firstLine)
	{
		int saved = RHS_GlobalProcess.g_Language;
		RHS_GlobalProcess.g_Language = language;
		try
		{
			ToMainMenu("DevList\t0\tType:Phone");
			RHS_GlobalProcess.g_LevelName = "Stage1_1";
			RHS_GlobalProcess.LoadGameLevel();
			Engine.Step(2);
			Assert.StartsWith(firstLine, GUI.Drawn.OfType<string>().Single());
			Assert.Contains(RHS_StoryPicData.g_StoryPicMap["Stage1_1"], GUI.Drawn);
			Say("Enter");
			Assert.Equal(((ArrayList)RHS_StoryTextData.g_StoryMap["Stage1_1"])[1], GUI.Drawn.OfType<string>().Single());
			Assert.Equal(RHS_StoryTextData.g_StoryMap.Keys.Cast<string>().OrderBy(k => k), RHS_StoryPicData.g_StoryPicMap.Keys.Cast<string>().OrderBy(k => k));
		}
		finally
		{
			RHS_GlobalProcess.g_Language = saved;
		}
	}

	[Fact]
	public void J24_DebugLog_OverlayAndFrameRate()
	{
		ToMainMenu("DevList\t0\tType:Phone");
		Assert.DoesNotContain(GUI.Drawn.OfType<string>(), s => s.StartsWith("FPS"));
		Assert.DoesNotContain("DevList\t0\tType:Phone", GUI.Drawn.OfType<string>());

		MDefineCenter.Instance().mShowTestText = true;
		MDefineCenter.Instance().mShowFPS = true;
		Engine.Step();
		Assert.Contains("FPS: 30.0", GUI.Drawn.OfType<string>());
		Assert.Contains("DevList\t0\tType:Phone", GUI.Drawn.OfType<string>());

		// Only the recent lines are kept, in order.
		for(int i = 0; i < 40; i++) RHS_DebugProcess.AddLog("line " + i);
		Engine.Step();
		Assert.Equal(Enumerable.Range(10, 30).Select(i => "line " + i), GUI.Drawn.OfType<string>().Where(s => s.StartsWith("line ")));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J25_Quit_CloseGameLogoutCounterLogHandedOnConnectionStopped(bool sentLog)
	{
		ToMainMenu("DevList\t0\tType:Phone", "UserInfo2\t\tid:q1\tpw\t363\tmac\turl", "GetAchieve\t0",
			"GetAchieveResult\tStatus:0\tCount:1\tList:0");
		MDefineCenter.Instance().mSentLog = sentLog;
		Say("Enter");
		Engine.RunFor(1.2f);
		foreach(string key in new[] { "Down", "Down", "Enter" }) Say(key);	// lite menu: Exit
		Engine.RunFor(1f);
		Assert.True(Engine.HasQuit);

		string[] sent = Sent();
		int close = Array.IndexOf(sent, "CloseGame");
		Assert.True(close >= 0);
		string log = sent.Skip(close).FirstOrDefault(m => m.StartsWith("Log\t"));
		if(sentLog) Assert.Contains("DevList\t0\tType:Phone", log);
		else Assert.Null(log);
		// The line to the launcher is closed: the logout achievement is got but goes nowhere.
		int count = LauncherPort.Sent.Count;
		ArrayList got = AchievementManager.CheckAchievement();
		Assert.Contains(got.Cast<AchievementData>(), a => a.VarName == "logoutgame   1");
		Assert.Equal(count, LauncherPort.Sent.Count);
	}

	[Fact]
	public void OptionVolume_ReachesTheMusic_SavedAndLoadedAgain()
	{
		ToMainMenu("DevList\t0\tType:Phone");
		float start = RHS_SoundProcess.m_fMusicVolume;
		Assert.Equal(start, Music().volume);
		Say("Enter");
		Engine.RunFor(1.2f);
		foreach(string key in new[] { "Down", "Enter" }) Say(key);	// lite menu: Option
		Engine.RunFor(1.2f);
		Assert.Equal("RHS_OptionMenu", Application.loadedLevelName);
		Say("Right");					// music up
		Assert.Equal(start + 0.1f, Music().volume, 3);
		float sound = RHS_SoundProcess.m_fSoundVolume;
		Say("Down"); Say("Left"); Say("Up");	// sound down; the next move sound plays at it
		Assert.Equal(sound - 0.1f, GameObject.Find("RHS_GlobalProcess").GetComponents<AudioSource>().First(s => !s.loop).volume, 3);
		foreach(string key in new[] { "Up", "Left", "Enter" }) Say(key);	// confirm
		Engine.Step(3);
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);

		// A new run (new statics, the saves read from the file) plays at the saved volumes.
		string saves = Application.persistentDataPath;
		RHS_SoundProcess.m_fMusicVolume = RHS_SoundProcess.m_fDefaultMusicVolume;
		RHS_SoundProcess.m_fSoundVolume = RHS_SoundProcess.m_fDefaultSoundVolume;
		Engine.Reset(); Scenes.Register(); LauncherPort.Reset();
		Application.persistentDataPath = saves + "-again";
		Directory.CreateDirectory(saves + "-again");
		File.Copy(Path.Combine(saves, "PlayerPrefs.txt"), Path.Combine(saves + "-again", "PlayerPrefs.txt"));
		Engine.LoadScene("RHS_LogoMenu");
		Engine.Step(3);
		Assert.Equal(start + 0.1f, RHS_SoundProcess.m_fMusicVolume, 3);
		Assert.Equal(sound - 0.1f, RHS_SoundProcess.m_fSoundVolume, 3);
		for(int i = 0; i < 900 && Application.loadedLevelName != "RHS_MainMenu"; i++) Engine.Step();
		Engine.Step(3);
		Assert.Equal(start + 0.1f, Music().volume, 3);
	}

	[Theory]
	[InlineData("Dev0QR", 512)]
	[InlineData(Pairing, 256)]
	public void QREncode_TextureDecodesBackToTheText(string text, int size)
	{
		Texture2D tex = QRcodeManager.QREncode(text, size, size);
		Assert.Equal(size, tex.width);
		Assert.Equal(text, Decode(tex));
	}
}
