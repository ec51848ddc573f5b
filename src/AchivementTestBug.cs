/*
 * Draws a tester panel with Unity's immediate-mode GUI on every frame. One row adds a typed count
 * to a named achievement counter. Another sends a commit number plus game ID to the server, and a
 * button asks for all achievements through RHS_GameFifo. sResult shows the last commit.
 */
using UnityEngine;

public class AchivementTestBug : MonoBehaviour
{
	private int count;
	private string key = string.Empty;
	private	string num = string.Empty ;
	private string mCommitNO = string.Empty;
	private string mGameID = "363";
	static public string sResult = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnGUI()
	{
		GUI.Label (new Rect(50,100,30,25), "Key");
		key = GUI.TextField (new Rect (80,100,100,20), key);
		
		GUI.Label (new Rect (185,100,30,25),"Count");
		num = GUI.TextField (new Rect (225,100,25,20), num);
		
		
		GUI.Label (new Rect(50,150,100,25),"CommitNO");
		mCommitNO = GUI.TextField (new Rect(225,150,50,20), mCommitNO);
		
		mGameID = GUI.TextField (new Rect(150,150,50,20), mGameID);
			
		if(	GUI.Button (new Rect( 300,150, 100,20), "Commit") )
		{
			// Both fields are parsed as 16-bit integers and only their sum is sent;
			// Convert.ToInt16 throws on empty or non-numeric text.
			AchievementManager.CommitDataToServer( System.Convert.ToInt16( mCommitNO ) + System.Convert.ToInt16( mGameID ) );
			sResult = "Commit :" + System.Convert.ToInt16( mCommitNO );
		}
		
		if( GUI.Button (new Rect(50,250, 100,20), "GetAll")) {
			RHS_GameFifo.SendMsg( "GetAchieve", "1P" );
		}
		
		GUI.Label (new Rect (50,200,1000,20), sResult);
		
		if (GUI.Button(new Rect(250,100,100,20), "Check"))
		{
			for ( int i = 0; i < AchievementManager.AchievementList.Count; i++)
			{
				AchievementData data = (AchievementData)AchievementManager.AchievementList[i];
				
				// The label is drawn for every entry before the match, and the loop stops at the
				// first entry whose VarName equals the key.
				if ( data.VarName != key )
				{
					GUI.Label (new Rect (30,10,100,20), "Input errors, please retry!");
				}
				else
				{
					// When the text does not parse, TryParse sets count to 0, so the counter is
					// bumped by 0.
					int.TryParse( num, out count );
					AchievementManager.AddVarCount (key, count );
					Debug.Log ( "key:" + key + "count:" + count );
					break;
				}
			}
		}
		
	}
}
