// Network play on the single-peer stand-in: net main, the lobby (host, browse, join), the wait
// room, and the net game, with a test playing the second peer through the room's and game's RPCs.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	const string GameType = "VELNEVO_PARK_GAME_VER1.0";

	// A new run of the version with network play.
	public NetworkTests() { Launch.Fresh(); RHS_GlobalProcess.g_IsUseNetMode = true; }

	static T Scene<T>() where T : Component { return GameObject.Find(Application.loadedLevelName).GetComponent<T>(); }

	static object Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	static Material StartButton(RHS_NetRoomProcess room)
	{
		return room.roomMenu.Find("MultiRoom_Btn_Start").renderer.material;
	}

	[Fact]
	public void HostedLevelRegistersARoomAndWaitsForASecondPlayer()
	{
		// The master server's address on this machine, its line ended as text files end.
		System.IO.File.WriteAllText(System.IO.Path.Combine(Launch.Data, "MasterServer.txt"), "127.0.0.1\n");
		Launch.MainMenu(false, () => RHS_GlobalProcess.g_IsUseNetMode = true);
		Launch.Say("Enter", "Enter");
		Launch.Until("RHS_ModeMenu");
		Launch.Say("Down", "Enter");
		Launch.Until("RHS_NetMain");
		Assert.Equal("127.0.0.1", MasterServer.ipAddress);
		Launch.Say("Enter");
		Launch.Until("RHS_StageMenu");
		Launch.Say("Enter");
		Launch.Until("RHS_LevelMenu");
		Launch.Say("Enter");
		Launch.Until("RHS_NetRoom");

		Assert.True(Network.isServer);
		HostData room = MasterServer.Rooms.Single();
		Assert.Equal("Stage1_1", room.comment);
		Assert.Equal("RushHours: " + RHS_NetProcess.GetUserName(), room.gameName);
		RHS_NetRoomProcess wait = Scene<RHS_NetRoomProcess>();
		ArrayList list = (ArrayList)Field(wait, "mPlayerInfoList");
		Assert.StartsWith(RHS_NetProcess.GetUserName() + ",1,", (string)list[0]);
		Assert.Equal(wait.startDisActive, StartButton(wait));
		Launch.Say("Enter");
		Engine.Step(3);
		Assert.Equal("RHS_NetRoom", Application.loadedLevelName);
	}

	[Fact]
	public void LobbyListsRoomsByPagesAndAJoinFailsInPlace()
	{
		for(int i = 0; i < 12; i++)
			MasterServer.Rooms.Add(new HostData { gameType = GameType, gameName = "Room" + i, comment = "Stage2_3", connectedPlayers = 1, playerLimit = 2, ip = new[] { "127.0.0.1" }, port = 23466 });
		Engine.LoadScene("RHS_NetMain");
		Engine.Step(3);
		// The left item (browse) comes to the middle.
		Launch.Say("Left", "Enter");
		Launch.Until("RHS_NetLobby");
		RHS_NetLobbyProcess lobby = Scene<RHS_NetLobbyProcess>();
		Func<string, Texture> tex = n => lobby.lobbyMenu.Find(n).renderer.material.mainTexture;
		Assert.Equal(lobby.numTextureList[1], tex("Aj_Tipicon_NumberA_2"));
		Assert.Equal(lobby.numTextureList[3], tex("Aj_Tipicon_NumberB_2"));
		Assert.Equal(lobby.stageTextureList[1], tex("MultiRoom_Bar_05_Mark"));

		// Pages go up to the last (two rooms on it) and no further, then back down.
		Launch.Say("Right", "Right", "Right");
		Assert.Equal(lobby.numTextureList[3], tex("Aj_Tipicon_NumberA_2"));
		Assert.True(lobby.lobbyMenu.Find("MultiRoom_Bar_02_Mark").renderer.enabled);
		Assert.False(lobby.lobbyMenu.Find("MultiRoom_Bar_03_Mark").renderer.enabled);
		Launch.Say("Left");
		Assert.Equal(lobby.numTextureList[2], tex("Aj_Tipicon_NumberA_2"));

		// Joining reaches no other peer: the failure is logged and the lobby stays.
		Launch.Say("Enter");
		Engine.Step(3);
		Assert.Contains("Could not connect to server", RHS_DebugProcess.GetLog());
		Assert.Equal("RHS_NetLobby", Application.loadedLevelName);
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}

	// The host's wait room for Stage1_3, listed as the lobby lists it; the second peer joins and
	// answers as its client would.
	static NetworkPlayer HostRoomWithGuest()
	{
		Network.InitializeServer(1, 23466, false);
		MasterServer.RegisterHost(GameType, "Host", "Stage1_3");
		RHS_NetProcess.g_SceneName = "Stage1_3";
		RHS_NetProcess.g_PlayerInfo = RHS_NetProcess.GetUserName();
		Engine.LoadScene("RHS_NetRoom");
		Engine.Step(3);
		NetworkPlayer guest = Network.AddPeer();
		Network.Receive(Scene<NetworkView>(), guest, "ReturnPlayerInit", guest, "Guest,2,1,True,Guest");
		Engine.Step(2);
		return guest;
	}

	[Fact]
	public void RoomSeatsListLagStartAndLeave()
	{
		NetworkPlayer guest = HostRoomWithGuest();
		RHS_NetRoomProcess room = Scene<RHS_NetRoomProcess>();
		NetworkView view = Scene<NetworkView>();
		Assert.Equal(1, RHS_GlobalProcess.g_StageIndex);
		Assert.Equal(3, RHS_GlobalProcess.g_LevelIndex);
		Assert.Equal(room.stageTextureList[0], room.roomMenu.Find("MultiRoom_Mark").renderer.material.mainTexture);
		Assert.Equal(room.levelTextureList[2], room.roomMenu.Find("MultiRoom_Level").renderer.material.mainTexture);
		Assert.Equal(1, RHS_NetProcess.g_SeatIndex);
		// The guest got seat 2, and the list of both went to everyone.
		var init = Network.Sent.Single(s => s.name == "PlayerInit");
		Assert.Equal(RPCMode.Others, init.mode);
		Assert.Equal(new object[] { guest, 2 }, init.args);
		ArrayList list = (ArrayList)Field(room, "mPlayerInfoList");
		Assert.Contains("Guest,2,1,True,Guest", list.Cast<string>());
		Assert.Equal(room.startActive, StartButton(room));

		// The guest's measured lag replaces its time field.
		Network.Receive(view, guest, "ClientLagTime", guest);
		Assert.Contains(Network.Sent, s => s.name == "ServerLagTime" && s.mode == RPCMode.Others);
		Network.Receive(view, guest, "SendCommonInfo", guest, 0.042f);
		Assert.Contains("Guest,2,42,True,Guest", list.Cast<string>());

		// The guest leaves: seat and list freed, start off; a new guest takes seat 2.
		Network.RemovePeer(guest);
		Engine.Step(2);
		Assert.Contains("", list.Cast<string>());
		Assert.Equal(room.startDisActive, StartButton(room));
		NetworkPlayer second = Network.AddPeer();
		Assert.Equal(new object[] { second, 2 }, Network.Sent.Last(s => s.name == "PlayerInit").args);
		Network.Receive(view, second, "ReturnPlayerInit", second, "Guest2,2,1,True,Guest2");

		// Start with two: the level loads for both, and the names are parsed in order.
		Launch.Say("Enter");
		Launch.Until("RHS_Parking");
		Assert.Equal(new[] { "Guest2", RHS_NetProcess.GetUserName() }, RHS_NetProcess.g_NameList.Cast<string>().OrderBy(n => n).ToArray());
		Assert.False(RHS_GlobalProcess.g_IsSingleMode);
	}

	// From the room into the net level, past the loading hold; the guest's object loads when loaded.
	static GameObject ToNetGame(out NetworkPlayer guest, bool guestLoads)
	{
		guest = HostRoomWithGuest();
		Launch.Say("Enter");
		Launch.Until("RHS_Parking");
		Engine.RunFor(3.5f);
		Assert.Equal(RHS_LoadState.LoadWait, RHS_LoadingProcess.g_LoadState);
		GameObject other = Network.InstantiateFrom(guest, Resources.Load("RHS/Net/RHS_NetPlayer"), Vector3.zero, Quaternion.identity);
		if(guestLoads) Serialize(other, guest, 40, 300, 2);
		Engine.Step(3);
		return other;
	}

	static void Serialize(GameObject other, NetworkPlayer guest, int pleasure, int money, int car)
	{
		Network.Serialize(other.GetComponent<NetworkView>(), new UnityEngine.BitStream(false, true, pleasure, money, car, guest));
	}

	[Fact]
	public void NetGameWaitsForBothLoadsThenShowsTheOtherPlayersScores()
	{
		NetworkPlayer guest;
		GameObject other = ToNetGame(out guest, false);
		Assert.False(RHS_ParkingProcess.CallGameStart);
		Assert.NotNull(GameObject.Find(RHS_NetProcess.GetUserName()));
		Serialize(other, guest, 40, 1234, 7);
		Engine.Step(3);
		Assert.Equal("Guest", other.name);
		Assert.True(RHS_ParkingProcess.CallGameStart);
		Assert.False(RHS_LoadingProcess.IsLoading());

		RHS_ParkingProcess level = Scene<RHS_ParkingProcess>();
		RHS_MultiPlayMenuProcess hud = level.multiPlayMenu.GetComponent<RHS_MultiPlayMenuProcess>();
		Serialize(other, guest, 40, 4321, 7);
		Assert.Equal(hud.numTexture[4], level.multiPlayMenu.Find("Gameplay_Menu_B/Aj_Tipicon_NumberA_2").renderer.material.mainTexture);
		Serialize(other, guest, 40, 4321, 9);
		Assert.Equal(hud.numTexture[9], level.multiPlayMenu.Find("Gameplay_Menu_D/Aj_Caricon_NumberA_2").renderer.material.mainTexture);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(500, false)]
	public void NetGameOverShowsWinOrLose(int guestMoney, bool win)
	{
		NetworkPlayer guest;
		GameObject other = ToNetGame(out guest, true);
		Serialize(other, guest, 0, guestMoney, 0);
		Network.Receive(Scene<NetworkView>(), guest, "NetGameOver", 60);
		RHS_ParkingProcess level = Scene<RHS_ParkingProcess>();
		RHS_MultiResultMenu result = level.resultMenu.GetComponent<RHS_MultiResultMenu>();
		Assert.True(RHS_ParkingProcess.isGameOver);
		Assert.True(level.resultMenu.gameObject.active);
		Assert.Equal(win ? result.winMaterial : result.loseMaterial, level.resultMenu.Find("Finish_Btn_Result").renderer.material);

		// Back leaves: disconnected, and the room is no longer listed.
		Launch.Say("Back");
		Launch.Until("RHS_MainMenu");
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		Assert.Empty(MasterServer.Rooms);
	}

	[Fact]
	public void NetGameRestartsAndGoesBackToNetMainWhenTheGuestLeaves()
	{
		NetworkPlayer guest;
		ToNetGame(out guest, true);
		GameObject first = GameObject.Find("RHS_Parking");
		Network.Receive(Scene<NetworkView>(), guest, "GameRestart");
		Engine.Step(3);
		Assert.False(first);
		Assert.Equal("RHS_Parking", Application.loadedLevelName);

		Network.RemovePeer(guest);
		Engine.RunFor(1.5f);
		Launch.Until("RHS_NetMain");
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}
}
