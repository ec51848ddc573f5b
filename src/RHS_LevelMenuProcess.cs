/*
 * Drives the level-selection screen for the current stage: it builds a list of two or four level
 * entries, tracks which one is highlighted, and lets the player step between them with arrows or
 * queued direction messages, enter an unlocked level, or go back. Each step plays a transition
 * clip on levelMenu. While a clip name is recorded, Update only waits for the clip to end, and
 * updateUIAnim then moves the highlight and shows the lock and star count for the new level. Input
 * is ignored during these clips, and a chosen back target is acted on only once no clip is
 * playing.
 */
using UnityEngine;
using System.Collections;

public class RHS_LevelMenuProcess : MonoBehaviour 
{
	public Transform uiCamera;
	public Transform levelMenu;
	
	/// <summary>
	/// Zero-based position in menuList; the level numbers passed to GetLevelState and
	/// processMenuAnim are this plus one.
	/// </summary>
	private int menuIndex;
	/// <summary>
	/// Earliest Time.time at which onMenuMove accepts another step; moveDelayTime is added after
	/// each accepted step.
	/// </summary>
	private float lastMoveTime;
	private float moveDelayTime;

	/// <summary>
	/// Level entry currently drawn as active; it lags behind menuIndex until the transition clip
	/// finishes.
	/// </summary>
	private GameObject curHilightMenu;
	private Transform curAnimMenu;
	private float curAnimTime;
	
	private GameObject stageInfoMenu; 
	private GameObject leftArrowMenu;
	private GameObject rightArrowMenu;
	private GameObject nextButtonMenu;
	private GameObject backButtonMenu;
	
	private GameObject lockMenu;
	private GameObject starButtonMenu1;
	private GameObject starButtonMenu2;
	private GameObject starButtonMenu3;
	private GameObject starButtonMenu4;
	private GameObject starButtonMenu5;
	
	/// <summary>
	/// Set by playMenuAnim; while it is non-empty, Update hands control to updateUIAnim instead of
	/// reading input.
	/// </summary>
	private string curAnimName = string.Empty;
	private float menuAnimSpeed = 1.0f;
	/// <summary>
	/// Scene to leave for; once set, Update stops polling input and requests the scene change on
	/// every frame it runs without an active clip.
	/// </summary>
	private string nextSceneName = string.Empty;
	/// <summary>
	/// Level entries in on-screen order, held as GameObjects; its count sets the wrap range in
	/// onMenuMove and the right-arrow limit in onMenuSelect.
	/// </summary>
	private ArrayList menuList = new ArrayList();
	
	private void Awake()
	{
		// Global state is initialised before initMenu, which reads g_StageIndex.
		RHS_GlobalProcess.InitGlobal();
		initMenu();
	}
	
	private void Start() 
	{
		RHS_SoundProcess.PlayMusic("AJM001");
		RHS_GlobalProcess.SetFifoScene(1, 1);
		// Drops messages left over from the previous scene so checkFifoMenu does not act on them.
		RHS_GlobalProcess.ClearFifoMessage();
		RHS_LoadingProcess.SetSwitchBgVisible(false);
		// The opening fade uses the same bookkeeping as level transitions, so input stays blocked
		// until it ends, and updateUIAnim then reveals the lock and stars for level 1.
		playMenuAnim(levelMenu, "SelectStageLevel_Fade", menuAnimSpeed, false, WrapMode.Once);
	}

	private void Update() 
	{
		if(curAnimName != string.Empty)
		{
			updateUIAnim();
		}
		else
		{
			if(nextSceneName != string.Empty)
			{
				// Only the main menu has its own return call; any other name, such as the
				// RHS_StageMenu set by onMenuEsc, goes through ChangeLevel.
				if(nextSceneName == "RHS_MainMenu")
				{
					RHS_GlobalProcess.ReturnMainMenu(false);
				}
				else
				{
					RHS_GlobalProcess.ChangeLevel(nextSceneName);
				}
			}
			else
			{
				// Clicks are read only on Android or when a cursor is shown; queued messages are
				// read in every case.
				if(RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor)
				{
					checkPadInput();
				}
				
				checkFifoMenu();
			}
		}
	}
	
