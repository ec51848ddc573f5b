// Small services: control menu, loading, offline notice, story text, debug log, quit.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public class ServicesTests
{
	const string Pairing = "http://127.0.0.1/pair?room=4711&key=QK9";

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

	// Arcade in the main menu; the phone stays, or the launcher says it is lost in the control menu.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ControlMenu_MotionNeedsPhone_TouchAlways_QrOfPairingText(bool phone)
	{
		Launch.MainMenu("Dev\t0\tQRString\t" + Pairing);
		Launch.ControlMenu();
		if(!phone) Launch.Say("Dev\t0\tStat\t0");
		Engine.Step();
		Texture shown = Launch.Find<RHS_ControlMenuProcess>().modeMenu.Find("Control menu_111").renderer.material.mainTexture;
		if(phone) Assert.Equal("On line_cn", shown.name);
		else Assert.Equal(Pairing, Decode((Texture2D)shown));

		Launch.Say("Enter");		// motion control
		Assert.False(RHS_GlobalProcess.g_Win8Touch);
		Assert.Equal(phone ? "RHS_StageMenu" : "RHS_ControlMenu", Application.loadedLevelName);
		if(phone) return;
		Launch.Say("Down", "Enter");	// touch control
		Assert.True(RHS_GlobalProcess.g_Win8Touch);
		Assert.Equal("RHS_StageMenu", Application.loadedLevelName);
	}

	// Language 0 adds no suffix to the pictures, and a highlight moving back and forth keeps them.
	[Fact]
	public void ControlMenu_PicturesWithoutLanguageSuffix()
	{
		Launch.MainMenu(false, () => RHS_GlobalProcess.g_Language = 0);
		Launch.ControlMenu();
		Transform menu = Launch.Find<RHS_ControlMenuProcess>().modeMenu;
		System.Func<string> names = () => menu.Find("Button_Somatosensory control").renderer.material.mainTexture.name + "|" + menu.Find("Button_Touch screen control").renderer.material.mainTexture.name;
		string shown = names();
		Launch.Say("Down", "Up", "Down", "Up");
		Assert.Equal(shown, names());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ControlMenu_BackReturnsToMainMenu()
	{
		Launch.MainMenu();
		Launch.ControlMenu();
		Launch.Say("Back");
		Launch.Until("RHS_MainMenu");
	}

	[Fact]
	public void LoadingPicturesByState_HoldStartsTheGame()
	{
		Launch.MainMenu();
		RHS_GlobalProcess.g_StageIndex = 1; RHS_GlobalProcess.g_LevelIndex = 1;
		RHS_GlobalProcess.g_LevelName = "Stage1_1";
		RHS_GlobalProcess.LoadGameLevel();
		Engine.Step();
		Assert.Contains("Loading_Text_01_cn", DrawnNames());
		Assert.Equal("RHS_Parking", Application.loadedLevelName);
		Engine.Step();

		// The story holds the loading screen; its last line ends it and the 3-second hold begins.
		int lines = ((ArrayList)RHS_StoryTextData.g_StoryMap["Stage1_1"]).Count;
		for(int i = 0; i < lines; i++) Launch.Say("Enter");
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
	public void OfflineNotice_LostContactAndQr_EscapeQuits()
	{
		// No phone came during the logo: the notice and the pairing QR code show over the menu, no lost state.
		Launch.Logo();
		Launch.Say("Dev\t0\tQRString\t" + Pairing);
		Launch.Until("RHS_MainMenu");
		Assert.Contains("LostContact_cn", DrawnNames());
		Assert.Equal(0, RHS_OffLine.g_ConnectState);
		Texture2D qr = GUI.Drawn.OfType<Texture2D>().Single(t => t.width == 512);
		Assert.Equal(Pairing, Decode(qr));

		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(Launch.Sent("CloseGame"));
		Engine.RunFor(1f);
		Assert.True(Engine.HasQuit);
	}

	// After the logo the launcher's device lines still rule the notice, and reach no menu as words.
	[Fact]
	public void OfflineNotice_FollowsPlayerOnesPhoneAfterTheLogo()
	{
		Launch.Logo();
		Launch.Until("RHS_MainMenu");
		Launch.Say(Launch.Phone);			// paired only now
		Assert.DoesNotContain("LostContact_cn", DrawnNames());
		Launch.Say("Dev\t0\tStat\t0", "Enter");	// lost: the notice, and the menu refuses Enter
		Assert.Contains("LostContact_cn", DrawnNames());
		Assert.Equal(-1, RHS_OffLine.g_ConnectState);
		Assert.Equal(RHS_MainMenuState.MainMenu_Start, RHS_MainMenuProcess.g_MenuState);
		Launch.Say("Dev\t0\tStat\t1", "Dev\t0\tQRString\tPAIR-X9");
		Assert.DoesNotContain("LostContact_cn", DrawnNames());
		Assert.Equal("PAIR-X9", QRcodeManager._textToEncode);
		Assert.DoesNotContain(LauncherPort.Sent, s => s.Msg.StartsWith("GetRewardPoint"));
		Launch.Say("Enter");
		Assert.Equal(RHS_MainMenuState.MainMenu_Lite, RHS_MainMenuProcess.g_MenuState);
	}

	[Theory]
	[InlineData(1, "这么乱的停车场")]
	[InlineData(0, "What a messy parking lot")]
	public void StoryInTheChosenLanguage_OverItsPicture(int language, string firstLine)
	{
		Launch.MainMenu(false, () => RHS_GlobalProcess.g_Language = language);
		RHS_GlobalProcess.g_LevelName = "Stage1_1";
		RHS_GlobalProcess.LoadGameLevel();
		Engine.Step(2);
		Assert.StartsWith(firstLine, GUI.Drawn.OfType<string>().Single());
		Assert.Contains(RHS_StoryPicData.g_StoryPicMap["Stage1_1"], GUI.Drawn);
		Launch.Say("Enter");
		Assert.Equal(((ArrayList)RHS_StoryTextData.g_StoryMap["Stage1_1"])[1], GUI.Drawn.OfType<string>().Single());
		Assert.Equal(RHS_StoryTextData.g_StoryMap.Keys.Cast<string>().OrderBy(k => k), RHS_StoryPicData.g_StoryPicMap.Keys.Cast<string>().OrderBy(k => k));
	}

	[Fact]
	public void DebugLog_OverlayAndFrameRate()
	{
		Launch.MainMenu();
		Assert.DoesNotContain(GUI.Drawn.OfType<string>(), s => s.StartsWith("FPS"));
		Assert.DoesNotContain(Launch.Phone, GUI.Drawn.OfType<string>());

		MDefineCenter.Instance().mShowTestText = true;
		MDefineCenter.Instance().mShowFPS = true;
		Engine.Step();
		Assert.Contains("FPS: 30.0", GUI.Drawn.OfType<string>());
		Assert.Contains(Launch.Phone, GUI.Drawn.OfType<string>());

		// Only the recent lines are kept, in order.
		for(int i = 0; i < 40; i++) RHS_DebugProcess.AddLog("line " + i);
		Engine.Step();
		Assert.Equal(Enumerable.Range(10, 30).Select(i => "line " + i), GUI.Drawn.OfType<string>().Where(s => s.StartsWith("line ")));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Quit_CloseGameLogoutCounterLogHandedOnConnectionStopped(bool sentLog)
	{
		Launch.MainMenu("UserInfo2\t\tid:q1\tpw\t363\tmac\turl", "GetAchieve\t0", "GetAchieveResult\tStatus:0\tCount:1\tList:0");
		MDefineCenter.Instance().mSentLog = sentLog;
		Launch.Say("Enter", "Down", "Down", "Enter");	// lite menu: Exit
		Engine.RunFor(1f);
		Assert.True(Engine.HasQuit);

		string[] sent = Launch.Sent();
		int close = Array.IndexOf(sent, "CloseGame");
		Assert.True(close >= 0);
		string log = sent.Skip(close).FirstOrDefault(m => m.StartsWith("Log\t"));
		if(sentLog) Assert.Contains(Launch.Phone, log);
		else Assert.Null(log);
		// The line to the launcher is closed: the logout achievement is got but goes nowhere.
		int count = LauncherPort.Sent.Count;
		ArrayList got = AchievementManager.CheckAchievement();
		Assert.Contains(got.Cast<AchievementData>(), a => a.VarName == "logoutgame   1");
		Assert.Equal(count, LauncherPort.Sent.Count);
	}
}
