/*
 * Stands in for the touch device: the touch screen driver that the game opens for its window and
 * reads a frame at a time. The host or a test feeds it reports "id;x;y;phase;time" (y from the top,
 * phase as the game's dyTouchPhase number, time in ms); a frame's read gives the contacts reported
 * since the last read, one report per finger (its newest), in the order the fingers were first
 * reported. A finger not reported again is no longer in contact. Nothing is read before Open.
 */
using System.Collections.Generic;

public static class TouchDevice
{
	static readonly List<string> mReports = new List<string>();
	static bool mOpen;

	public static bool Open(string windowTitle)
	{
		mOpen = true;
		return true;
	}

	// A newer report of a finger replaces the one waiting.
	public static void Feed(string report)
	{
		string id = report.Split(';')[0];
		lock (mReports)
		{
			int i = mReports.FindIndex(r => r.Split(';')[0] == id);
			if (i >= 0) mReports[i] = report;
			else mReports.Add(report);
		}
	}

	public static string[] ReadFrame()
	{
		lock (mReports)
		{
			if (!mOpen) return new string[0];
			string[] frame = mReports.ToArray();
			mReports.Clear();
			return frame;
		}
	}

	public static void Reset()
	{
		lock (mReports) mReports.Clear();
		mOpen = false;
	}
}
