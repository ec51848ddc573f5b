/*
 * The achievement table and its loading. Rows are in ID order; the rows past the written ones are
 * blank placeholders up to iMaxAchievementCount, which no counter reaches.
 */
using UnityEngine;
using System.Collections;

public class AchievementUtility
{
	public const int iMaxAchievementCount = 50;

	/// <summary>
	/// One row per achievement: counter;count to reach;cup kind;name;description. The counters are
	/// the ones the game bumps (SaveLevel for the level reached, OnApplicationQuit for logging out).
	/// </summary>
	static string[] sTable =
	{
		"restaurant 2;1;3;restaurant 2;",
		"restaurant 3;1;3;restaurant 3;",
		"restaurant 4;1;3;restaurant 4;",
		"department 1;1;3;department 1;",
		"department 2;1;3;department 2;",
		"department 3;1;3;department 3;",
		"department 4;1;3;department 4;",
		"hotel 1;1;3;hotel 1;",
		"hotel 2;1;3;hotel 2;",
		"hotel 3;1;3;hotel 3;",
		"hotel 4;1;3;hotel 4;",
		"club 1;1;3;club 1;",
		"club 2;1;3;club 2;",
		"club 3;1;3;club 3;",
		"club 4;1;3;club 4;",
		"hospital 1;1;3;hospital 1;",
		"hospital 2;1;3;hospital 2;",
		"logoutgame   1;1;3;logoutgame   1;",
	};

	/// <summary>
	/// Loads the table for userID: its counters are the ones kept under that ID from now on, and
	/// the got flags wait for the launcher's GetAchieveResult (LoadAchievement).
	/// </summary>
	public static void AutoLoad(string userID)
	{
		AchievementManager.mUserID = userID;
		AchievementManager.mInitOK = false;
		AchievementManager.AchievementList = LoadTable();
	}

	/// <summary>
	/// The table as iMaxAchievementCount entries, none got.
	/// </summary>
	public static ArrayList LoadTable()
	{
		ArrayList list = new ArrayList();
		for(int i = 0; i < iMaxAchievementCount; i++)
		{
			AchievementData data = new AchievementData();
			data.ID = i + 1;
			data.Kind = 3;
			if(i < sTable.Length)
			{
				string[] row = sTable[i].Split(';');
				data.VarName = row[0];
				data.Count = int.Parse(row[1]);
				data.Kind = int.Parse(row[2]);
				data.Name = row[3];
				data.Description = row[4];
			}
			list.Add(data);
		}
		return list;
	}
}
