/*
 * The session's debug log on the global object. AddLog writes a line to the console and keeps the
 * last lines; OnGUI shows them while MDefineCenter.mShowTestText, and the frame rate while mShowFPS.
 */
using UnityEngine;
using System.Collections;

public class RHS_DebugProcess : MonoBehaviour
{
	private static ArrayList mLogList = new ArrayList();
	private static int mMaxLine = 30;

	private float mFPS = 0.0f;
	private int mFrames = 0;
	private float mLastTime = 0.0f;

	void Awake()
	{
		mLastTime = Time.realtimeSinceStartup;
	}

	public static void AddLog(string text)
	{
		Debug.Log(text);
		mLogList.Add(text);
		// Only the newest lines are kept.
		if(mLogList.Count > mMaxLine)
		{
			mLogList.RemoveAt(0);
		}
	}

	/// <summary>
	/// The kept lines, one per line, as PribeLorLog hands them on.
	/// </summary>
	public static string GetLog()
	{
		return string.Join("\n", (string[])mLogList.ToArray(typeof(string)));
	}

	void Update()
	{
		// Frames counted over half a second of real time give the frame rate.
		mFrames++;
		float nowTime = Time.realtimeSinceStartup;
		if(nowTime - mLastTime >= 0.5f)
		{
			mFPS = mFrames / (nowTime - mLastTime);
			mFrames = 0;
			mLastTime = nowTime;
		}
	}

	void OnGUI()
	{
		MDefineCenter define = MDefineCenter.Instance();
		if(!define)
		{
			return;
		}
		GUI.depth = 0;
		if(define.mShowFPS)
		{
			GUI.Label(new Rect(10, 10, 200, 20), "FPS: " + mFPS.ToString("F1"));
		}
		if(define.mShowTestText)
		{
			float ypos = 30;
			foreach(string line in mLogList)
			{
				GUI.Label(new Rect(10, ypos, Screen.width - 20, 20), line);
				ypos += 20;
			}
		}
	}
}
