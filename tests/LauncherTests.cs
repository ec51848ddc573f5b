// The launcher link: the logo scene asks the launcher, and its answers change the game's
// state as RHS_GlobalProcess.updateWaitInfoEvritra reads them; the message rules it rests on.
using System.Linq;
using UnityEngine;
using Xunit;

public class LauncherTests
{
	/// <summary>
	/// Devices is indexed from 0, and these tests read only slots 0 and 1.
	/// </summary>
	static RHS_FifoDevice Dev(int i) { return RHS_GameFifo.Devices[i]; }

	[Fact]
	public void LogoAsksLauncherThenMainMenu()
	{
		Launch.Logo();
		// Before the launcher has answered, slot 0 holds no device.
		Assert.Equal(enumDeviceStatus.NoDevice, Dev(0).Status);
		Launch.Say(Launch.Phone);
		// Compared as a sequence, so these must be the only three messages sent, in this order.
		Assert.Equal(new[] { "GetDevList", "SetAsPlayDev", "GetQRString" }, LauncherPort.Sent.Select(s => s.Msg));
		Assert.Equal(1, RHS_GameFifo.GetScene(1));
		Launch.Until("RHS_MainMenu");
		// Assert.Single requires exactly one object with this name once the main menu is reached.
		Assert.Single(Engine.AllGameObjects(), g => g.name == "RHS_GlobalProcess");
		Assert.Equal(enumDeviceStatus.Connected, Dev(0).Status);
		Assert.Equal(enumDeviceType.Ipad, Dev(0).Type);
		Assert.False(RHS_GlobalProcess.g_IsWaitInfo);
	}

	[Fact]
	public void LauncherAnswersChangeTheGame()
	{
		Launch.Logo();
		// Four answers go in one call: a device list with two Phone entries, device 1 with Stat 0,
		// a QR string, and a Lang line.
		Launch.Say("DevList\t0\tType:Phone\n1\tType:Phone", "Dev\t1\tStat\t0", "Dev\t0\tQRString\tpair-42", "Lang\tLicense");
		Assert.Equal(enumDeviceType.Ipad, Dev(0).Type);
		Assert.Equal(enumDeviceType.Ipad, Dev(1).Type);
		Assert.Equal(enumDeviceStatus.Disconnect, Dev(1).Status);
		Assert.Equal("pair-42", QRcodeManager._textToEncode);
		// The Lang line alone does not lead to asking for the user.
		Assert.DoesNotContain(LauncherPort.Sent, s => s.Msg == "UserInfo2");
		// The licence server refuses: Std reaches the game as Trial, and the game asks for the user.
		Launch.Say("License\tStd");
		Assert.Equal(0, RHS_GlobalProcess.g_ModuleVerson);
		Assert.True(Launch.Sent("UserInfo2"));
		Launch.Say("UserInfo2\t\tid:u7\tpw\t363\tmac\thttp://score");
		Assert.Equal("u7", RHS_GlobalProcess.UserID);
		Assert.Equal("http://score", RHS_GlobalProcess.ScoreUrl);
		Assert.True(Launch.Sent("GetAchieve"));
		// The expected flags {1, 0, 1} make the malformed second entry "0#x" read as 0.
		Launch.Say("GetAchieve\tok", "GetAchieveResult\tStatus:0\tCount:3\tList:1,0#x,1");
		Assert.Equal("ok", RHS_GlobalProcess.sGetAchieveResult);
		Assert.Equal(new[] { 1, 0, 1 }, RHS_GlobalProcess.GetAchieveResultArrayFlag.Take(3));
		Assert.True(AchievementManager.mInitOK);
		Assert.False(RHS_GlobalProcess.g_IsWaitInfo);
	}

