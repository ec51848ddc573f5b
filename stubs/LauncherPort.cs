/*
 * Stands in for the launcher's end of the message line: the platform program that pairs phones as
 * controllers and answers the game (device list, device state, QR text, user info, licence,
 * achievements). The game sends through RHS_GameFifo, which calls Send and Receive; the host or a
 * test plays the launcher with Feed and reads Sent. It is a licence server that refuses: a line
 * with "License" reaches the game with Std turned into Trial, so the full version never opens.
 */
using System.Collections.Generic;

public static class LauncherPort
{
	static readonly Queue<string>[] mInbox = { new Queue<string>(), new Queue<string>() };

	/// <summary>What the game sent, as (player, message) pairs in order.</summary>
	public static List<(int Player, string Msg)> Sent = new List<(int Player, string Msg)>();

	public static event System.Action<int, string> MessageSent;

	/// <summary>Game -> launcher, for player 1 or 2.</summary>
	public static void Send(int player, string msg)
	{
		lock (Sent) Sent.Add((player, msg));
		MessageSent?.Invoke(player, msg);
	}

	/// <summary>The next launcher -> game message for the player, else null.</summary>
	public static string Receive(int player)
	{
		Queue<string> q = Inbox(player);
		lock (q) return q.Count > 0 ? q.Dequeue() : null;
	}

	/// <summary>A line from the launcher for player 1 or 2. Licence answers are refused.</summary>
	public static void Feed(int player, string msg)
	{
		if (msg.IndexOf("License") >= 0)
		{
			msg = msg.Replace("Std", "Trial");
			if (msg.IndexOf("Trial") < 0) msg += "\tTrial";
		}
		Queue<string> q = Inbox(player);
		lock (q) q.Enqueue(msg);
	}

	public static void Reset()
	{
		foreach (Queue<string> q in mInbox) lock (q) q.Clear();
		lock (Sent) Sent.Clear();
	}

	static Queue<string> Inbox(int player)
	{
		return mInbox[player == 2 ? 1 : 0];
	}
}
