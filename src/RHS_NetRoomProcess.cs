/*
 * Runs the two-player waiting room. The host assigns seats and keeps the player list, each joining
 * client reports its info and a measured round trip, and the host broadcasts the list for everyone
 * to draw in OnGUI. Menu focus moves over menuList from mouse raycasts or FIFO messages. The
 * host's Start sends StartGame to all peers, which stops network traffic and loads the level.
 */
using UnityEngine;
using System.Collections;

public class RHS_NetRoomProcess : MonoBehaviour
{
	public Transform uiCamera;
	public Transform roomMenu;
	public Texture[] stageTextureList;
	public Texture[] levelTextureList;
	public Material startActive;
	public Material startDisActive;
	public GUISkin m_CN_Skin;
	public GUISkin m_JP_Skin;
	
	int menuIndex = 0;
	float lastMoveTime = 0;
	float moveDelayTime = 0;
	/// <summary>
	/// Selectable buttons in focus order: on the host, index 0 is Start and index 1 is Exit, while
	/// a client's only entry is Exit.
	/// </summary>
	ArrayList menuList = new ArrayList();
	GameObject curHilightMenu = null;
	GameObject stageInfoMenu = null;
	GameObject levelInfoMenu = null;
	GameObject nextButtonMenu = null;
	GameObject backButtonMenu = null;
	GameObject startButtonMenu = null;

	/// <summary>
	/// Always set to two entries by InitPlayerList, either of which may be an empty string.
	/// </summary>
	ArrayList mPlayerInfoList = new ArrayList();
	ArrayList mServerIDList = new ArrayList();
	ArrayList mServerInfoList = new ArrayList();
	/// <summary>
	/// Host-only seat table keyed by the seat number as a string; each value is the occupant's
	/// NetworkPlayer text, or "-1" when the seat is free.
	/// </summary>
	Hashtable mServerSeatMap = new Hashtable();
	float mLastRequestTime = 0;
	float mRequestDelayTime = 8.0f;
	
	// time delay
	float mStartLagTime = 0;
	float mNetDelayTime = 0;
		
	void Awake()
	{
		// initMenu reads Network.isServer and Network.isClient, so the connection must already
		// exist when this scene loads.
		RHS_GlobalProcess.InitGlobal();
		initMenu ();
	}

	// Use this for initialization
	void Start () 
	{
		RHS_SoundProcess.PlayMusic("AJM001");
		RHS_GlobalProcess.SetFifoScene(1, 1);
		RHS_GlobalProcess.ClearFifoMessage();

		RHS_NetProcess.g_PlayerList.Clear();
		mPlayerInfoList.Clear();
		mServerIDList.Clear();
		mServerInfoList.Clear();
		mServerSeatMap.Clear();
		mLastRequestTime = Time.timeSinceLevelLoad;

		// Re-enables incoming messages and sending on group 0, which StartGame switches off before
		// leaving for the level.
		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);
		
		RHS_NetProcess.g_SeatIndex = 0;
		
		if( Network.isServer )
		{	// server
			// init seat map
			RHS_NetProcess.g_SeatIndex = 1;
			// The host always takes seat 1 and leaves seat 2 marked free for OnPlayerConnected.
			mServerSeatMap["1"] = Network.player.ToString();
			mServerSeatMap["2"] = "-1";
			
			string myInfo = string.Empty;
			myInfo += RHS_NetProcess.GetUserName() + ",";
			myInfo += RHS_NetProcess.g_SeatIndex.ToString() + ",";
			myInfo += "0,True,";
			myInfo += RHS_NetProcess.g_PlayerInfo;
			
            RHS_NetProcess.g_PlayerList[ Network.player ] = myInfo;
			mPlayerInfoList.Add( myInfo );
			
			// Buffered, so clients that join later still receive the scene name.
			networkView.RPC( "InitRoomInfo", RPCMode.AllBuffered, RHS_NetProcess.g_SceneName );
		}

