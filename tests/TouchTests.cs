// Touch: touch device reports -> DyInput's touch list -> the game's touch readers.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests
{
	// Feeds one frame's reports and has DyInput read them.
	static void Frame(params string[] reports)
	{
		foreach(string r in reports) TouchDevice.Feed(r);
		DyInput.GetTouch();
	}

	static string Touches()
	{
		var s = new List<string>();
		for(int i = 0; i < DyInput.touchCount(); i++)
		{
			dyTouch t = DyInput.GetTouch(i);
			s.Add(t.fingerId + ":" + t.phase);
		}
		return string.Join(",", s);
	}

	[Fact]
	public void ReportsReachTheTouchListThroughTheMainMenu()
	{
		Launch.MainMenu();                        // the logo's InitGlobal opens the device (Windows player)

		// The main menu asks IsFingerDown every frame, which reads the device.
		TouchDevice.Feed("1;100;200;0;1000");
		Engine.Step();
		dyTouch t = DyInput.GetTouch(0);
		Assert.Equal(dyTouchPhase.Began, t.phase);
		Assert.Equal(new Vector2(100, Screen.height - 200), t.position);
		Assert.Equal(new Vector2(100, Screen.height - 200), (Vector2)RHS_GlobalProcess.GetFingerPosition());

		TouchDevice.Feed("1;130;190;1;1016");
		Engine.Step();
		Assert.Equal(dyTouchPhase.Moved, t.phase);
		Assert.Equal(new Vector2(30, 10), t.deltaPosition);
		Assert.Equal(16f, t.deltaTime);

		Engine.Step();                            // unreported: lifted
		Assert.Equal(dyTouchPhase.Ended, t.phase);
		System.Threading.Thread.Sleep(520);
		Engine.Step();                            // gone 500 ms after it ended
		Assert.Equal(0, DyInput.touchCount());
	}

	// Off the Windows player the touch device is not opened, and the finger is the mouse.
	[Fact]
	public void ElsewhereTheFingerIsTheMouse()
	{
		try
		{
			Launch.MainMenu(false, () => Application.platform = RuntimePlatform.Android);
			Assert.False(DyInput.m_Initialized);
			Input.mousePosition = new Vector3(5, 6, 0);
			Assert.Equal(Input.mousePosition, RHS_GlobalProcess.GetFingerPosition());
		}
		finally { Application.platform = RuntimePlatform.WindowsPlayer; Input.mousePosition = Vector3.zero; }
	}

	static void Open()
	{
		Launch.Fresh();
		DyInput.Init("RushHours");
	}

	[Fact]
	public void ShortReportsAreIgnored()
	{
		Open();
		Frame("1;10;10;0;0");
		Frame("");                                // finger 1 unreported; no new finger
		Assert.Equal("1:Ended", Touches());
	}

	[Fact]
	public void EndedFingerStaysUntilGoneWhileOthersMove()
	{
		Open();
		Frame("1;10;10;0;0", "2;50;50;0;0");
		Frame("1;12;10;3;10", "2;52;50;1;10");    // finger 1 reports its end
		Assert.Equal("1:Ended,2:Moved", Touches());
		Assert.Equal(12f, DyInput.GetTouch(0).position.x);
		Frame("2;54;50;1;20");
		Assert.Equal("1:Ended,2:Moved", Touches());
		System.Threading.Thread.Sleep(520);
		Frame("2;56;50;1;30");                    // finger 1 goes; finger 2 is still the same touch
		Assert.Equal("2:Moved", Touches());
		Assert.Equal(2f, DyInput.GetTouch(0).deltaPosition.x);
	}

	[Fact]
	public void NewFingerBeginsBesideAHeldOne()
	{
		Open();
		Frame("1;10;10;0;0");
		Frame("1;10;10;1;10", "3;70;80;1;10");    // a report of an untracked finger begins it
		Assert.Equal("1:Moved,3:Began", Touches());
		Assert.Equal(new Vector2(70, Screen.height - 80), DyInput.GetTouch(1).position);
	}
}