	/// <summary>
	/// Stat 1 and 2 connect slot 0 on different grounds, and Stat 0 disconnects it. An unknown
	/// Stat, a missing Stat or device id 2 leaves the slot unchanged. A Pad entry connects slot 0
	/// but sets no ground.
	/// </summary>
	[Theory]
	[InlineData("Dev\t0\tStat\t1", enumDeviceStatus.Connected, enumDeviceGround.Connected2)]
	[InlineData("Dev\t0\tStat\t2", enumDeviceStatus.Connected, enumDeviceGround.Connected1)]
	[InlineData("Dev\t0\tStat\t0", enumDeviceStatus.Disconnect, enumDeviceGround.None)]
	[InlineData("Dev\t0\tStat\t1\0\0junk", enumDeviceStatus.Connected, enumDeviceGround.Connected2)]	// cut at the NUL
	[InlineData("Dev\tx\tStat\t1", enumDeviceStatus.Connected, enumDeviceGround.Connected2)]		// unreadable id is 0
	[InlineData("Dev\t0\tStat\t3", enumDeviceStatus.NoDevice, enumDeviceGround.None)]
	[InlineData("Dev\t0\tStat", enumDeviceStatus.NoDevice, enumDeviceGround.None)]
	[InlineData("Dev\t2\tStat\t1", enumDeviceStatus.NoDevice, enumDeviceGround.None)]
	[InlineData("\0Dev\t0\tStat\t1", enumDeviceStatus.NoDevice, enumDeviceGround.None)]			// NUL first: no cut
	[InlineData("DevList\t0", enumDeviceStatus.NoDevice, enumDeviceGround.None)]
	[InlineData("DevList\t1\tType:Phone", enumDeviceStatus.NoDevice, enumDeviceGround.None)]
	[InlineData("DevList\t0\tType:Pad\0\n1\tType:Phone", enumDeviceStatus.Connected, enumDeviceGround.None)]
	public void DeviceMessageRules(string msg, enumDeviceStatus status, enumDeviceGround ground)
	{
		Launch.Logo();
		Launch.Say(msg);
		Assert.Equal(status, Dev(0).Status);
		Assert.Equal(ground, Dev(0).Ground);
		// Type stays None in every row, including the DevList row that connects slot 0.
		Assert.Equal(enumDeviceType.None, Dev(0).Type);
		// No row changes slot 1, not even the DevList row that names entry 1.
		Assert.Equal(enumDeviceStatus.NoDevice, Dev(1).Status);
	}

	/// <summary>
	/// The rows cover a missing List, Status 1, a Status without a value, Count -2, and lines that
	/// end early.
	/// </summary>
	[Theory]
	[InlineData("Lang\tLicense\tStd")]
	[InlineData("UserInfo2\t")]
	[InlineData("GetAchieveResult\tStatus:0\tCount:1")]
	[InlineData("GetAchieveResult\tStatus:1\tCount:1\tList:1")]
	[InlineData("GetAchieveResult\tStatus\tCount:1\tList:1")]
	[InlineData("GetAchieveResult\tStatus:0\tCount:-2\tList:1")]
	[InlineData("GetAchieveResult\tStatus:0\tCount:1\tList")]
	public void ShortOrMalformedAnswersChangeNothing(string msg)
	{
		Launch.Logo();
		// The user is read after Logo, so the assertion compares against whatever the logo scene
		// left.
		string user = RHS_GlobalProcess.UserID;
		Launch.Say(msg);
		Assert.Equal(user, RHS_GlobalProcess.UserID);
		Assert.DoesNotContain(LauncherPort.Sent, s => s.Msg == "UserInfo2" || s.Msg == "GetAchieve");
		// None of these answers ends the wait for launcher information.
		Assert.True(RHS_GlobalProcess.g_IsWaitInfo);
	}

	// A key pressed gives the menu its word: Return is Enter, which opens the main menu's list.
	[Fact]
	public void KeyboardGivesTheMenuWords()
	{
		Launch.MainMenu();
		Input.PressKey(KeyCode.Return);
		Engine.Step(8);
		// Return is read as Enter, which moves the main menu into its MainMenu_Lite state.
		Assert.Equal(RHS_MainMenuState.MainMenu_Lite, RHS_MainMenuProcess.g_MenuState);
	}
}