		RHS_LoadingProcess.LoadingClear();
	}
	
	void initMenu()
	{
		menuList.Clear();
		
		if( Network.isServer )
		{
			menuList.Add( roomMenu.Find( "MultiRoom_Btn_Start_Seclect" ).gameObject );
			menuList.Add( roomMenu.Find( "MultiRoom_Btn_Exitroom_Seclect" ).gameObject );
			
			startButtonMenu = roomMenu.Find( "MultiRoom_Btn_Start" ).gameObject;
		}
		else if( Network.isClient )
		{
			menuList.Add( roomMenu.Find( "MultiRoom_Btn_Exitroom_Seclect" ).gameObject );
			
			roomMenu.Find( "MultiRoom_Btn_Start" ).gameObject.active = false;
			roomMenu.Find( "MultiRoom_Btn_Start_Seclect" ).gameObject.active = false;
		}
		
		nextButtonMenu = roomMenu.Find( "Next" ).gameObject;
		backButtonMenu = roomMenu.Find( "Back" ).gameObject;
		
		// info
		stageInfoMenu = roomMenu.Find("MultiRoom_Mark").gameObject;
		levelInfoMenu = roomMenu.Find("MultiRoom_Level").gameObject;
	
		menuIndex = 0;
		curHilightMenu = menuList[menuIndex] as GameObject;
		notifyMenuState( curHilightMenu, RHS_MenuState.Render, 0, false );
	}
	
	//===============================================================================
	//	GUI
	//===============================================================================
	void OnGUI()
	{
		if( RHS_LoadingProcess.IsLoading () )
		{
			return;
		}

		GUI.depth = 2;
		
		// Layout is in hundredths of the screen: at 1280x720 the list starts at x 627.2, y 216,
		// with rows 640 wide and 86.4 tall.
		float AverageWidth = Screen.width / 100f;
		float AverageHeight = Screen.height / 100f;
		
		float startX1 = AverageWidth * 49;
		float startY1 = AverageHeight * 30;

		float labelWidth = AverageWidth * 50;
		float rowHeight = AverageHeight * 12;

		if( RHS_GlobalProcess.g_Language == 1 || RHS_GlobalProcess.g_Language == 2 )
		{
			GUI.skin = m_CN_Skin;
		}
		else
		{
			GUI.skin = m_JP_Skin;
		}

		for( int i = 0; i < mPlayerInfoList.Count; i++ )
		{
			string info = mPlayerInfoList[i].ToString();
			// Empty strings pad unfilled seats and draw nothing; a filled entry shows fields 0 and
			// 2, as in "1 : name 35ms".
			if( info != string.Empty )
			{
				string[] infoList = info.Split(',');
				string name = infoList[0];
				string delay = infoList[2];
				GUI.Label( new Rect( startX1, startY1 + i * rowHeight, labelWidth, rowHeight),
				(i + 1).ToString() + " : " + name + " " + delay + "ms");
			}
		}
	}
	
	void Update()
	{
		if( RHS_LoadingProcess.IsLoading () )
		{
			return;
		}
		
		// Mouse picking runs only on Android or when the cursor is shown, while FIFO messages are
		// polled every frame.
		if( RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor )
		{
			checkPadInput();
		}
		
		checkFifoMenu();
		
		if( Network.isServer )
		{
			// The Start button's material shows whether the room is full, and onMenuSelect checks
			// the same count before starting.
			if( RHS_NetProcess.g_PlayerList.Count >= RHS_NetProcess.g_MaxPlayer )
			{
				startButtonMenu.renderer.material = startActive;
			}
			else
			{
				startButtonMenu.renderer.material = startDisActive;	
			}
		}
		
		if( Network.isClient && Time.timeSinceLevelLoad - mLastRequestTime >= mRequestDelayTime )
		{
			mLastRequestTime = Time.timeSinceLevelLoad;
		}
	}
	
	
	//====================================================================
	//	push button
	//====================================================================
	void onMenuMove( int row )
	{
		// lastMoveTime holds the earliest time of the next move; with moveDelayTime at 0, no move
		// is held back.
		if( Time.time < lastMoveTime )
			return;
	
		lastMoveTime = Time.time + moveDelayTime;

		RHS_SoundProcess.PlaySound("AJS003");
		
		if( menuList.Count == 0 )
			return;
		
		// Moves wrap around, because C# % keeps the sign. With two entries, row 1 from index 1
		// gives newIndex 2 and lands on 0, and row -1 from index 0 gives -1 and lands on 1.
		int step = row % menuList.Count;
		int newIndex = menuIndex + step;
		
		if( newIndex < 0 )
			menuIndex += step + menuList.Count;
		else if( newIndex > menuList.Count-1 )
			menuIndex += (step - menuList.Count);
		else
			menuIndex = newIndex;
		
		GameObject curMenu = menuList[menuIndex] as GameObject;
		notifyMenuState( curHilightMenu, RHS_MenuState.NoRender, 0, false );
		notifyMenuState( curMenu, RHS_MenuState.Render, 0, false );
		
		curHilightMenu = curMenu;
	}
	
	//===============================================================================
	//	Control
	//===============================================================================
	void checkPadInput()
	{		
		if( !uiCamera ) return;
		
		if( Input.GetMouseButtonDown(0) )
		{
			Ray r = uiCamera.camera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;
			if( Physics.Raycast( r, out hit, Mathf.Infinity ) )
			{
				GameObject hitMenu = hit.transform.gameObject;
				if( hitMenu == nextButtonMenu )
				{
					onMenuSelect();
				}
				else if( hitMenu == backButtonMenu )
				{
					onMenuEsc();
				}
				else
				{
					// A first click on a button only moves the highlight to it; clicking the
					// highlighted button selects it.
					if( curHilightMenu != hitMenu )
					{
						moveToMenu( hitMenu );
					}
					else
					{
						onMenuSelect();
					}
				}
			}
		}
	}
	
	void checkFifoMenu()
	{
		// Matching is by substring and runs in this order, so only the first listed word found
		// acts. Left and Up step -1, and Right and Down step +1.
		string fifoMsg = RHS_GlobalProcess.GetFifoMsg( true );
		
		if( fifoMsg.IndexOf( "Left" ) >= 0 )
		{
			onMenuMove(-1);
		}
		else if( fifoMsg.IndexOf( "Right" ) >= 0 )
		{
			onMenuMove( 1 );
		}
		else if( fifoMsg.IndexOf( "Up" ) >= 0 )
		{
			onMenuMove (-1);
		}
		else if( fifoMsg.IndexOf( "Down" ) >= 0 )
        {
			onMenuMove (1);
        }
		else if( fifoMsg.IndexOf( "Back" ) >= 0 )
		{
			onMenuEsc();
		}
		else if( fifoMsg.IndexOf( "Enter" ) >= 0 )
		{
			onMenuSelect();
		}
	}
	
	void moveToMenu( GameObject menu )
	{
		if( curHilightMenu == menu ) return;
		
		for( int i = 0 ; i < menuList.Count; i++ )
		{
			if( menuIndex == i ) continue;
			
			GameObject curMenu = menuList[i] as GameObject;
			if( curMenu == menu )
			{
				// The index difference always keeps newIndex inside the list, so onMenuMove lands
				// exactly on i; a hit object that is not in menuList does nothing.
				onMenuMove ( i - menuIndex );
				break;
			}
		}
	}
	
	void notifyMenuState( GameObject hitMenu, RHS_MenuState state, int index, bool list )
	{
		// Highlighting is done only by enabling or disabling the given object's renderer.
		if( state == RHS_MenuState.Render )
		{
			hitMenu.renderer.enabled = true;
		}
		else if( state == RHS_MenuState.NoRender )
		{
			hitMenu.renderer.enabled = false;
		}
	}
	
	void onMenuSelect()
	{
		RHS_SoundProcess.PlaySound("AJS002");
		
		if( Network.isServer )
		{
			// Start does nothing until g_MaxPlayer players are listed, and every client selection
			// leaves the room.
			if( menuIndex == 0 )
			{
				if( RHS_NetProcess.g_PlayerList.Count >= RHS_NetProcess.g_MaxPlayer )
				{
					startGame();
				}
			}
			else if( menuIndex == 1 )
			{
				exitRoom();
			}
		}
		else if( Network.isClient )
		{
			exitRoom();
		}
	}
	
	void onMenuEsc()
	{
		RHS_SoundProcess.PlaySound("AJS004");
		
		exitRoom();
	}
		
	//===============================================================================
	//	Server Function
	//===============================================================================
	void OnPlayerConnected( NetworkPlayer player )
	{
		RHS_DebugProcess.AddLog ("Player " + player.ToString() + " connected from " + player.ipAddress + ":" + player.port);
		// The player gets an empty entry at once because ReturnPlayerInit only updates keys that
		// already exist.
		RHS_NetProcess.g_PlayerList[ player ] = string.Empty;
		
		// asign seat
		int seatIndex = 0;
		// Takes the first seat marked "-1" in enumeration order. If none is free, seatIndex stays
		// 0, which is logged as an error but still sent.
		IDictionaryEnumerator etor = mServerSeatMap.GetEnumerator();
		while( etor.MoveNext() )
		{
			string seatPlayer = etor.Value.ToString();
			if( seatPlayer == "-1" )
			{
				seatIndex = int.Parse( etor.Key.ToString() );
				mServerSeatMap[ etor.Key ] = player.ToString();
				Debug.Log ( "Assign Seat " + seatIndex );
				break;
			}
		}
		if( seatIndex == 0 )
		{
			Debug.LogError( "Error Assign Seat" );
		}
		
		// Goes to all clients, and in PlayerInit only the one whose Network.player matches acts on
		// it.
		networkView.RPC( "PlayerInit", RPCMode.Others, player, seatIndex );
	}

	void OnPlayerDisconnected( NetworkPlayer player )
	{
		RHS_DebugProcess.AddLog ("Player " + player.ToString() + " disconnected");
		
		// free seat
		int seatIndex = 0;
		IDictionaryEnumerator etor = mServerSeatMap.GetEnumerator();
		while( etor.MoveNext() )
		{
			string seatPlayer = etor.Value.ToString();
			if( seatPlayer == player.ToString() )
			{
				seatIndex = int.Parse( etor.Key.ToString() );
				mServerSeatMap[ etor.Key ] = "-1";
				Debug.Log ( "Free Seat " + seatIndex );
				break;
			}
		}
		if( seatIndex == 0 )
		{
			Debug.LogError( "Error Free Seat" );
		}
		
		RHS_NetProcess.g_PlayerList.Remove( player );
		Network.RemoveRPCs( player );
		Network.DestroyPlayerObjects( player );
		
		sendPlayerList ();
	}
	
	private void sendPlayerList()
	{
		mServerInfoList.Clear();
		IDictionaryEnumerator etor = RHS_NetProcess.g_PlayerList.GetEnumerator();
		while( etor.MoveNext() )
		{
			mServerInfoList.Add( etor.Value );
		}
		// Padding with empty strings up to g_MaxPlayer keeps indices 0 and 1 valid for the RPC;
		// with only the host, the list becomes [host info, ""].
		for( int i = mServerInfoList.Count; i < RHS_NetProcess.g_MaxPlayer; i++ )
		{
			mServerInfoList.Add( string.Empty );
		}
		
		networkView.RPC( "InitPlayerList", RPCMode.All, mServerInfoList[0], mServerInfoList[1] );
	}

	void OnDisconnectedFromServer( NetworkDisconnection info )
	{
		RHS_NetProcess.EnterLobby();
	}
	
	//===============================================================================
	//
	//===============================================================================
	private void exitRoom()
	{
		Network.Disconnect ();
		MasterServer.UnregisterHost();
	}
	
	private void startGame()
	{
		if( Network.isClient ) return;

		mServerIDList.Clear();
		mServerInfoList.Clear();
		
		IDictionaryEnumerator etor = RHS_NetProcess.g_PlayerList.GetEnumerator();
		while( etor.MoveNext() )
		{
			mServerIDList.Add( etor.Key );
			mServerInfoList.Add( etor.Value );
		}
		
		if( mServerIDList.Count != 2 )
		{
			Debug.LogError( "Error startGame" );
			return;
		}
		
		networkView.RPC( "StartGame", RPCMode.All, mServerIDList[0], mServerIDList[1], mServerInfoList[0], mServerInfoList[1] );
	}
	
	[RPC]
	void ClientLagTime( NetworkPlayer player )
	{
		// Lag step 2, on the host: echoes the player back to the clients, including the one that
		// asked.
		networkView.RPC( "ServerLagTime", RPCMode.Others, player );
	}
	
	[RPC]
	void ServerLagTime( NetworkPlayer player )
	{
		if( player == Network.player )
		{
			// Lag step 3: only the asking client measures the seconds since it sent ClientLagTime
			// and reports them to the host.
			mNetDelayTime = Time.realtimeSinceStartup - mStartLagTime;
			networkView.RPC( "SendCommonInfo", RPCMode.Server, player, mNetDelayTime );
		}
	}
	
	[RPC]
	void SendCommonInfo( NetworkPlayer player, float time )
	{
		// update player array
		if( RHS_NetProcess.g_PlayerList.ContainsKey(player) )
		{
			RHS_DebugProcess.AddLog ("SendCommonInfo Succeed");
			// Rebuilds the entry, keeping name and seat, putting the delay in ms in field 2 and
			// True in field 3, then copying every later field; for example, 0.0427 s becomes 42.
			string[] oldInfoList = RHS_NetProcess.g_PlayerList[player].ToString().Split(',');
	            
			int infoIndex = 0;
			string newInfo = string.Empty;
			
			// name
			newInfo += oldInfoList[0] + ",";
			infoIndex ++;
			
			// seat
			newInfo += oldInfoList[1] + ",";
			infoIndex ++;
			
			// time
			int i_time = (int)(time * 1000f);
			newInfo += i_time.ToString() + ",";
			infoIndex ++;

			// connect
			newInfo += "True,";
			infoIndex ++;
			
			// data		
			for( int i = infoIndex; i < oldInfoList.Length-1; i ++ )
			{
				newInfo += oldInfoList[i] + ",";
			}
			// The last field is appended without a trailing comma so the field count stays the
			// same.
			newInfo += oldInfoList[oldInfoList.Length-1];
			
			RHS_NetProcess.g_PlayerList[player] = newInfo;
			RHS_DebugProcess.AddLog ( newInfo );
		}
		else
		{
			RHS_DebugProcess.AddLog ("SendCommonInfo Failed");
		}
		
		sendPlayerList();
	}
	
	[RPC]
	void InitRoomInfo( string sceneName )
	{
		RHS_DebugProcess.AddLog ("InitRoomInfo : " + sceneName );
		
		RHS_GlobalProcess.g_LevelName = sceneName;
		RHS_NetProcess.g_SceneName = sceneName;
		
		// Stage and level are the single digits at positions 5 and 7 of the scene name. A name
		// whose sixth and eighth characters are 3 and 2 gives stage 3, level 2 and textures at
		// indices 2 and 1.
		string stage = sceneName.Substring(5, 1);
		string level = sceneName.Substring(7, 1);
		RHS_GlobalProcess.g_StageIndex = int.Parse( stage );
		RHS_GlobalProcess.g_LevelIndex = int.Parse( level );
		
		// show level info
		stageInfoMenu.renderer.material.mainTexture = stageTextureList[RHS_GlobalProcess.g_StageIndex - 1];
		levelInfoMenu.renderer.material.mainTexture = levelTextureList[RHS_GlobalProcess.g_LevelIndex - 1];
	}
	
	[RPC]
	void PlayerInit( NetworkPlayer player, int seat )
	{
		// Lag step 1: the client takes its seat, sends the host its info with delay field 1
		// (SendCommonInfo later replaces it), then starts the round-trip timer.
		if( Network.player == player )
		{
			RHS_NetProcess.g_SeatIndex = seat;
			
			string playerInfo = string.Empty;
			playerInfo += RHS_NetProcess.GetUserName() + ",";
			playerInfo += RHS_NetProcess.g_SeatIndex.ToString() + ",";
			playerInfo += "1,True,";
			playerInfo += RHS_NetProcess.g_PlayerInfo;
			
			networkView.RPC( "ReturnPlayerInit", RPCMode.Server, Network.player, playerInfo );
			
			// calc time delay
			mStartLagTime = Time.realtimeSinceStartup;
			networkView.RPC( "ClientLagTime", RPCMode.Server, Network.player );
		}
	}
	
	[RPC]
	void ReturnPlayerInit( NetworkPlayer player, string info )
	{
        // update player array
        if( RHS_NetProcess.g_PlayerList.ContainsKey(player) )
        {
            RHS_DebugProcess.AddLog ("AddPlayer : " + info + " Succeed" );
            
			RHS_NetProcess.g_PlayerList[player] = info;
		}
		else
		{
			RHS_DebugProcess.AddLog ("AddPlayer : " + info + " Failed" );
		}
		
		sendPlayerList ();
	}
	
	[RPC]
	void InitPlayerList( string info1, string info2 )
	{
		mPlayerInfoList.Clear();
		mPlayerInfoList.Add( info1 );
		mPlayerInfoList.Add( info2 );
	}
	
	[RPC]
	void StartGame( NetworkPlayer player1, NetworkPlayer player2, string info1, string info2 )
	{
		// Clients replace their list with the host's two entries so every peer parses the same
		// players; the host keeps its own table.
		if( Network.isClient )
		{
			RHS_NetProcess.g_PlayerList.Clear();
			RHS_NetProcess.g_PlayerList[player1] = info1;
			RHS_NetProcess.g_PlayerList[player2] = info2;
		}

		// Sending and the message queue are paused so no RPC is handled while the level loads;
		// Start turns them back on when a room scene loads again.
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
		
		RHS_NetProcess.ParsePlayerList();

		RHS_GlobalProcess.g_IsSingleMode = false;
		RHS_GlobalProcess.LoadGameLevel ();
	}
	
}
