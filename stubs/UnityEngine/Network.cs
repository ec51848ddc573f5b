// Stands in for the Unity engine's legacy networking (Network, MasterServer, NetworkView, [RPC],
// BitStream): a single peer. This process can be the server and list its room; nothing ever leaves
// the process. Engine events (OnServerInitialized, OnMasterServerEvent, OnFailedToConnect,
// OnDisconnectedFromServer, OnPlayerDisconnected) reach every active object at the next frame.
// A test plays a second peer with AddPeer, Receive, InstantiateFrom, Serialize and RemovePeer.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum NetworkPeerType { Disconnected, Server, Client }
	public enum NetworkConnectionError { NoError, ConnectionFailed }
	public enum NetworkDisconnection { Disconnected }
	public enum MasterServerEvent { RegistrationFailedNoServer, RegistrationSucceeded, HostListReceived }
	public enum RPCMode { Server, Others, All, AllBuffered }

	// Marks a method that NetworkView.RPC may call.
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }

	// A peer: this process is 0, peers that a test adds are 1, 2, ...
	public struct NetworkPlayer {
		internal int m_Id;
		internal NetworkPlayer(int id) { m_Id = id; }
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return Network.s_Port; } }
		public string guid { get { return ((m_Id + 1) * 123457).ToString(); } }
		public override string ToString() { return m_Id.ToString(); }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.m_Id == b.m_Id; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.m_Id != b.m_Id; }
		public override bool Equals(object o) { return o is NetworkPlayer p && p.m_Id == m_Id; }
		public override int GetHashCode() { return m_Id; }
	}

	public struct NetworkMessageInfo {
		public NetworkPlayer sender;
		internal NetworkMessageInfo(NetworkPlayer sender) { this.sender = sender; }
	}

	// The values of one OnSerializeNetworkView pass: a reading stream hands back the values it was
	// made with, in order; what a writing stream is given reaches no other peer.
	public class BitStream {
		object[] m_Values; int m_Read;
		public bool isWriting { get; private set; }
		public BitStream(bool writing, params object[] read) { isWriting = writing; m_Values = read; }
		public void Serialize(ref bool v) { v = Next(v); }
		public void Serialize(ref int v) { v = Next(v); }
		public void Serialize(ref NetworkPlayer v) { v = Next(v); }
		T Next<T>(T v) { return isWriting ? v : (T)m_Values[m_Read++]; }
	}

	public class NetworkView : Behaviour {
		internal NetworkPlayer m_Owner;   // scene views belong to the server (0)
		internal bool m_Spawned;          // made by Network.Instantiate
		public bool isMine { get { return m_Owner == Network.player; } }
		public void RPC(string name, RPCMode mode, params object[] args) { Network.Send(this, name, mode, args); }
	}

	public partial class Component {
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
	}

	public static class Network {
		static NetworkPeerType s_Peer;
		internal static int s_Port, s_MaxConn, s_NextPeer = 1;
		internal static List<NetworkPlayer> s_Peers = new List<NetworkPlayer>();
		static List<KeyValuePair<string, object>> s_Posted = new List<KeyValuePair<string, object>>();
		public static float sendRate = 15f;
		public static bool isMessageQueueRunning = true;
		// Every RPC that this process sent (view, name, mode, args); a test reads what went to "Others".
		public static List<(NetworkView view, string name, RPCMode mode, object[] args)> Sent = new List<(NetworkView, string, RPCMode, object[])>();

		static Network() {
			Engine.ResetHooks += ResetStandIn;
			Engine.HostUpdate += Deliver;
		}
		static void ResetStandIn() {
			s_Peer = NetworkPeerType.Disconnected; s_Port = s_MaxConn = 0; s_NextPeer = 1;
			s_Peers.Clear(); s_Posted.Clear(); Sent.Clear();
			sendRate = 15f;
		}

		public static NetworkPeerType peerType { get { return s_Peer; } }
		public static bool isServer { get { return s_Peer == NetworkPeerType.Server; } }
		public static bool isClient { get { return s_Peer == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(0); } }

		public static bool HavePublicAddress() { return false; }
		public static void SetSendingEnabled(int group, bool enabled) { }
		public static void RemoveRPCs(NetworkPlayer p) { }   // nothing is buffered for other peers

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) {
			s_Peer = NetworkPeerType.Server; s_Port = listenPort; s_MaxConn = connections;
			Post("OnServerInitialized", null);
			return NetworkConnectionError.NoError;
		}
		// No other peer can be reached: the attempt starts, then fails.
		public static NetworkConnectionError Connect(HostData host) {
			Post("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			return NetworkConnectionError.NoError;
		}
		public static void Disconnect() {
			if(s_Peer == NetworkPeerType.Disconnected) return;
			s_Peer = NetworkPeerType.Disconnected; s_Peers.Clear(); MasterServer.Count();
			Post("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}
		public static void CloseConnection(NetworkPlayer p, bool sendDisconnectionNotification) {
			if(s_Peers.Remove(p)) { MasterServer.Count(); Post("OnPlayerDisconnected", p); }
		}
		public static void DestroyPlayerObjects(NetworkPlayer p) {
			foreach(var go in Engine.AllGameObjects())
				foreach(var v in go.GetComponents<NetworkView>()) if(v.m_Spawned && v.m_Owner == p) Object.Destroy(go);
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			return InstantiateFrom(player, prefab, position, rotation);
		}
		// Host/test side: the copy of an object that peer `owner` network-instantiated.
		public static GameObject InstantiateFrom(NetworkPlayer owner, Object prefab, Vector3 position, Quaternion rotation) {
			var go = (GameObject)Object.Instantiate(prefab, position, rotation);
			var v = go.GetComponent<NetworkView>() ?? go.AddComponent<NetworkView>();
			v.m_Owner = owner; v.m_Spawned = true;
			Engine.SendMessage(go, "OnNetworkInstantiate", new NetworkMessageInfo(owner));
			return go;
		}

		// RPC: All/AllBuffered run here; Server runs here while this is the server; Others reach nobody.
		internal static void Send(NetworkView view, string name, RPCMode mode, object[] args) {
			Sent.Add((view, name, mode, args));
			if(mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && isServer))
				Receive(view, player, name, args);
		}
		// Host/test side: an RPC that `sender` sent to this view arrives here.
		public static void Receive(NetworkView view, NetworkPlayer sender, string name, params object[] args) {
			if(!Call(view, sender, name, args, true))
				Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + (view ? view.name : "null") + "'");
		}
		// Host/test side: one OnSerializeNetworkView pass on the view's scripts (a reading stream plays the owner's update).
		public static void Serialize(NetworkView view, BitStream stream) {
			Call(view, view.m_Owner, "OnSerializeNetworkView", new object[] { stream }, false);
		}
		// Host/test side: a second peer joins this server (OnPlayerConnected at once).
		public static NetworkPlayer AddPeer() {
			var p = new NetworkPlayer(s_NextPeer++);
			s_Peers.Add(p); MasterServer.Count();
			Broadcast("OnPlayerConnected", p);
			return p;
		}
		// Host/test side: that peer leaves (OnPlayerDisconnected at once).
		public static void RemovePeer(NetworkPlayer p) {
			if(s_Peers.Remove(p)) { MasterServer.Count(); Broadcast("OnPlayerDisconnected", p); }
		}

		// Runs `name` on the view's scripts (private too) whose parameters take args, plus a trailing NetworkMessageInfo.
		static bool Call(NetworkView view, NetworkPlayer sender, string name, object[] args, bool rpcOnly) {
			if(!view || !view.gameObject) return false;
			args = args ?? new object[0];
			bool any = false;
			foreach(var mb in view.gameObject.GetComponents<MonoBehaviour>())
				for(var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach(var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if(m.Name != name || (rpcOnly && !m.IsDefined(typeof(RPC), false))) continue;
						object[] a = Fit(m.GetParameters(), args, new NetworkMessageInfo(sender));
						if(a == null) continue;
						try { m.Invoke(mb, a); }
						catch(TargetInvocationException e) { Engine.Report(e.InnerException); }
						any = true;
						goto next;
					}
				next:;
			return any;
		}
		static object[] Fit(ParameterInfo[] ps, object[] args, NetworkMessageInfo info) {
			bool withInfo = ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo);
			if(ps.Length != args.Length && !withInfo) return null;
			var a = new object[ps.Length];
			for(int i = 0; i < args.Length; i++) {
				Type pt = ps[i].ParameterType;
				if(args[i] == null ? pt.IsValueType : !pt.IsInstanceOfType(args[i])) return null;
				a[i] = args[i];
			}
			if(withInfo) a[args.Length] = info;
			return a;
		}

		internal static void Post(string msg, object arg) { s_Posted.Add(new KeyValuePair<string, object>(msg, arg)); }
		static void Deliver() {
			var l = s_Posted.ToArray(); s_Posted.Clear();
			foreach(var kv in l) Broadcast(kv.Key, kv.Value);
		}
		// An engine event to every active object's scripts.
		internal static void Broadcast(string msg, object arg) {
			foreach(var go in Engine.AllGameObjects()) if(go && go.active) Engine.SendMessage(go, msg, arg);
		}
	}

	public class HostData {
		public string gameType, gameName, comment;
		public int connectedPlayers, playerLimit, port;
		public string[] ip;
	}

	// The rooms listed in this process; a test may add other peers' rooms to `Rooms`.
	public static class MasterServer {
		public static string ipAddress = "127.0.0.1";
		public static int port = 23466;
		public static List<HostData> Rooms = new List<HostData>();
		static HostData s_Mine;
		static HostData[] s_Polled = new HostData[0];

		static MasterServer() { Engine.ResetHooks += () => { Rooms.Clear(); s_Mine = null; s_Polled = new HostData[0]; }; }
		internal static void Count() { if(s_Mine != null) s_Mine.connectedPlayers = 1 + Network.s_Peers.Count; }

		public static void RegisterHost(string gameType, string gameName, string comment) {
			if(!Network.isServer) { Network.Post("OnMasterServerEvent", MasterServerEvent.RegistrationFailedNoServer); return; }
			Rooms.Remove(s_Mine);
			s_Mine = new HostData { gameType = gameType, gameName = gameName, comment = comment, playerLimit = Network.s_MaxConn + 1, ip = new[] { "127.0.0.1" }, port = Network.s_Port };
			Count();
			Rooms.Add(s_Mine);
			Network.Post("OnMasterServerEvent", MasterServerEvent.RegistrationSucceeded);
		}
		public static void UnregisterHost() { Rooms.Remove(s_Mine); s_Mine = null; }
		public static void RequestHostList(string gameType) {
			s_Polled = Rooms.FindAll(h => h.gameType == gameType).ToArray();
			Network.Post("OnMasterServerEvent", MasterServerEvent.HostListReceived);
		}
		public static HostData[] PollHostList() { return s_Polled; }
		public static void ClearHostList() { s_Polled = new HostData[0]; }
	}
}