	private void initMenu()
	{
		menuList.Clear();
		// Stage 5 offers two levels, so entries 03 and 04 are hidden and left out of menuList,
		// which limits navigation to indices 0 and 1.
		if(RHS_GlobalProcess.g_StageIndex == 5)
		{
			menuList.Add(levelMenu.Find("Aj_Menu_Stage_Level_01").gameObject);
			menuList.Add(levelMenu.Find("Aj_Menu_Stage_Level_02").gameObject);
			levelMenu.Find("Aj_Menu_Stage_Level_03").gameObject.active = false;
			levelMenu.Find("Aj_Menu_Stage_Level_04").gameObject.active = false;
		}
		else
		{
			menuList.Add(levelMenu.Find("Aj_Menu_Stage_Level_01").gameObject);
			menuList.Add(levelMenu.Find("Aj_Menu_Stage_Level_02").gameObject);
			menuList.Add(levelMenu.Find("Aj_Menu_Stage_Level_03").gameObject);
			menuList.Add(levelMenu.Find("Aj_Menu_Stage_Level_04").gameObject);
		}
		
		stageInfoMenu = levelMenu.Find("Stage_Tietal").gameObject;
		leftArrowMenu = levelMenu.Find("Aj_Ui_Back").gameObject;
		rightArrowMenu = levelMenu.Find("Aj_Ui_Next").gameObject;
		nextButtonMenu = levelMenu.Find("Next").gameObject;
		backButtonMenu = levelMenu.Find("Back").gameObject;
		
		lockMenu = levelMenu.Find("Aj_Btn_SelectBox_Lock").gameObject;
		starButtonMenu1 = levelMenu.Find("Aj_Star_01").gameObject;
		starButtonMenu2 = levelMenu.Find("Aj_Star_02").gameObject;
		starButtonMenu3 = levelMenu.Find("Aj_Star_03").gameObject;
		starButtonMenu4 = levelMenu.Find("Aj_Star_04").gameObject;
		starButtonMenu5 = levelMenu.Find("Aj_Star_05").gameObject;
		
		// Starts on the first level with lock and stars hidden; they appear when the opening fade
		// clip ends.
		menuIndex = 0;		
		curHilightMenu = menuList[menuIndex] as GameObject;
		notifyMenuState(curHilightMenu, RHS_MenuState.Active, 0, false);
		lockMenu.renderer.enabled = false;
		showStarNum(0);
		
		// The stage info texture is picked by the zero-based stage number, e.g. stage 3 uses
		// texture 2.
		stageInfoMenu.SendMessage("setTexture", RHS_GlobalProcess.g_StageIndex - 1);
		stageInfoMenu.SendMessage("setState", RHS_MenuState.TextureIndex2);
		
		lockMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Btn_SelectBox_Lock");
		levelMenu.Find("Tietal_SelectStage").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Tietal_SelectStage");
		nextButtonMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Btn_Back");
		backButtonMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Btn_Next");
		// Each level entry's texture is replaced by the localized picture named after its current
		// texture with the last three characters cut off.
		levelMenu.Find("Aj_Menu_Stage_Level_01").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(levelMenu.Find("Aj_Menu_Stage_Level_01").renderer.material.mainTexture.name.Substring(0, levelMenu.Find("Aj_Menu_Stage_Level_01").renderer.material.mainTexture.name.Length - 3));
		levelMenu.Find("Aj_Menu_Stage_Level_02").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(levelMenu.Find("Aj_Menu_Stage_Level_02").renderer.material.mainTexture.name.Substring(0, levelMenu.Find("Aj_Menu_Stage_Level_02").renderer.material.mainTexture.name.Length - 3));
		levelMenu.Find("Aj_Menu_Stage_Level_03").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(levelMenu.Find("Aj_Menu_Stage_Level_03").renderer.material.mainTexture.name.Substring(0, levelMenu.Find("Aj_Menu_Stage_Level_03").renderer.material.mainTexture.name.Length - 3));
		levelMenu.Find("Aj_Menu_Stage_Level_04").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(levelMenu.Find("Aj_Menu_Stage_Level_04").renderer.material.mainTexture.name.Substring(0, levelMenu.Find("Aj_Menu_Stage_Level_04").renderer.material.mainTexture.name.Length - 3));
	}	
	
