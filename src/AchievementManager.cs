/*
 * Achievements of the current user: the counters (kept in PlayerPrefs under the user's ID), the
 * got flags that the launcher sends, and the check that turns a reached counter into a got
 * achievement, committed to the launcher once.
 */
using UnityEngine;
using System.Collections;

public class AchievementManager
{
	/// <summary>
	/// Always iMaxAchievementCount entries in ID order, so the list UI can read all of them.
	/// </summary>
	public static ArrayList AchievementList = AchievementUtility.LoadTable();
	/// <summary>
	/// Set once the launcher's got flags are in; until then nothing is checked, so an achievement
	/// got in an earlier run is not announced again.
	/// </summary>
	public static bool mInitOK = false;
	/// <summary>
	/// Whose counters are kept; with no user nothing is counted.
	/// </summary>
	public static string mUserID = string.Empty;

	static string VarKey(string varName)
	{
		return "RHS_Achieve_" + mUserID + "_" + varName;
	}

	public static void AddVarCount(string varName, int n)
	{
		if(string.IsNullOrEmpty(mUserID)) return;
		PlayerPrefs.SetInt(VarKey(varName), PlayerPrefs.GetInt(VarKey(varName), 0) + n);
	}

	/// <summary>
	/// Entries whose counter has reached their count and that were not got yet: each is marked
	/// got, committed and returned. Placeholder rows have no counter and are skipped.
	/// </summary>
	public static ArrayList CheckAchievement()
	{
		ArrayList newGot = new ArrayList();
		if(!mInitOK) return newGot;
		foreach(AchievementData data in AchievementList)
		{
			if(data.IsGet || data.VarName.Length == 0) continue;
			if(PlayerPrefs.GetInt(VarKey(data.VarName), 0) < data.Count) continue;
			data.IsGet = true;
			CommitDataToServer(data.ID);
			newGot.Add(data);
		}
		return newGot;
	}

	/// <summary>
	/// The launcher's got flags, one per ID from 1; a flag above 0 means got.
	/// </summary>
	public static void LoadAchievement(int size, int[] flags)
	{
		for(int i = 0; i < size && i < AchievementList.Count; i++)
		{
			((AchievementData)AchievementList[i]).IsGet = flags[i] > 0;
		}
		mInitOK = true;
	}

	/// <summary>
	/// Tells the launcher that achievement number n is got.
	/// </summary>
	public static void CommitDataToServer(int n)
	{
		RHS_GameFifo.SendMsg("CommitAchieve\t" + n, "1P");
	}
}
