/*
 * Opens a fixed-path log file for appending, using one static stream and writer that the whole
 * class shares, and CloseLogFile closes both.
 */
using UnityEngine;
using System.IO;

public class MDebugFile : MonoBehaviour 
{
	
	static 	FileStream 	mFileStream;
	static 	StreamWriter mWriter;
	static 	FileInfo mFileInfo;
	public static MDebugFile Self;
    private static string mPath = string.Empty;

	void Start () 
	{
	}
	
	void Update () 
	{
	}
    
    static void OpenLogFile()
    {
        Debug.Log("mPath=" + mPath);

        // The path is assigned only here, so the log line above prints the previous value, which
        // is empty on the first call.
        mPath = "//mnt/sdcard/KimBugLog.txt";

        mFileInfo = new FileInfo(MDebugFile.mPath);
        if (!mFileInfo.Exists)
        {
            mFileStream = mFileInfo.Create();
        }
        else
        {
            mFileStream = mFileInfo.Open(FileMode.Open);
        }
        mWriter = new StreamWriter(mFileStream);
        // Moving to the end makes later writes add to the existing text instead of overwriting it.
        mFileStream.Seek(0, SeekOrigin.End);
    }
	
	static void OpenAndroidLog()
	{
	}

	public static void WriteLog(string iContect)
	{
	}
	
  	static void CloseLogFile()
	{
		// The writer is closed before its stream so that buffered text reaches the file first.
		mWriter.Close();
		mFileStream.Close();
	}
}