	private void onMenuMove(int row)
	{
		if(Time.time < lastMoveTime)
		{
			return;
		}
		
		lastMoveTime = Time.time + moveDelayTime;
		// The step sound plays before the empty-list check, so it sounds even when nothing can
		// move.
		RHS_SoundProcess.PlaySound("AJS003");	
	
		if(menuList.Count == 0) 
		{
			return;
		}
		
		// Lock and stars stay hidden during the transition and are redrawn by updateUIAnim when it
		// ends.
		lockMenu.renderer.enabled = false;
		showStarNum(0);
		int lastIndex = menuIndex;
		// Wraps the index around the list, e.g. with four entries at index 0 a step of -1 gives -1
		// + 4 = 3, and at index 3 a step of 1 gives 3 + 1 - 4 = 0.
		int mendRow = row % menuList.Count;
		int curIndex = menuIndex + mendRow;
		
		if(curIndex < 0)
		{
			menuIndex += mendRow + menuList.Count;
		}
		else if(curIndex > menuList.Count - 1)
		{
			menuIndex += mendRow - menuList.Count;
		}
		else
		{
			menuIndex = curIndex;
		}
		
		// Passes one-based levels; only moves between neighbours have clips, so a wrapped move
		// starts no clip.
		processMenuAnim(lastIndex + 1, menuIndex + 1);
		stageInfoMenu.SendMessage("setState", menuIndex);
	}
	
	private void checkPadInput()
	{
		// Without a UI camera, clicks are not handled at all.
		if(!uiCamera)
		{
			return;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = uiCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitResult;

			if(Physics.Raycast(ray, out hitResult, Mathf.Infinity))
			{
				GameObject hitMenu = hitResult.transform.gameObject;
			
				// Next confirms the highlighted entry and Back leaves; any other hit goes to
				// onMenuSelect, which acts only on the arrows and the highlighted entry.
				if(hitMenu == nextButtonMenu)
				{
					onMenuSelect(curHilightMenu);
				}
				else if(hitMenu == backButtonMenu)
				{
					onMenuEsc();
				}
				else
				{
					onMenuSelect(hitMenu);
				}
			}
		}
	}
	
	private void checkFifoMenu()
	{
		// Messages are matched by substring in this order and only the first match acts; Up maps
		// to the left arrow and Down to the right.
		string msg = RHS_GlobalProcess.GetFifoMsg(true);
		if(msg.IndexOf("Left") >= 0)
		{
			onMenuSelect(leftArrowMenu);
		}
		else if(msg.IndexOf("Right") >= 0)
		{
			onMenuSelect(rightArrowMenu);
		}
		else if(msg.IndexOf("Up") >= 0)
		{
			onMenuSelect(leftArrowMenu);
		}
		else if(msg.IndexOf("Down") >= 0)
		{
			onMenuSelect(rightArrowMenu);
		}
		else if(msg.IndexOf("Back") >= 0)
		{
			onMenuEsc();
		}
		else if(msg.IndexOf("Enter") >= 0)
		{
			onMenuSelect(curHilightMenu);
		}
	}

	private void processMenuAnim(int last, int cur)
	{
		// Each pair of neighbouring levels shares one clip, played forward toward the higher level
		// and backward (negative speed) toward the lower, e.g. moving from 3 to 2 plays
		// SelectStageLevel_2to3 at -menuAnimSpeed.
		if(last == 1)
		{
			if(cur == 2)
			{
				playMenuAnim(levelMenu, "SelectStageLevel_1to2", menuAnimSpeed, false, WrapMode.Once);
			}
		}
		else if(last == 2)
		{
			if(cur == 1)
			{
				playMenuAnim(levelMenu, "SelectStageLevel_1to2", -menuAnimSpeed, false, WrapMode.Once);
			}
			else if(cur == 3)
			{
				playMenuAnim(levelMenu, "SelectStageLevel_2to3", menuAnimSpeed, false, WrapMode.Once);
			}
		}
		else if(last == 3)
		{
			if(cur == 2)
			{
				playMenuAnim(levelMenu, "SelectStageLevel_2to3", -menuAnimSpeed, false, WrapMode.Once);
			}
			else if(cur == 4)
			{
				playMenuAnim(levelMenu, "SelectStageLevel_3to4", menuAnimSpeed, false, WrapMode.Once);
			}		
		}
		else if(last == 4)
		{
			if(cur == 3)
			{
				playMenuAnim(levelMenu, "SelectStageLevel_3to4", -menuAnimSpeed, false, WrapMode.Once);
			}
		}
	}
	
