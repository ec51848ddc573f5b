using UnityEngine;

public enum enumDeviceStatus
{
	NoDevice	,
	Connected	,
	Disconnect	,
	Enable		= Connected,
	Disable		= Disconnect,
}

public enum enumDeviceType
{
	None	,
	Ipad	,
}

public enum enumDeviceGround
{
	None		,
	Connected1	,
	Connected2	,
}

public struct RHS_FifoDevice
{
	public enumDeviceStatus	Status;
	public enumDeviceType	Type;
	public enumDeviceGround	Ground;
}

/// <summary>
/// The message line to the launcher, one per player ("1P"/"2P" or 1/2). Messages from the launcher
/// are read one per call; with useKeyBoard a key pressed this frame gives the word a menu reads.
/// </summary>
public class RHS_GameFifo
{
	public static RHS_FifoDevice[] Devices = new RHS_FifoDevice[2];

	static int[] mScene = new int[2];
	static bool[] mStopped = new bool[2];

	static KeyCode[] mKeys = { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.Escape, KeyCode.X };
	static string[] mKeyWords = { "Left", "Right", "Up", "Down", "Enter", "Back", "X" };

	/// <summary>Both devices absent, scenes 0, the line open.</summary>
	public static void InitGameFifo()
	{
		Devices = new RHS_FifoDevice[2];
		mScene = new int[2];
		mStopped = new bool[2];
	}

	public static void SendMsg(string msg, string sPlayer)
	{
		SendMsgNew(msg, sPlayer == "2P" ? 2 : 1);
	}

	public static void SendMsgNew(string msg, int player)
	{
		if(mStopped[player - 1]) return;
		LauncherPort.Send(player, msg);
	}

	public static string GetMsg(bool useKeyBoard)
	{
		return GetMsg1P(useKeyBoard);
	}

	public static string GetMsg1P(bool useKeyBoard)
	{
		return GetPlayerMsg(1, useKeyBoard);
	}

	public static string GetMsg2P(bool useKeyBoard)
	{
		return GetPlayerMsg(2, useKeyBoard);
	}

	static string GetPlayerMsg(int player, bool useKeyBoard)
	{
		string msg = mStopped[player - 1] ? null : LauncherPort.Receive(player);
		if(msg != null) return msg;
		if(useKeyBoard)
		{
			for(int i = 0; i < mKeys.Length; i++)
			{
				if(Input.GetKeyDown(mKeys[i])) return mKeyWords[i];
			}
		}
		return string.Empty;
	}

	/// <summary>Drops what the launcher sent and nobody has read yet.</summary>
	public static void ClearFifoMsg()
	{
		while(LauncherPort.Receive(1) != null) {}
		while(LauncherPort.Receive(2) != null) {}
	}

	public static void SetScene(int player, int scene)
	{
		mScene[player - 1] = scene;
	}

	public static int GetScene(int player)
	{
		return mScene[player - 1];
	}

	/// <summary>Closes the player's line: nothing more is sent or read.</summary>
	public static void StopConnect(string sPlayer)
	{
		mStopped[sPlayer == "2P" ? 1 : 0] = true;
	}
}
