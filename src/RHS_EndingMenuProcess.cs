using UnityEngine;
using System.Collections;

/// <summary>
/// Scene script of RHS_EndingMenu (after Stage5_2): the ending story a line at a time over its
/// picture, Enter goes on, then the main menu.
/// </summary>
public class RHS_EndingMenuProcess : MonoBehaviour
{
	private ArrayList storyLines;
	private int storyIndex = -1;
	private Texture storyPic;

	void Awake()
	{
		RHS_GlobalProcess.InitGlobal();
		storyLines = RHS_StoryTextData.g_StoryMap[RHS_GlobalProcess.StageEnding] as ArrayList;
		storyPic = RHS_StoryPicData.g_StoryPicMap[RHS_GlobalProcess.StageEnding] as Texture;
		if(storyLines != null && storyLines.Count > 0)
		{
			storyIndex = 0;
		}
	}

	void Start()
	{
		RHS_SoundProcess.PlayMusic("AJM001");
		RHS_GlobalProcess.SetFifoScene(1, 1);
		RHS_GlobalProcess.ClearFifoMessage();
		RHS_LoadingProcess.LoadingClear();
	}

	void Update()
	{
		if(storyIndex < 0 || (RHS_GlobalProcess.GetFifoMsg(true).IndexOf("Enter") >= 0 && RHS_ParkingProcess.StoryNext(storyLines, ref storyIndex)))
		{
			RHS_GlobalProcess.g_LevelIndex = 1;
			RHS_GlobalProcess.ReturnMainMenu(true);
			enabled = false;
		}
	}

	void OnGUI()
	{
		if(storyIndex >= 0)
		{
			RHS_ParkingProcess.DrawStory(storyPic, storyLines, storyIndex);
		}
	}
}