	private void notifyMenuState(GameObject hitMenu, RHS_MenuState state, int index, bool list)
	{
		// Messages reach components on the target by method name; setTexture is sent only for
		// TextureIndex and setMaterialList only when list is true, while setState is always sent
		// last.
		if(state == RHS_MenuState.TextureIndex)
		{
			hitMenu.SendMessage("setTexture", index);
		}
		
		if(list)
		{
			hitMenu.SendMessage("setMaterialList", list);
		}
		
		hitMenu.SendMessage("setState", state);
	}

	private void playMenuAnim(Transform menu, string animName, float speed, bool mid, WrapMode mode)
	{
		// A zero speed starts no clip and leaves the bookkeeping as it is.
		if(speed == 0)
		{
			return;
		}
	
		AnimationState curAnimState = menu.animation[animName];
		if(curAnimState)
		{
			curAnimState.speed = speed;
			curAnimState.wrapMode = mode;
			
			// A reversed clip starts at its end so that it plays backward over its full length.
			if(speed < 0)
			{
				curAnimState.time = curAnimState.length;
			}
			else
			{
				curAnimState.time = 0;
			}
			
			float animSpeed = Mathf.Abs(curAnimState.speed);
			curAnimMenu = menu;
			curAnimName = animName;
			// Expected duration in seconds, e.g. a 2 second clip at speed -1 gives 2; with mid the
			// clip starts halfway and the duration is halved.
			curAnimTime = curAnimState.length / animSpeed;
			
			if(mid)
			{
				curAnimState.time = curAnimState.length / 2.0f;
				curAnimTime /= 2.0f;
			}
			
			menu.animation.Play(animName);
		}
		else
		{
			// When the clip is missing, curAnimName stays empty, so Update keeps handling input as
			// if no transition had started.
			Debug.Log("Can not found anim: " + animName);
		}
	}
	
	private void updateUIAnim()
	{
		// Runs each frame while a clip is recorded; all the work happens on the first frame the
		// clip is no longer playing.
		if(!curAnimMenu.animation.IsPlaying(curAnimName))
		{
			curAnimName = string.Empty;
			curAnimTime = 0;
			curAnimMenu = null;
			// Messages queued during the transition are discarded.
			RHS_GlobalProcess.ClearFifoMessage();
			// Level state is looked up by the one-based level: state 1 shows the lock unless
			// mNotLuck is set, and a state above 1 shows that state minus one stars, e.g. 4 gives
			// three stars.
			int levelState = RHS_GlobalProcess.GetLevelState(RHS_GlobalProcess.g_StageIndex, menuIndex + 1);
			
			if(MDefineCenter.Instance().mNotLuck)
			{
				lockMenu.renderer.enabled = false;
			}
			else
			{
				if(levelState == 1)
				{
					lockMenu.renderer.enabled = true;
				}
				else
				{
					lockMenu.renderer.enabled = false;
				}				
			}
						
			if(levelState > 1)
			{
				showStarNum(levelState - 1);
			}
			else
			{
				showStarNum(0);
			}
			
			// The highlight moves only now, so curHilightMenu and menuIndex agree again after each
			// finished clip.
			GameObject hitMenu = menuList[menuIndex] as GameObject;
			notifyMenuState(curHilightMenu, RHS_MenuState.DisActive, 0, false);	
			notifyMenuState(hitMenu, RHS_MenuState.Active, 0, false);
			curHilightMenu = hitMenu;
			
			// Textures are refreshed from each entry's current texture name with any _cn removed.
			levelMenu.Find("Aj_Menu_Stage_Level_01").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(levelMenu.Find("Aj_Menu_Stage_Level_01").renderer.material.mainTexture.name.Replace("_cn", ""));
			levelMenu.Find("Aj_Menu_Stage_Level_02").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(levelMenu.Find("Aj_Menu_Stage_Level_02").renderer.material.mainTexture.name.Replace("_cn", ""));
			levelMenu.Find("Aj_Menu_Stage_Level_03").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(levelMenu.Find("Aj_Menu_Stage_Level_03").renderer.material.mainTexture.name.Replace("_cn", ""));
			levelMenu.Find("Aj_Menu_Stage_Level_04").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(levelMenu.Find("Aj_Menu_Stage_Level_04").renderer.material.mainTexture.name.Replace("_cn", ""));
		}
	}	

