/*
 * Runs the network lobby: when a room name is set it starts a server and registers it with the
 * master server, otherwise it polls the master server for rooms and lets the player join one.
 * Update rebuilds hostNameArray and hostInfoArray from the polled host list every frame, and
 * re-requests the list on a timer while disconnected. OnGUI pages those arrays five rows at a
 * time, drawing names and setting stage and level icons. Mouse clicks and FIFO messages move the
 * highlighted row, turn pages, join the selected host or go back. When registration succeeds, the
 * host sends a buffered EnterWaitRoom RPC.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Only Active and DisActive are acted on here, by notifyMenuState, which swaps the row material.
/// </summary>
enum RHS_MenuState
{
	All = 0,
	DisActive = 1,
	Active = 2,
	None			,
	TextureIndex	,
	MaterialList	,
	Render,
	NoRender,
	DisEnable,
	TextureIndex2,
}

public class RHS_NetLobbyProcess : MonoBehaviour {
	
	public Transform uiCamera = null;
	public Transform lobbyMenu = null;
	public Material materialActive;
	public Material materialDisActive;
	public Texture[] stageTextureList;
	public Texture[] levelTextureList;
	public Texture[] numTextureList;
	public GUISkin m_CN_Skin;
	public GUISkin m_JP_Skin;
	
	private bool mUseNAT = false;
	private string mGameType = "VELNEVO_PARK_GAME_VER1.0";
	private int mPort = 23466;
	/// <summary>
	/// Caps how many polled hosts are listed; 400 hosts at five per page give at most 80 pages, so
	/// page numbers stay within the two digits setNumMenu draws.
	/// </summary>
	private int mMaxHostNum = 400;
	private float mRequestDelayTime = 2.5f;
	/// <summary>
	/// Gates RequestHostList: cleared when a request is sent, and set again when a list arrives or
	/// a poll comes back empty; a new request then still waits mRequestDelayTime after the last
	/// one.
	/// </summary>
	private bool mEnableRequest = true;
	
	private float mLastRequestTime;
	/// <summary>
	/// Parallel lists indexed by host position: display text here, and the host comment in
	/// hostInfoArray.
	/// </summary>
	private ArrayList hostNameArray = new ArrayList();
	private ArrayList hostInfoArray = new ArrayList();
	
	/// <summary>
	/// 1-based page, kept within 1..totalPage by OnGUI and the page handlers.
	/// </summary>
	private int curPage = 1;
	private int totalPage = 1;
	
	/// <summary>
	/// Highlighted row on the current page, 0 to 4, used as the index into menuList.
	/// </summary>
	private int menuIndex = 0;
	private float lastMoveTime = 0;
	/// <summary>
	/// With a delay of 0, the Time.time &lt; lastMoveTime guards in the move and page handlers
	/// never block.
	/// </summary>
	private float moveDelayTime = 0.0f;
	
	private GameObject curHilightMenu = null;
	private ArrayList menuList = new ArrayList();
	/// <summary>
	/// Per-row stage icons (A) and level icons (B), in the same row order as menuList, driven by
	/// setLevelInfo.
	/// </summary>
	private ArrayList menuList_A = new ArrayList();
	private ArrayList menuList_B = new ArrayList();
	
	private GameObject leftArrowMenu = null;
	private GameObject rightArrowMenu = null;
	private GameObject nextButtonMenu = null;
	private GameObject backButtonMenu = null;
	
	private GameObject numMenu1 = null;
	private GameObject numMenu2 = null;
	private GameObject numMenu3 = null;
	private GameObject numMenu4 = null;
	
	void Awake()
	{
		RHS_GlobalProcess.InitGlobal();
		
		initMenu();
		RHS_GlobalProcess.g_IsSingleMode = false;
	}
	
	void Start ()
	{
		RHS_SoundProcess.PlayMusic("AJM001");
		RHS_GlobalProcess.SetFifoScene(1, 1);	
		RHS_GlobalProcess.ClearFifoMessage();
		
		hostNameArray.Clear();
		hostInfoArray.Clear();
		
		MasterServer.ClearHostList();
		// A non-empty room name makes this instance the host; otherwise it browses rooms as a
		// client.
		if(RHS_NetProcess.g_RoomName != string.Empty)
		{
			mUseNAT = !Network.HavePublicAddress();
			// The host fills one of g_MaxPlayer slots, so the server accepts g_MaxPlayer - 1
			// connections; NAT punch-through is used only without a public address.
			NetworkConnectionError result = Network.InitializeServer(RHS_NetProcess.g_MaxPlayer - 1, mPort, mUseNAT);
			string comment = RHS_NetProcess.g_SceneName;
			// The scene name travels as the host comment, which clients parse in setLevelInfo to
			// pick the stage and level icons.
			MasterServer.RegisterHost(mGameType, RHS_NetProcess.g_RoomName, comment);
			RHS_DebugProcess.AddLog(result.ToString());
		}
		else
		{
			Debug.Log(RHS_NetProcess.g_RoomName);
			// The first request goes out at once; mEnableRequest stays false until
			// OnMasterServerEvent reports the list or a poll returns empty.
			mEnableRequest = false;
			mLastRequestTime = Time.timeSinceLevelLoad;
			MasterServer.RequestHostList(mGameType);
			RHS_LoadingProcess.LoadingClear();
		}
	}
	
	void initMenu()
	{
		menuList.Clear();
		menuList.Add((lobbyMenu.Find("MultiRoom_Bar_01")).gameObject);
		menuList.Add((lobbyMenu.Find("MultiRoom_Bar_02")).gameObject);
		menuList.Add((lobbyMenu.Find("MultiRoom_Bar_03")).gameObject);
		menuList.Add((lobbyMenu.Find("MultiRoom_Bar_04")).gameObject);
		menuList.Add((lobbyMenu.Find("MultiRoom_Bar_05")).gameObject);
		
		menuList_A.Clear();
		menuList_A.Add((lobbyMenu.Find("MultiRoom_Bar_01_Mark")).gameObject);
		menuList_A.Add((lobbyMenu.Find("MultiRoom_Bar_02_Mark")).gameObject);
		menuList_A.Add((lobbyMenu.Find("MultiRoom_Bar_03_Mark")).gameObject);
		menuList_A.Add((lobbyMenu.Find("MultiRoom_Bar_04_Mark")).gameObject);
		menuList_A.Add((lobbyMenu.Find("MultiRoom_Bar_05_Mark")).gameObject);
		
		menuList_B.Clear();
		menuList_B.Add((lobbyMenu.Find("MultiRoom_Bar_01_Level")).gameObject);
		menuList_B.Add((lobbyMenu.Find("MultiRoom_Bar_02_Level")).gameObject);
		menuList_B.Add((lobbyMenu.Find("MultiRoom_Bar_03_Level")).gameObject);
		menuList_B.Add((lobbyMenu.Find("MultiRoom_Bar_04_Level")).gameObject);
		menuList_B.Add((lobbyMenu.Find("MultiRoom_Bar_05_Level")).gameObject);
		
		leftArrowMenu  = (lobbyMenu.Find("Aj_Ui_Next")).gameObject;
		rightArrowMenu = (lobbyMenu.Find("Aj_Ui_Back")).gameObject;
		nextButtonMenu = (lobbyMenu.Find("Next")).gameObject;
		backButtonMenu = (lobbyMenu.Find("Back")).gameObject;
		
		numMenu1 = (lobbyMenu.Find("Aj_Tipicon_NumberA_1")).gameObject;
		numMenu2 = (lobbyMenu.Find("Aj_Tipicon_NumberA_2")).gameObject;
		numMenu3 = (lobbyMenu.Find("Aj_Tipicon_NumberB_1")).gameObject;
		numMenu4 = (lobbyMenu.Find("Aj_Tipicon_NumberB_2")).gameObject;
		
		menuIndex = 0;
		// Row 0 starts highlighted; other rows keep the material they have in the scene.
		curHilightMenu = menuList[menuIndex] as GameObject;
		notifyMenuState(curHilightMenu, RHS_MenuState.Active, 0, false);
	}
	
	void Update ()
	{
		if(RHS_LoadingProcess.IsLoading())
		{
			return;
		}
		
		hostNameArray.Clear();
		hostInfoArray.Clear();
		
		if(MasterServer.PollHostList().Length > 0 )
		{
			HostData[] hostList = MasterServer.PollHostList();
			for (int i = 0; i < hostList.Length; i++)
			{
				if(i >= mMaxHostNum)
				{
					break;
				}
				
				// Display text is position, room name and player count, e.g. the third host named
				// Room with 2 of 4 players gives "3 Room 2/4".
				string name = (i + 1).ToString();
				name += " ";
				name += hostList[i].gameName;
				name += " ";
				name += hostList[i].connectedPlayers;
				name += "/";
				name += hostList[i].playerLimit;
				hostNameArray.Add(name);
				hostInfoArray.Add(hostList[i].comment);
			}
		}
		else
		{
			// An empty poll re-enables requesting, so the list keeps being refreshed.
			mEnableRequest = true;
		}
		
		if ( Network.peerType == NetworkPeerType.Disconnected )
		{
			if( mEnableRequest )
			{
				// Requests only while disconnected and at least mRequestDelayTime seconds after
				// the previous request.
				if (Time.timeSinceLevelLoad - mLastRequestTime >= mRequestDelayTime)
				{
					mEnableRequest = false;
					mLastRequestTime = Time.timeSinceLevelLoad;
					MasterServer.RequestHostList(mGameType);
				}
			}
		}
		
		if(RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor)
		{
			checkPadInput();
		}
		checkFifoMenu();
	}
	
	void OnGUI()
	{
		if(RHS_LoadingProcess.IsLoading())
		{
			return;
		}
		
		GUI.depth = 2;
		float grid_x = Screen.width / 100.0f;
		float grid_y = Screen.height / 100.0f;
		
		if(Network.peerType == NetworkPeerType.Disconnected)
		{
			float posX = grid_x * 8.0f;
			float posY = grid_y * 14.1f;
			float offy = grid_y * 15.6f;
			float width = grid_x * 62.0f;
			float height = grid_y * 9.0f;
			
			// Ceiling of hosts over five with a minimum of one page, e.g. 12 hosts give 12 / 5 + 1
			// = 3 pages, and 0 hosts give 1.
			if(hostNameArray.Count % 5 == 0)
			{
				totalPage = hostNameArray.Count / 5;
			}
			else
			{
				totalPage = hostNameArray.Count / 5 + 1;
			}
			if(totalPage == 0)
			{
				totalPage = 1;
			}
			// The list can shrink between frames, so the current page is pulled back to the last
			// one.
			if(curPage > totalPage)
			{
				curPage = totalPage;
			}
			setNumMenu(curPage, totalPage);
			
			int startIndex = (curPage - 1) * 5;
			int endIndex = startIndex + 5;
			if(endIndex > hostNameArray.Count)
			{
				endIndex = hostNameArray.Count;
			}
			
			if(RHS_GlobalProcess.g_Language == 1 || 
				RHS_GlobalProcess.g_Language == 2)
			{
				GUI.skin = m_CN_Skin;
			}
			else
			{
				GUI.skin = m_JP_Skin;
			}
			// Always walks five rows; rows past the last host get no label and hidden icons, e.g.
			// page 3 of 12 hosts fills rows 0 and 1 from indices 10 and 11.
			for(int i = 0; i < 5; i++)
			{
				if(startIndex < endIndex)
				{
					string str = hostNameArray[startIndex].ToString();
					GUI.Label(new Rect(posX, posY + i * offy, width, height), str);
					setLevelInfo(i, hostInfoArray[startIndex].ToString());
				}
				else
				{
					setLevelInfo(i, string.Empty);
				}
				startIndex++;
			}
		}
	}
	
	/// <summary>
	/// Splits both numbers into tens and units digits and shows each digit as a texture, e.g. page
	/// 3 of 12 shows 0,3 and 1,2.
	/// </summary>
	void setNumMenu(int cur, int total)
	{
		int cur1 = cur / 10;
		int cur2 = cur % 10;
		int total1 = total / 10;
		int total2 = total % 10;
		numMenu1.renderer.material.mainTexture = numTextureList[cur1];
		numMenu2.renderer.material.mainTexture = numTextureList[cur2];
		numMenu3.renderer.material.mainTexture = numTextureList[total1];
		numMenu4.renderer.material.mainTexture = numTextureList[total2];
	}
	
	void setLevelInfo(int index, string info)
	{
		GameObject stageIcon = menuList_A[index] as GameObject;
		GameObject levelIcon = menuList_B[index] as GameObject;
		
		if(info == string.Empty)
		{
			stageIcon.renderer.enabled = false;
			levelIcon.renderer.enabled = false;
		}
		else
		{
			int stage_num = -1;
			int level_num = -1;
			// Reads single characters at positions 5 and 7 as 1-based stage and level numbers;
			// "Stage3_2" gives "3" and "2", which become texture indices 2 and 1. Shorter or
			// non-digit text leaves both at -1.
			if(info.Length >= 8)
			{
				string stage_str = info.Substring(5, 1);
				string level_str = info.Substring(7, 1);
				if(int.TryParse(stage_str, out stage_num) && int.TryParse(level_str, out level_num))
				{
					stage_num -= 1;
					level_num -= 1;
				}
				else
				{
					stage_num = -1;
					level_num = -1;
				}
			}
			// Any index outside the texture arrays, including -1 from unparsable text, hides both
			// icons.
			if(stage_num < 0 || stage_num >= stageTextureList.Length ||
				level_num < 0 || level_num >= levelTextureList.Length)
			{
				stageIcon.renderer.enabled = false;
				levelIcon.renderer.enabled = false;
				return;
			}
			
			stageIcon.renderer.enabled = true;
			levelIcon.renderer.enabled = true;
			stageIcon.renderer.material.mainTexture = stageTextureList[stage_num];
			levelIcon.renderer.material.mainTexture = levelTextureList[level_num];;
		}
	}
	
	void onMenuMove(int row)
	{
		if(Time.time < lastMoveTime)
		{
			return;
		}
		lastMoveTime = Time.time + moveDelayTime;
		
		RHS_SoundProcess.PlaySound("AJS003");
		if(menuList.Count == 0)
		{
			return;
		}
		
		// Wraps the highlight around the rows; with five rows, -1 from row 0 gives index -1, so
		// menuIndex becomes 0 + (-1 + 5) = 4, and +1 from row 4 gives 4 + (1 - 5) = 0.
		int r = row % menuList.Count;
		int index = menuIndex + r;
		
		if(index < 0)
		{
			menuIndex += r + menuList.Count;
		}
		else if(index > menuList.Count - 1)
		{
			menuIndex += r - menuList.Count;
		}
		else
		{
			menuIndex += r;
		}
		
		GameObject hitMenu = menuList[menuIndex] as GameObject;
		notifyMenuState(curHilightMenu, RHS_MenuState.DisActive, 0, false);
		notifyMenuState(hitMenu, RHS_MenuState.Active, 0, false);
		curHilightMenu = hitMenu;
	}
	
	void moveToMenu(GameObject menu)
	{
		if(curHilightMenu == menu)
		{
			return;
		}
		
		// Finds the clicked object's row and moves by the difference, which stays in range, so
		// onMenuMove lands exactly on that row; objects that are not rows match nothing.
		for(int i = 0; i < menuList.Count; i++)
		{
			if(menuIndex == i)
			{
				continue;
			}
			else
			{
				GameObject go = menuList[i] as GameObject;
				if(go == menu)
				{
					onMenuMove(i - menuIndex);
					return;
				}
			}
		}
	}
	
	void checkPadInput ()
	{
		if(!uiCamera)
		{
			return;
		}
		
		// A left click is ray-cast from uiCamera; clicking the highlighted row selects it, while
		// clicking another row only highlights it.
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = uiCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			if(Physics.Raycast(ray, out hitInfo, float.PositiveInfinity)) 
			{
				GameObject go = hitInfo.transform.gameObject;
				if(go == leftArrowMenu)
				{
					OnPageDown();
				}
				else if(go == rightArrowMenu)
				{
					OnPageUp();
				}
				else if(go == nextButtonMenu)
				{
					onMenuSelect();
				}
				else if(go == backButtonMenu)
				{
					onMenuEsc();
				}
				else if(curHilightMenu != go)
				{
					moveToMenu(go);
				}
				else
				{
					onMenuSelect();
				}
			}
		}
	}
	
	void checkFifoMenu()
	{
		string fifoMsg = RHS_GlobalProcess.GetFifoMsg(true);
		// Keywords are tested in this order and only the first match acts, so a message holding
		// both "Left" and "Up" only turns the page.
		if(fifoMsg.IndexOf("Left") >= 0)
		{
			OnPageDown();
		}
		else if(fifoMsg.IndexOf("Right") >= 0)
		{
			OnPageUp();
		}
		else if(fifoMsg.IndexOf("Up") >= 0)
		{
			onMenuMove(-1);
		}
		else if(fifoMsg.IndexOf("Down") >= 0)
		{
			onMenuMove(+1);
		}
		else if(fifoMsg.IndexOf("Back") >= 0)
		{
			onMenuEsc();
		}
		else if(fifoMsg.IndexOf("Enter") >= 0)
		{
			onMenuSelect();
		}
	}
	
	void OnPageDown()
	{
		if(Time.time < lastMoveTime)
		{
			return;
		}
		lastMoveTime = Time.time + moveDelayTime;
		
		RHS_SoundProcess.PlaySound("AJS003");
		// Stops at page 1; OnPageUp stops at totalPage as last computed in OnGUI.
		curPage--;
		if(curPage < 1)
		{
			curPage = 1;
		}
	}
	
	void OnPageUp()
	{
		if(Time.time < lastMoveTime)
		{
			return;
		}
		lastMoveTime = Time.time + moveDelayTime;
		
		RHS_SoundProcess.PlaySound("AJS003");
		curPage++;
		if(curPage > totalPage)
		{
			curPage = totalPage;
		}
	}
	
	//
	// state : 0 all 1 Non 2 hi
	//
	void notifyMenuState(GameObject hitMenu, RHS_MenuState state, int index, bool list)
	{
		if(state == RHS_MenuState.Active)
		{
			hitMenu.renderer.material = materialActive;
		}
		else if(state == RHS_MenuState.DisActive)
		{
			hitMenu.renderer.material = materialDisActive;
		}
	}
	
	void onMenuSelect()
	{
		RHS_SoundProcess.PlaySound("AJS002");	
		
		HostData[] hostList = MasterServer.PollHostList();
		// Maps the highlighted row to a host index in a fresh poll, e.g. page 2, row 3 gives 8;
		// rows match the drawn list while it has not changed.
		int index = (curPage - 1) * 5 + menuIndex;
		if(index < hostList.Length)
		{
			// Full rooms are ignored, as are empty rows past the end of the list.
			if(hostList[index].connectedPlayers < hostList[index].playerLimit)
			{
				string ipAddress = string.Empty;
				for (int i = 0; i < hostList[index].ip.Length; i++)
				{
					ipAddress += hostList[index].ip[i] + " ";
				}
				RHS_DebugProcess.AddLog(hostList[index].gameName + " ip: " + ipAddress + " port : " + hostList[index].port);
				// The result only reports whether the attempt started; the outcome arrives in
				// OnConnectedToServer or OnFailedToConnect.
				NetworkConnectionError result = Network.Connect(hostList[index]);
				RHS_DebugProcess.AddLog(result.ToString());
			}
		}
	}
	
	void onMenuEsc()
	{
		RHS_SoundProcess.PlaySound("AJS004");
		RHS_NetProcess.ReturnNetMain();
	}
	
	[RPC] void EnterWaitRoom()
	{
		// Sending on group 0 and handling of incoming messages stop before
		// RHS_NetProcess.EnterWaitRoom, so network messages are held rather than handled in this
		// scene.
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
		RHS_NetProcess.EnterWaitRoom();
	}
	
	//
	// MasterServer event
	//
	void OnMasterServerEvent(MasterServerEvent msEvent)
	{	
		// A received list re-enables requesting and restarts the delay timer, so the next request
		// follows mRequestDelayTime later.
		if(msEvent == MasterServerEvent.HostListReceived)
		{
			Debug.Log(msEvent);
			mEnableRequest = true;
			mLastRequestTime = Time.timeSinceLevelLoad;
		}
		else if(msEvent == MasterServerEvent.RegistrationFailedNoServer)
		{
			RHS_DebugProcess.AddLog("RegistrationFailedNoServer");
			RHS_NetProcess.ReturnNetMain();
		}
		else if(msEvent == MasterServerEvent.RegistrationSucceeded)
		{
			RHS_DebugProcess.AddLog("RegistrationSucceeded");
			// AllBuffered runs EnterWaitRoom on every peer, this host included, and keeps it for
			// clients that connect later, so each joining client runs it too.
			networkView.RPC("EnterWaitRoom", RPCMode.AllBuffered);
		}
	}
	
	void OnConnectedToServer()
	{
		RHS_DebugProcess.AddLog("Connected to server");
	}
	
	void OnFailedToConnect(NetworkConnectionError error)
	{
		RHS_DebugProcess.AddLog("Could not connect to server : "+ error);
	}
	
	void OnFailedToConnectToMasterServer(NetworkConnectionError info)
	{
		RHS_DebugProcess.AddLog("Could not connect to master server : "+ info);
		RHS_NetProcess.ReturnNetMain();
	}
	
	void DebugRandomList()
	{
		hostNameArray.Clear();
		hostInfoArray.Clear();
		// Fills both lists with 1 to 100 random entries whose info text has the StageN_M form that
		// setLevelInfo parses, with N from 1 to 5 and M from 1 to 4.
		int count = Random.Range(0, 100) + 1;
		for(int i = 0; i < count; i++)
		{
			hostNameArray.Add("Game : " + Random.Range(10000, 20000));
			int num1 = Random.Range(0, 5) + 1;
			int num2 = Random.Range(0, 4) + 1;
			string str = "Stage" + num1 + "_" + num2;
			hostInfoArray.Add(str);
		}
	}
}
