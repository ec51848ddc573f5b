/*
 * Draws the loading screen and tracks its state, which other code moves with LoadingStart,
 * LoadingEnd and LoadingClear while RHS_GlobalProcess.StartGameLevel can set LoadWait. OnGUI draws
 * the background in every state but LoadNone and picks the text by state; in LoadEnd it times a
 * fixed three-second sequence, switching text halfway and then calling StartGameLevel. Awake also
 * creates the hidden, persistent switch background that SetSwitchBgVisible toggles.
 */
using UnityEngine;

public enum RHS_LoadState
{
	LoadNone,
	LoadIng,
	LoadWait,
	LoadEnd,
}

public class RHS_LoadingProcess : MonoBehaviour
{
	public static GameObject g_SwitchBg;
	public static RHS_LoadState	g_LoadState;
	private static float beginTime;
	private static float lastTime;
	/// <summary>
	/// Length of the LoadEnd sequence in real seconds; the text switches at half of it.
	/// </summary>
	private static float loadTotalTime = 3.0f;
	private static int texIndex;
	/// <summary>
	/// Chooses the LoadIng text; LoadingStart sets it, and LoadingEnd and LoadingClear reset it.
	/// </summary>
	private static bool isShowAll;
	// Use this for initialization
	void Awake ()
	{
		g_LoadState = RHS_LoadState.LoadNone;
		g_SwitchBg = RHS_GlobalProcess.CreatGlobalObject("RHS/Common/SwitchBG");
		g_SwitchBg.name = "RHS_GameSwitchBG";
		g_SwitchBg.SetActiveRecursively(false);
	}
	public static void SetSwitchBgVisible(bool show)
	{
		g_SwitchBg.SetActiveRecursively (show);
	}
	public static void LoadingStart(bool showAll)
	{
		g_LoadState = RHS_LoadState.LoadIng;
		isShowAll = showAll;
	}
	public static void LoadingEnd()
	{
		g_LoadState = RHS_LoadState.LoadEnd;
		texIndex = 0;
		// Both timestamps restart here, so each LoadEnd sequence begins with text 02.
		lastTime = Time.realtimeSinceStartup;
		beginTime = Time.realtimeSinceStartup;
		isShowAll = false;
	}
	public static void LoadingClear()
	{
		g_LoadState = RHS_LoadState.LoadNone;
		isShowAll = false;
	}
	public static bool IsLoading()
	{
		if(g_LoadState!=RHS_LoadState.LoadNone)
			return true;
		return false;

	}
	void OnGUI()
	{	
		// Lower depth draws on top, so GUI scripts with a depth below 1 appear over this screen.
		GUI.depth = 1;
		// Layout is in percent of the screen: the text sits 40% across and 80% down, 40% wide and
		// 9% tall, e.g. at 512,576 sized 512x64.8 on 1280x720.
		float xUnit = Screen.width / 100.0f;
		float yUnit = Screen.height / 100.0f;
		float xpos = xUnit * 40.0f;
		float ypos = yUnit * 80.0f;
		float wid = xUnit * 40.0f;
		float hei = yUnit * 9.0f;

		if(g_LoadState != RHS_LoadState.LoadNone)
		{

			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),RHS_GUIProcess.GetPicture("Aj_Loading-Backround"));
		}
		if(g_LoadState == RHS_LoadState.LoadIng)
		{
			if(isShowAll)
			{
				GUI.DrawTexture(new Rect(xpos,ypos,wid,hei),RHS_GUIProcess.GetLanguagePicture("Loading_Text_03"));
			}
			else
			{
				GUI.DrawTexture(new Rect(xpos,ypos,wid,hei),RHS_GUIProcess.GetLanguagePicture("Loading_Text_01"));
			}
		}
		else if(g_LoadState == RHS_LoadState.LoadWait)
		{
			GUI.DrawTexture(new Rect(xpos,ypos,wid,hei),RHS_GUIProcess.GetLanguagePicture("Loading_Text_04"));
		}
		else if(g_LoadState == RHS_LoadState.LoadEnd)
		{
			float nowTime = Time.realtimeSinceStartup;
			// Example: LoadingEnd at 10 s shows text 02 until 11.5 s and text 03 until 13 s, then
			// calls StartGameLevel, repeating that call on every OnGUI pass until the state leaves
			// LoadEnd.
			if(nowTime - beginTime >= loadTotalTime)
			{
				RHS_GlobalProcess.StartGameLevel();
			}
			else if(nowTime - lastTime >= loadTotalTime / 2.0f)
			{
				lastTime = nowTime;
				texIndex++;
				if(texIndex > 1)
					texIndex = 1;
			}
			if(texIndex == 0)
			{
				GUI.DrawTexture(new Rect(xpos,ypos,wid,hei),RHS_GUIProcess.GetLanguagePicture("Loading_Text_02"));
			}
			else if(texIndex == 1)
			{
				GUI.DrawTexture(new Rect(xpos,ypos,wid,hei),RHS_GUIProcess.GetLanguagePicture("Loading_Text_03"));
			}
		}
	}
}