	private void onMenuSelect(GameObject menuObj)
	{
		// Arrows at either end of the list do nothing, so onMenuMove is never asked to wrap from
		// here.
		if(menuObj == leftArrowMenu)
		{
			if(menuIndex != 0)
			{
				onMenuMove(-1);
			}
		}
		else if(menuObj == rightArrowMenu)
		{
			if(menuIndex != menuList.Count - 1)
			{
				onMenuMove(1);
			}
		}
		else if(menuObj == curHilightMenu)
		{
			// A level can be entered when its state is not 1, or whenever mNotLuck is set.
			if((RHS_GlobalProcess.GetLevelState(RHS_GlobalProcess.g_StageIndex, menuIndex + 1) != 1
				|| MDefineCenter.Instance().mNotLuck))
			{						
				RHS_SoundProcess.PlaySound("AJS002");
				RHS_GlobalProcess.g_LevelIndex = menuIndex + 1;
				string stageName = "Stage" + RHS_GlobalProcess.g_StageIndex.ToString();
				// For example, stage 2 and level 3 give Stage2_3.
				RHS_GlobalProcess.g_LevelName = stageName + "_"  + RHS_GlobalProcess.g_LevelIndex.ToString();
				
				// Single mode loads the level here; otherwise the level name is handed to
				// RHS_NetProcess.CreateGame.
				if(RHS_GlobalProcess.g_IsSingleMode)
				{
					RHS_GlobalProcess.LoadGameLevel();
				}
				else
				{
					RHS_NetProcess.CreateGame(RHS_GlobalProcess.g_LevelName);
				}
			}
		}
	}

	private void onMenuEsc()
	{
		RHS_SoundProcess.PlaySound("AJS004");
		// The scene switch is left to Update, which acts on it in a frame with no clip playing.
		nextSceneName = "RHS_StageMenu";
	}

	private void showStarNum(int num)
	{
		// All five stars are hidden first, then the first num are shown; values outside 1 to 5
		// leave all of them hidden.
		starButtonMenu1.renderer.enabled = false;
		starButtonMenu2.renderer.enabled = false;
		starButtonMenu3.renderer.enabled = false;
		starButtonMenu4.renderer.enabled = false;
		starButtonMenu5.renderer.enabled = false;
		
		if(num == 1)
		{
			starButtonMenu1.renderer.enabled = true;
		}
		else if(num == 2)
		{
			starButtonMenu1.renderer.enabled = true;
			starButtonMenu2.renderer.enabled = true;
		}
		else if(num == 3)
		{
			starButtonMenu1.renderer.enabled = true;
			starButtonMenu2.renderer.enabled = true;
			starButtonMenu3.renderer.enabled = true;
		}
		else if(num == 4)
		{	
			starButtonMenu1.renderer.enabled = true;
			starButtonMenu2.renderer.enabled = true;
			starButtonMenu3.renderer.enabled = true;
			starButtonMenu4.renderer.enabled = true;
		}
		else if(num == 5)
		{	
			starButtonMenu1.renderer.enabled = true;
			starButtonMenu2.renderer.enabled = true;
			starButtonMenu3.renderer.enabled = true;
			starButtonMenu4.renderer.enabled = true;
			starButtonMenu5.renderer.enabled = true;
		}
	}
}
