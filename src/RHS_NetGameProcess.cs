/*
 * Runs one networked match: it waits until every named player object exists and reports loading
 * finished, then starts the parking game and sends the local score to the player objects. At the
 * end it gathers both players' scores into a game-over result. It also handles restarts, players
 * leaving and disconnects. Two static fields (the local player object and a load-finished flag)
 * are set from outside through NetLoadOver and InitSelf, and Awake resets them. Start must run
 * before Update, because Update polls the slots that Start creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHS_NetGameProcess : MonoBehaviour 
{
	/// <summary>
	/// Set by NetLoadOver, possibly before selfPlayer exists; Update holds it until selfPlayer is
	/// set, then passes it on once and clears it.
	/// </summary>
	static bool	callLoadOver = false;
	/// <summary>
	/// Once true, NetGameOver and the delayed game-over send are ignored, so the result is
	/// processed at most once per scene.
	/// </summary>
	bool processOver = false;
	
	/// <summary>
	/// Zero means no game-over is pending; otherwise it is the Time.time after which Update sends
	/// the NetGameOver RPC.
	/// </summary>
	float gameOverTime = 0.0f;
	/// <summary>
	/// Slot i holds the object named by RHS_NetProcess.g_NameList[i], or null until GameObject.Find
	/// locates it.
	/// </summary>
	ArrayList netObjectList =new ArrayList();
	
	static GameObject selfPlayer = null;
	
	//=================================================================================
	
	public static void NetLoadOver()
	{
		callLoadOver = true;
	}
	
	public static void InitSelf( GameObject obj )
	{
		selfPlayer = obj;
	}
	
	public void sendGameRestart()
	{
		// RPCMode.All runs GameRestart on every peer, including this one.
		networkView.RPC("GameRestart",RPCMode.All);
	}
	
	public void sendGameOver()
	{
		if( !processOver )
		{
			// The send is delayed by one second. Each call made before processing restarts the
			// delay, so repeated calls push the send further back.
			gameOverTime = Time.time + 1.0f;
		}
	}
	
	void Awake()
	{
		// These are statics, so they would keep values from a previous load of this scene without
		// this reset.
		selfPlayer = null;
		callLoadOver = false;
	}

	void Start()
	{
		// One slot per player in g_NameList order, filled by name once that player's object exists;
		// then the paused message queue runs again and this player's object is made.
		for( int i = 0; i < RHS_NetProcess.g_NameList.Count; i++ )
			netObjectList.Add( null );
		// Turns back on the message queue and sending that GameRestart paused before loading the
		// level.
		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled( 0, true );
		OnNetworkLoadedLevel();
	}
	
	void Update()
	{
		//아직 로딩중일때.
		if( RHS_LoadingProcess.g_LoadState == RHS_LoadState.LoadWait )
		{
			//모든 멀티객체가 생성되고 모두 로드가 끝나면 지어 패리 시작.
			bool isComplete = true;
			bool isLoad = true;
			int i = 0;
			for( i = 0; i < netObjectList.Count; i++ )
			{
				// Unity's overloaded == also treats a destroyed object as null, so a player object
				// that was removed empties its slot again.
				if( (GameObject)netObjectList[i] == null )
				{
					isComplete = false;
					break;
				}
			}
			
			if( isComplete )
			{
				for( i = 0; i < netObjectList.Count; i++ )
				{
					GameObject obj =(GameObject)netObjectList[i];
					// This check runs only when every slot is filled, so obj cannot be null here.
					if( !obj.GetComponent<RHS_NetSyncVal>().IsLoadOver() )
					{
						isLoad = false;
						break;
					}
				}
			
				if( isLoad )
					startNetGame();
			}
			else
			{
				for( i = 0; i < netObjectList.Count; i++ )
				{
					if( (GameObject)netObjectList[i] == null )
					{
						// Find matches by object name, so each player object must carry exactly
						// its g_NameList entry as its name.
						netObjectList[i] = GameObject.Find(RHS_NetProcess.g_NameList[i].ToString());
					}
				}
			}
		}
		
		//로딩이 끝남.
		if( selfPlayer )
		{
			if( callLoadOver )
			{
				// Cleared before the call, so the load-finished report is forwarded only once per
				// NetLoadOver.
				callLoadOver = false;
				selfPlayer.GetComponent<RHS_NetSyncVal>().setLoadOver(Network.player);
			}
		}
		
		if( !processOver && gameOverTime != 0.0f && gameOverTime < Time.time )
		{
			// Reset first so the RPC goes out only once; processOver then blocks any later send.
			gameOverTime = 0.0f;
			networkView.RPC("NetGameOver",RPCMode.All,RHS_ParkingProcess.parkFinishTime);
		}
		
		if( selfPlayer && RHS_ParkingProcess.CallGameStart )
		{
			// While the game runs, the local counters are copied to this player's sync object on
			// every frame, which keeps the values read in NetGameOver current.
			selfPlayer.GetComponent<RHS_NetSyncVal>().setMoney(RHS_ParkingProcess.curMoney);
			selfPlayer.GetComponent<RHS_NetSyncVal>().setPleasure(RHS_ParkingProcess.curPleasureValue);
			selfPlayer.GetComponent<RHS_NetSyncVal>().setCar(RHS_ParkingProcess.curParkCarNum);
		}
	}
	
	void startNetGame()
	{
		for( int i = 0; i < netObjectList.Count; i++ )
		{
			GameObject obj =(GameObject)netObjectList[i];
			GameObject curPlane = this.gameObject;
			// Each player object is moved to this object's position and parented to it.
			obj.transform.position = curPlane.transform.position;
			obj.transform.parent = curPlane.transform;
		}
		
		RHS_ParkingProcess.StartGame(false);
	}
	
	void exitNetGame()
	{
	}
	
	//=================================================================================
	
	void OnGUI()
	{
		if( RHS_LoadingProcess.IsLoading() )
			return;
	}
	
	//=================================================================================
	
	//로컬 플레이어와의 연결이 성공했을 때 로컬 플레이어에서 호출된다.
	void OnNetworkLoadedLevel()
	{
		RHS_GlobalProcess.CreatNetObject("RHS/Net/RHS_NetPlayer",this.transform.position,this.transform.rotation,0);
	}
	
	//서버에 누군가 연결 시도를 할 때 마스터 서버에서 호출된다.
	void OnPlayerConnected(NetworkPlayer player)
	{
		RHS_DebugProcess.AddLog("Player " + player + " connected from " + player.ipAddress + ":" + player.port );
		// Any player connecting while this scene is running is dropped at once.
		Network.CloseConnection(player,true);
	}
	
	//클라이언트가 서버에서 연결을 끊었을 때 호출된다.
	void OnPlayerDisconnected(NetworkPlayer player)
	{
		RHS_DebugProcess.AddLog("Player " + player + " Disconnected" );
		
		RHS_NetProcess.g_PlayerList.Remove(player);

		// Removing the leaver's buffered RPCs and network objects keeps them from reaching or
		// staying on other peers.
		Network.RemoveRPCs(player);
		Network.DestroyPlayerObjects(player);
		//네트웍 플레이어가 나가서 혼자가되면 모든 접속을 끊는다.
		if( RHS_NetProcess.g_PlayerList.Count == 1 )
			StartCoroutine(DisconnectNet(1.0f));
	}

	void OnDisconnectedFromServer(NetworkDisconnection info) 
	{
		exitNetGame();
		
		RHS_LoadingProcess.LoadingClear();
		RHS_NetProcess.ReturnNetMain();
	}
	
	IEnumerator DisconnectNet(float sceond)
	{
		yield return new WaitForSeconds(sceond);
		Network.Disconnect();
		// Runs after the one-second wait, once the last remaining player has disconnected.
		MasterServer.UnregisterHost();
	}
	
	//=================================================================================
	// RPC MESSAGE
	//=================================================================================
	[RPC]
	void GameRestart()
	{
		exitNetGame();
	    Network.SetSendingEnabled (0, false);
	    // Pausing incoming messages before the load holds RPCs for the new scene until its Start
	    // turns the queue back on.
	    Network.isMessageQueueRunning = false;
	    
	    RHS_GlobalProcess.LoadGameLevel();
	}
	
	[RPC]
	void NetGameOver(int useTime)
	{
		Debug.Log("----Recive ServerGameOver Message----");
		if( processOver )
			return;
		processOver = true;
		Debug.Log("----Process ServerGameOver Message----");
		Debug.Log("Time : "+useTime);
		
		int myPlayerMoney = 0;
		int myPlayerPleasure = 0;
		int myPlayerCar = 0;
		
		int otherPlayerMoney = 0;
		int otherPlayerPleasure = 0;
		int otherPlayerCar = 0;
		
		int selfNumber = 0;
		for( int i = 0; i < netObjectList.Count; i++ )
		{
			GameObject obj = (GameObject)netObjectList[i];
			// selfNumber stays 0 if no slot holds selfPlayer.
			if( obj == selfPlayer )
				selfNumber = i;
			
			// Slot 0's values always go in the "my" group and slot 1's in the "other" group;
			// selfNumber tells the receiver which of the two is local. Slots beyond 1 are ignored.
			if( i == 0 )
			{
				myPlayerMoney = obj.GetComponent<RHS_NetSyncVal>().getMoney();
				myPlayerPleasure = obj.GetComponent<RHS_NetSyncVal>().getPleasure();
				myPlayerCar = obj.GetComponent<RHS_NetSyncVal>().getCar();
			}
			else if( i == 1 )
			{
				otherPlayerMoney = obj.GetComponent<RHS_NetSyncVal>().getMoney();
				otherPlayerPleasure = obj.GetComponent<RHS_NetSyncVal>().getPleasure();
				otherPlayerCar = obj.GetComponent<RHS_NetSyncVal>().getCar();
			}
		}
		
		RHS_ParkingProcess.GameOverForNet(selfNumber,useTime,myPlayerMoney,myPlayerPleasure,myPlayerCar,otherPlayerMoney,otherPlayerPleasure,otherPlayerCar);
	}	
	
}
