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
		// After the launcher wait, device lines keep Devices current here and reach no menu.
		while(msg != null && !RHS_GlobalProcess.g_IsWaitInfo && ReadDeviceMsg(msg)) msg = LauncherPort.Receive(player);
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

	/// <summary>
	/// Applies a DevList or Dev line from the launcher to Devices and the QR text; false for any
	/// other line.
	/// </summary>
	public static bool ReadDeviceMsg(string data)
	{
		// A NUL-padded line is cut at its first NUL, as the launcher wait cuts it.
		if( data.IndexOf('\0') > 0 )
		{
			data	= data.Substring(0, data.IndexOf('\0') );
		}
		string	[]Datas			=	data.Split("\t"[0]);
		if(Datas[0] == "DevList")
		{
			// DevList needs at least three tab fields; a second field of "1" means nothing is set.
			// The first device is enabled from the first line, its type read before any newline, and
			// a second line, if any, sets the second device.
			if(Datas.Length<=2) return true;
			if(Datas[1]=="1"){return true;}
			RHS_GameFifo.Devices[0].Status	=	enumDeviceStatus.Enable;
			if(Datas[2].Split("\n\r"[0])[0] == "Type:Phone")
			{
				RHS_GameFifo.Devices[0].Type	=	enumDeviceType.Ipad;
			}
	
			// The split is redone on the whole message by newline; the part after the first
			// newline describes the second device.
			Datas			=	data.Split("\n\r"[0]);
			if(Datas.Length>1)
			{
				Debug.Log("Datas[1]= "+Datas[1]);
				Datas			=	Datas[1].Split("\t"[0]);
				RHS_GameFifo.Devices[1].Status	=	enumDeviceStatus.Enable;
				if(Datas.Length>1 && Datas[1] == "Type:Phone")
				{
					RHS_GameFifo.Devices[1].Type	=	enumDeviceType.Ipad;
				}
			}
		}
		else if(Datas[0] == "Dev")
		{
			// Dev messages carry id, key and value; the id is range-checked against Devices so a
			// bad or unparsable id (TryParse leaves 0 on failure) cannot index out of bounds.
			if(Datas.Length<=3) return true;
			int	iDevId			=	-1;
			int.TryParse(Datas[1], out iDevId);
			if(iDevId<0 || iDevId>=RHS_GameFifo.Devices.Length) return true;
			// Stat values: 0 disables the device, 1 and 2 enable it with Connected2 and Connected1
			// respectively; other values are ignored.
			if(Datas[2] == "Stat")
			{
				if(Datas[3] == "0")
				{
					RHS_GameFifo.Devices[iDevId].Status	= enumDeviceStatus.Disable;
					Debug.Log("DALROVIO 274 Disconnect");
				}
				else if(Datas[3] == "1")
				{
					RHS_GameFifo.Devices[iDevId].Status	= enumDeviceStatus.Enable;
					RHS_GameFifo.Devices[iDevId].Ground	= enumDeviceGround.Connected2;
				}
				else if(Datas[3] == "2")
				{
					RHS_GameFifo.Devices[iDevId].Status	= enumDeviceStatus.Enable;
					RHS_GameFifo.Devices[iDevId].Ground	= enumDeviceGround.Connected1;
				}
			}
			else if(Datas[2] == "QRString")
			{
				QRcodeManager._textToEncode	=	Datas[3];
			}
		}
		else
		{
			return false;
		}
		return true;
	}

	/// <summary>Drops what the launcher sent and nobody has read yet.</summary>
	public static void ClearFifoMsg()
	{
		while(GetMsg1P(false) != string.Empty) {}
		while(GetMsg2P(false) != string.Empty) {}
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
