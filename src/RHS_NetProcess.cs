/*
 * Holds shared multiplayer state as statics and switches scenes between net main, lobby and room.
 * g_PlayerList maps each NetworkPlayer to a comma-separated info string (name, seat, delay,
 * connected flag, extra data) that the room scene fills in. ParsePlayerList splits those strings
 * into g_NameList and g_SeatList, and GetNetPlayerName reads them at the enumeration position that
 * GetNetPlayerIndex counts.
 */
using UnityEngine;
using System.Collections;

public class RHS_NetProcess : MonoBehaviour 
{	
	public static int g_MaxPlayer = 2;
	public static string g_UserName = "Velnevo Parker ";
	public static string g_RoomName = string.Empty;
	public static string g_SceneName = string.Empty;
	public static string g_PlayerInfo = string.Empty;
	public static Hashtable g_PlayerList = new Hashtable();
	public static int g_SeatIndex = 0;
	
	public static int g_MainPrefix = 1001;
	public static int g_LobbyPrefix = 1002;
	public static int g_RoomPrefix = 1003;
	public static int g_GamePrefix = 1004;
	
	public static ArrayList g_NameList = new ArrayList();
	public static ArrayList g_SeatList = new ArrayList();
	
	void Awake()
	{
		Debug.Log (Network.sendRate);
		Network.sendRate = 10.0F;
		g_PlayerList.Clear();
	}
	
	public static string GetUserName()
	{
		string retName = g_UserName + Network.player.guid.Substring(0, 6);
		
		// Commas become periods because player info strings are split on commas.
		return retName.Replace(",", ".");
	}
	
	public static void CreateGame( string sceneName )
	{
		g_PlayerList.Clear();
		g_RoomName = "RushHours: " + GetUserName();
		g_SceneName = sceneName;
		g_PlayerInfo = GetUserName();
		
		RHS_LoadingProcess.LoadingStart ( true );
		RHS_GlobalProcess.ChangeLevel( "RHS_NetLobby" );
	}
	
	public static void EnterLobby()
	{
		g_PlayerList.Clear();
		g_RoomName = string.Empty;
		g_SceneName = string.Empty;
		
		g_PlayerInfo = GetUserName();
		
		RHS_LoadingProcess.LoadingStart ( true );
		RHS_GlobalProcess.ChangeLevel( "RHS_NetLobby" );
	}
	
	public static void EnterWaitRoom()
	{
		RHS_LoadingProcess.LoadingStart ( true );
		RHS_GlobalProcess.ChangeLevel( "RHS_NetRoom" );
	}

	public static void ReturnNetMain()
	{
		RHS_GlobalProcess.ChangeLevel( "RHS_NetMain" );
	}
	
	public static void ParsePlayerList()
	{
		g_NameList.Clear();
		g_SeatList.Clear();
		
		IDictionaryEnumerator etor = g_PlayerList.GetEnumerator();
		
		while( etor.MoveNext() )
		{
			string[] infoList = etor.Value.ToString().Split(',');
			// An entry gives a name only if it has at least three fields and a seat only if it has
			// at least four; for example, "A,1,0,True,A" splits into five fields and yields both.
			int infoLen = infoList.Length - 2;
			if( infoLen > 0 )
			{	// name
				g_NameList.Add( infoList[0] );
			}
			if( infoLen > 1 )
			{	// seat
				g_SeatList.Add( infoList[1] );
			}
		}
	}
	
	public static int GetNetPlayerIndex( NetworkPlayer player )
	{
		// The result is the player's position in Hashtable enumeration order, or -1 when the
		// player is absent.
		int retIndex = -1;
		
		IDictionaryEnumerator etor = g_PlayerList.GetEnumerator();
		
		while( etor.MoveNext() )
		{
			retIndex ++;
			
			NetworkPlayer player1 = (NetworkPlayer)etor.Key;
			if( player1 == player )
			{
				return retIndex;
			}
		}
		
		return -1;
	}

	public static string GetNetPlayerName( NetworkPlayer player )
	{
		int index = GetNetPlayerIndex( player );
		if( index == -1 )
		{
			// A missing player yields the text "null", not a null reference.
			return "null";
		}
		
		return g_NameList[index].ToString();
	}

}
