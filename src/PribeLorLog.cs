/*
 * Started at quit (RHS_GlobalProcess.OnApplicationQuit): while MDefineCenter.mSentLog, the session's
 * log from RHS_DebugProcess goes to the launcher. It is sent before the first yield, because the
 * game ends right after.
 */
using UnityEngine;
using System.Collections;

public class PribeLorLog
{
	public static IEnumerator AddLog()
	{
		MDefineCenter define = MDefineCenter.Instance();
		if(define && define.mSentLog)
		{
			RHS_GameFifo.SendMsg("Log\t" + RHS_DebugProcess.GetLog(), "1P");
		}
		yield return null;
	}
}
