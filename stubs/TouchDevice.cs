/*
 * Stands in for the touch device: the touch screen driver that the game opens for its window and
 * reads a frame at a time. The host or a test feeds it reports "id;x;y;phase;time" (y from the top,
 * phase as the game's dyTouchPhase number, time in ms); a frame's read gives the reports fed since
 * the last read. Nothing is read before Open.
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

	public static void Feed(string report)
	{
		lock (mReports) mReports.Add(report);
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
