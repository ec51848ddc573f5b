/*
 * Drives the single-player finish screen, which shows a background animation, a rolling
 * seven-digit score that settles on the real result and awards one to five badges, digit readouts
 * for time and money, a pleasure bar, and a menu of three or four choices. Awake gathers every
 * child object and builds the menu list; Start then hides everything through
 * setSingleFinishMenuActive(false). The public setters fill the readouts, and setScoreMenu starts
 * the roll, which Update advances only while the menu is active. setSingleFinishMenuActive(true)
 * plays the background clip and makes the roll last as long as it. Until both have ended, Update
 * ignores messages from RHS_GlobalProcess and mouse clicks; after that they move the highlight or
 * select an entry.
 */
using UnityEngine;
using System.Collections;

public class RHS_SingleFinishMenuProcess : MonoBehaviour {
	/// <summary>
	/// Clip started by playMenuAnim; while curAnimName is non-empty, input is ignored, until
	/// updateUIAnim sees the clip stop and clears these fields.
	/// </summary>
	private Transform curAnimMenu;
	private string curAnimName = string.Empty;
	/// <summary>
	/// Expected play time in seconds, the clip length divided by the absolute speed;
	/// setSingleFinishMenuActive copies it into randomTotalTime.
	/// </summary>
	private float curAnimTime;
	
	private float menuAnimSpeed = 0.4f;
	private Transform uiCamera;
	
	private GameObject finishMenu;
	private Component[] objectList;
	
	/// <summary>
	/// Digit textures indexed by digit value, shared by the time, money and score readouts, so it
	/// needs entries for 0 to 9.
	/// </summary>
	public Texture[] whiteTimeTexture;
	/// <summary>
	/// setCurPleasureMenu uses indices 0 to 3 here and 0 to 2 in barTexture.
	/// </summary>
	public Texture[] iconTexture;
	public Texture[] barTexture;
	public Texture[] mainMenuTexture;
	
	/// <summary>
	/// Holds three entries, or four when g_ModuleVerson is 0; the fourth has no overlay and
	/// notifyMenuState swaps its own texture instead.
	/// </summary>
	private ArrayList menuList = new ArrayList();
	private int menuIndex;
	private float moveDelayTime = 0.2f;
	private float lastMoveTime;
	private GameObject curHilightMenu;
	
	private GameObject finishMenu1;
	private GameObject finishMenu2;
	private GameObject finishMenu3;
	
	private bool isMenuActive;
	
	private bool isScoreAnim;
	private float randomCurTime;
	/// <summary>
	/// Length of the score roll; replaced by curAnimTime each time the menu is shown.
	/// </summary>
	private float randomTotalTime=1f;
	private float randomCountTime;
	private float randomDelayTime=0.1f;
	private int scoreResult;
	
	private GameObject timeMenu1;
	private GameObject timeMenu2;
	private GameObject timeMenu3;
	private GameObject timeMenu4;
	
	
	private GameObject pleasureIcon;
	private GameObject pleasureBar;
	
	/// <summary>
	/// Bar position at zero and at full pleasure; setCurPleasureMenu interpolates between the two,
	/// using the differences stored in halfLengthX and halfLengthY by Awake.
	/// </summary>
	private float leftPosX = -0.1189364f;
	private float leftPosY = 0.3476944f;
	
	private float midPosX = 0.2242982f;
	private float midPosY = 0.422409f;
	
	private float halfLengthX;
	private float halfLengthY;
	
	/// <summary>
	/// X scale of a full bar.
	/// </summary>
	private float startScale = 0.1101818f;
	
	private GameObject curMoney1;
	private GameObject curMoney2;
	private GameObject curMoney3;
	private GameObject curMoney4;
	private GameObject curMoney5;
	
	private GameObject goalMoney1;
	private GameObject goalMoney2;
	private GameObject goalMoney3;
	private GameObject goalMoney4;
	private GameObject goalMoney5;
	
	private GameObject scoreMenu1;
	private GameObject scoreMenu2;
	private GameObject scoreMenu3;
	private GameObject scoreMenu4;
	private GameObject scoreMenu5;
	private GameObject scoreMenu6;
	private GameObject scoreMenu7;
	
	private GameObject badgeMenu1;
	private GameObject badgeMenu2;
	private GameObject badgeMenu3;
	private GameObject badgeMenu4;
	private GameObject badgeMenu5;
	
	void initMenu()
	{
		uiCamera = transform.Find("GameFinish_Menu_Bg/Gameplay_MenuCamera");
		uiCamera.camera.enabled = true;
		
		// Taken before Finish_Choose_01 is switched off below.
		objectList = GetComponentsInChildren<Transform>();
		finishMenu = transform.Find("GameFinish_Menu_Bg").gameObject;
		
		timeMenu1 = transform.Find("GameFinish_Menu_2/Aj_Clockicon_01").gameObject;
		timeMenu2 = transform.Find("GameFinish_Menu_2/Aj_Clockicon_02").gameObject;
		timeMenu3 = transform.Find("GameFinish_Menu_2/Aj_Clockicon_03").gameObject;
		timeMenu4 = transform.Find("GameFinish_Menu_2/Aj_Clockicon_04").gameObject;
		
		
		curMoney1 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberA_1").gameObject;
		curMoney2 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberA_2").gameObject;
		curMoney3 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberA_3").gameObject;
		curMoney4 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberA_4").gameObject;
		curMoney5 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberA_5").gameObject;
		
		goalMoney1 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberB_1").gameObject;
		goalMoney2 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberB_2").gameObject;
		goalMoney3 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberB_3").gameObject;
		goalMoney4 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberB_4").gameObject;
		goalMoney5 = transform.Find("GameFinish_Menu_2/Aj_Tipicon_NumberB_5").gameObject;
		
		scoreMenu1 = transform.Find("GameFinish_Menu_2/TatolNumber_01").gameObject;
		scoreMenu2 = transform.Find("GameFinish_Menu_2/TatolNumber_02").gameObject;
		scoreMenu3 = transform.Find("GameFinish_Menu_2/TatolNumber_03").gameObject;
		scoreMenu4 = transform.Find("GameFinish_Menu_2/TatolNumber_04").gameObject;
		scoreMenu5 = transform.Find("GameFinish_Menu_2/TatolNumber_05").gameObject;
		scoreMenu6 = transform.Find("GameFinish_Menu_2/TatolNumber_06").gameObject;
		scoreMenu7 = transform.Find("GameFinish_Menu_2/TatolNumber_07").gameObject;
		
		badgeMenu1 = transform.Find("GameFinish_Menu_2/Aj_Badge_01").gameObject;
		badgeMenu2 = transform.Find("GameFinish_Menu_2/Aj_Badge_02").gameObject;
		badgeMenu3 = transform.Find("GameFinish_Menu_2/Aj_Badge_03").gameObject;
		badgeMenu4 = transform.Find("GameFinish_Menu_2/Aj_Badge_04").gameObject;
		badgeMenu5 = transform.Find("GameFinish_Menu_2/Aj_Badge_05").gameObject;
		badgeMenu1.renderer.enabled=false;
		badgeMenu2.renderer.enabled=false;
		badgeMenu3.renderer.enabled=false;
		badgeMenu4.renderer.enabled=false;
		badgeMenu5.renderer.enabled=false;
		
		
		pleasureIcon = transform.Find("GameFinish_Menu_2/Aj_Statusicon").gameObject;
		pleasureBar = transform.Find("GameFinish_Menu_2/Aj_Statusbar").gameObject;
		
		menuList.Clear();
		menuList.Add(transform.Find("GameFinish_Menu_2/Finish_Choose_03").gameObject);
		menuList.Add(transform.Find("GameFinish_Menu_2/Finish_Choose_02").gameObject);
		menuList.Add(transform.Find("GameFinish_Menu_2/Finish_Choose_04").gameObject);
		// Only version 0 gets the fourth entry; otherwise its object is switched off and the list
		// stays at three.
		if(RHS_GlobalProcess.g_ModuleVerson==0)
		{
			menuList.Add(transform.Find("GameFinish_Menu_2/Finish_Choose_01").gameObject);
		}
		else
		{
			transform.Find("GameFinish_Menu_2/Finish_Choose_01").gameObject.SetActiveRecursively(false);
		}
		
		// In notifyMenuState these light up for menuList entries 0, 1 and 2 respectively.
		finishMenu1=transform.Find("GameFinish_Menu_2/Finish_Btn_03").gameObject;
		finishMenu2=transform.Find("GameFinish_Menu_2/Finish_Btn_02").gameObject;
		finishMenu3=transform.Find("GameFinish_Menu_2/Finish_Btn_01").gameObject;
		
		finishMenu1.renderer.enabled=false;
		finishMenu2.renderer.enabled=false;
		finishMenu3.renderer.enabled=false;
		
		menuIndex = 0;
		curHilightMenu = menuList[menuIndex] as GameObject;
		notifyMenuState(curHilightMenu, true);
	}
	
	void Start()
	{
		transform.Find("GameFinish_Menu_Bg/Backround_B").renderer.material.mainTexture=RHS_GUIProcess.GetLanguagePicture("Aj_Finish_Bg");
		
		transform.Find("GameFinish_Menu_Bg/Tietal_Finish").renderer.material.mainTexture=RHS_GUIProcess.GetLanguagePicture("Tietal_Finish");
		transform.Find("GameFinish_Menu_2/Tietal_Finish2").renderer.material.mainTexture=RHS_GUIProcess.GetLanguagePicture("Tietal_Finish2");
		
		
		// Runs after Awake has filled objectList and menuList, which this call needs.
		setSingleFinishMenuActive(false);
	}
	
	void Awake()
	{
		initMenu();
		
		// With the values above, halfLengthX is 0.2242982+0.1189364=0.3432346 and halfLengthY is
		// 0.422409-0.3476944=0.0747146.
		halfLengthX = midPosX - leftPosX;
		halfLengthY = midPosY - leftPosY;
	}
	
	void Update()
	{
		if(!isMenuActive)
		{
			return;
		}
		
		if(curAnimName != string.Empty)
		{
			updateUIAnim();
		}
		
		// The roll runs on scaled Time.deltaTime alongside the background clip; the clip does not
		// hold it back.
		if(isScoreAnim)
		{
			randomCurTime+=Time.deltaTime;
			randomCountTime+=Time.deltaTime;
			if(randomCountTime>=randomDelayTime)
			{
				randomCountTime=0;
				// Random.Range with int arguments excludes the upper bound, so every rolled number
				// has exactly seven digits.
				int randomScore=Random.Range(1111111,9999999);
				setScoreResult(randomScore);
			}
			if (randomCurTime >= randomTotalTime)
			{
				isScoreAnim = false;
				showScoreMenu();
			}
		}
		
		// Input is ignored until both the clip and the roll have ended.
		if(curAnimName != string.Empty || isScoreAnim)
		{
			return;
		}
		if(RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor)
		{
			checkPadInput();
		}
		
		checkInput();
	}
	
	private void checkInput()
	{
		// Matching is by substring, and Enter is tested before the arrows, so a message naming
		// several keys acts on the first match only.
		string msg = RHS_GlobalProcess.GetFifoMsg(true);
		
		// While the achievement pop-up is up, the method returns after this block even when no key
		// matched, so menu keys are held off until the pop-up is cleared.
		if(MAchivementUIManager.Instance().mInfoUI!=null)
		{
			if(msg.IndexOf("Enter")>=0)
			{
				MAchivementUIManager.Instance().CleanInfoJob();
			}
			else if(msg.IndexOf("Back")>=0)
			{
				MAchivementUIManager.Instance().CleanInfoJob();
			}
			else if(msg.IndexOf("X")>=0)
			{
				MAchivementUIManager.Instance().CleanInfoJob();
			}
			else if(msg.IndexOf("Left")>=0 || msg.IndexOf("Right")>=0 ||
				msg.IndexOf("Down")>=0 || msg.IndexOf("Up")>=0)
			{
				MAchivementUIManager.Instance().CleanInfoJob();
			}
			// The key that closes the pop-up does nothing else.
			return;
		}
		
		if(msg.IndexOf("Enter")>=0)
		{
			onMenuSelect();
		}
		else if(msg.IndexOf("Left")>=0)
		{
			onMenuMove(1);
		}
		else if(msg.IndexOf("Right")>=0)
		{
			onMenuMove(-1);
		}
	}
	private void onMenuMove(int row)
	{
		if(curAnimName != string.Empty || isScoreAnim)
		{
			return;
		}
		
		if (Time.realtimeSinceStartup < lastMoveTime)
		{
			return;
		}
		lastMoveTime = Time.realtimeSinceStartup + moveDelayTime;
		RHS_SoundProcess.PlaySound("AJS003");
		// With four entries, index 3 and row 1 give 4, above Count-1, so index becomes 3+1-4=0;
		// index 0 and row -1 give 0-1+4=3.
		row = row % menuList.Count;
		int newMenuIndex = menuIndex + row;
		if(newMenuIndex < 0)
		{
			menuIndex += row + menuList.Count;
		}
		else if(newMenuIndex > menuList.Count - 1)
		{
			menuIndex += row - menuList.Count;
		}
		else
		{
			menuIndex += row;
		}
		GameObject newHilightMenu = menuList[menuIndex] as GameObject;
		notifyMenuState(curHilightMenu, false);
		notifyMenuState(newHilightMenu, true);
		curHilightMenu = newHilightMenu;
		
		Debug.Log("menuIndex="+menuIndex);
	}
	
	private void checkPadInput()
	{
		if(!uiCamera)
		{
			return;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = uiCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			if(Physics.Raycast(ray, out hitInfo, float.PositiveInfinity))
			{
				GameObject hitMenu = hitInfo.transform.gameObject;
				// A hit on the highlighted entry selects it; any other hit goes to moveToMenu,
				// which ignores objects outside menuList.
				if(curHilightMenu != hitMenu)
				{
					moveToMenu(hitMenu);
				}
				else
				{
					onMenuSelect();
				}
			}
		}
	}
	
	private void moveToMenu(GameObject menu)
	{
		if(curHilightMenu == menu)
		{
			return;
		}
		for(int i = 0; i < menuList.Count; i++)
		{
			if(menuIndex == i)
			{
				continue;
			}
			GameObject iter = menuList[i] as GameObject;
			if(iter == menu)
			{
				// Signed distance, e.g. index 3 to entry 1 gives row -2; the throttle in
				// onMenuMove can still drop it.
				onMenuMove(i - menuIndex);
				return;
			}
		}
	}
	
	public void setTimeMenu(int time1,int time2,int time3,int time4)
	{
		// Each argument is used directly as an index into whiteTimeTexture, so it must be a single
		// digit.
		timeMenu1.renderer.material.mainTexture=whiteTimeTexture[time1];
		timeMenu2.renderer.material.mainTexture=whiteTimeTexture[time2];
		timeMenu3.renderer.material.mainTexture=whiteTimeTexture[time3];
		timeMenu4.renderer.material.mainTexture=whiteTimeTexture[time4];
	}
	
	public void setCurMoneyMenu(int money)
	{
		// Splits into five decimal digits, most significant first: 12345 gives 1, 2, 3, 4, 5.
		// Values above 99999 put a number over 9 in the first place.
		int curTime1=money/10000;
		int curTime2=(money%10000)/1000;
		int curTime3=(money%10000%1000)/100;
		int curTime4=(money%10000%1000%100)/10;
		int curTime5=((money%10000%1000)%100)%10;
		
		curMoney1.renderer.material.mainTexture=whiteTimeTexture[curTime1];
		curMoney2.renderer.material.mainTexture=whiteTimeTexture[curTime2];
		curMoney3.renderer.material.mainTexture=whiteTimeTexture[curTime3];
		curMoney4.renderer.material.mainTexture=whiteTimeTexture[curTime4];
		curMoney5.renderer.material.mainTexture=whiteTimeTexture[curTime5];
	}
	
	public void setGoalMoneyMenu(int money)
	{
		// Same five-digit split as setCurMoneyMenu, e.g. 800 gives 0, 0, 8, 0, 0.
		int goalTime1=money/10000;
		int goalTime2=(money%10000)/1000;
		int goalTime3=(money%10000%1000)/100;
		int goalTime4=(money%10000%1000%100)/10;
		int goalTime5=((money%10000%1000)%100)%10;
		
		
		goalMoney1.renderer.material.mainTexture=whiteTimeTexture[goalTime1];
		goalMoney2.renderer.material.mainTexture=whiteTimeTexture[goalTime2];
		goalMoney3.renderer.material.mainTexture=whiteTimeTexture[goalTime3];
		goalMoney4.renderer.material.mainTexture=whiteTimeTexture[goalTime4];
		goalMoney5.renderer.material.mainTexture=whiteTimeTexture[goalTime5];
	}
	
	public void setCurPleasureMenu(int pleasure)
	{
		// Example for 50: coefficient 0.5, x scale 0.1101818*0.5=0.0550909, x
		// 0.2242982-0.3432346*0.5≈0.0527, y 0.422409-0.0747146*0.5≈0.3851; at 0 the bar sits at
		// leftPos, and at 100 it sits at midPos.
		float barcoefficient=pleasure/100f;
		pleasureBar.transform.localScale=new Vector3(startScale*barcoefficient,
		                                  pleasureBar.transform.localScale.y,
		                                  pleasureBar.transform.localScale.z);
		
		pleasureBar.transform.localPosition=new Vector3(midPosX-(halfLengthX*(1-barcoefficient)),
		                                midPosY-(halfLengthY*(1-barcoefficient)),
		                                pleasureBar.transform.localPosition.z
		                                );
		
		// Zero changes only the icon and leaves the bar texture as it was; negative values fall
		// into the <=30 branch.
		if(pleasure==0)
		{
			pleasureIcon.renderer.material.mainTexture=iconTexture[0];
		}
		else if(pleasure<=30)
		{
			pleasureIcon.renderer.material.mainTexture=iconTexture[1];
			pleasureBar.renderer.material.mainTexture=barTexture[0];
		}
		else if(pleasure<=60)
		{
			pleasureIcon.renderer.material.mainTexture=iconTexture[2];
			pleasureBar.renderer.material.mainTexture=barTexture[1];
		}
		else
		{
			pleasureIcon.renderer.material.mainTexture=iconTexture[3];
			pleasureBar.renderer.material.mainTexture=barTexture[2];
		}
	}
	
	public void setScoreMenu(int score)
	{
		// The real score is shown only when Update ends the roll and calls showScoreMenu.
		isScoreAnim=true;
		scoreResult=score;
	}
	public void setScoreResult(int score)
	{
		// Seven digits, most significant first: 1234567 gives 1 through 7; only 0 to 9999999 keeps
		// every digit within 0 to 9.
		int Score1=score/1000000;
		int Score2=(score%1000000)/100000;
		int Score3=(score%1000000%100000)/10000;
		int Score4=(score%1000000%100000%10000)/1000;
		
		int Score5=(score%1000000%100000%10000%1000)/100;
		int Score6=(score%1000000%100000%10000%1000%100)/10;
		int Score7=score%1000000%100000%10000%1000%100%10;
		
		scoreMenu1.renderer.material.mainTexture=whiteTimeTexture[Score1];
		scoreMenu2.renderer.material.mainTexture=whiteTimeTexture[Score2];
		scoreMenu3.renderer.material.mainTexture=whiteTimeTexture[Score3];
		scoreMenu4.renderer.material.mainTexture=whiteTimeTexture[Score4];
		scoreMenu5.renderer.material.mainTexture=whiteTimeTexture[Score5];
		scoreMenu6.renderer.material.mainTexture=whiteTimeTexture[Score6];
		scoreMenu7.renderer.material.mainTexture=whiteTimeTexture[Score7];
	}
	
	public void showScoreMenu()
	{
		// Replaces the last random frame of the roll with the real score.
		setScoreResult(scoreResult);
		int newScore=0;
		
		// Example: 22000 fails <15000 and <20000 and passes <25000, so three badges show and 3 is
		// saved. Badges are only turned on here; initMenu is what hides them.
		if(scoreResult<15000)
		{
			newScore=1;
			badgeMenu1.renderer.enabled=true;
		}
		else if(scoreResult<20000)
		{
			newScore=2;
			badgeMenu1.renderer.enabled=true;
			badgeMenu2.renderer.enabled=true;
		}
		else if(scoreResult<25000)
		{
			newScore=3;
			badgeMenu1.renderer.enabled=true;
			badgeMenu2.renderer.enabled=true;
			badgeMenu3.renderer.enabled=true;
		}
		else if(scoreResult<30000)
		{
			newScore=4;
			badgeMenu1.renderer.enabled=true;
			badgeMenu2.renderer.enabled=true;
			badgeMenu3.renderer.enabled=true;
			badgeMenu4.renderer.enabled=true;
		}
		else
		{
			newScore=5;
			badgeMenu1.renderer.enabled=true;
			badgeMenu2.renderer.enabled=true;
			badgeMenu3.renderer.enabled=true;
			badgeMenu4.renderer.enabled=true;
			badgeMenu5.renderer.enabled=true;
		}
		
		RHS_GlobalProcess.SaveLevel(newScore);
		MAchivementUIManager.GetSingleAchievement();
	}
	
	public void setSingleFinishMenuActive(bool active)
	{
		// Unlike the pause menu, input is enabled at once; the running clip is what holds it off.
		isMenuActive = active;
		foreach (Transform objTran in objectList)
		{
			objTran.gameObject.active = active;
		}
		if(!active)
		{
			// objectList also contains this object, so it is turned back on to keep Update
			// running.
			gameObject.active=true;
		}
		else
		{
			playMenuAnim(finishMenu.transform,"GameFinish_Menu_Bg", menuAnimSpeed, false, WrapMode.Once);
			// For example, a 1 second clip at speed 0.4 gives 2.5 seconds of roll. If the clip is
			// missing, curAnimTime keeps its last value, 0 at first, and the roll ends on its
			// first frame.
			randomTotalTime=curAnimTime;
			finishMenu1.renderer.enabled=false;
			finishMenu2.renderer.enabled=false;
			finishMenu3.renderer.enabled=false;
			
			// Index 3 exists only when g_ModuleVerson is 0, which this test also checks.
			if(RHS_GlobalProcess.g_ModuleVerson==0 && RHS_GlobalProcess.g_ShowBuyButton) {
				menuIndex = 3;
			} else {
				menuIndex = 0;
			}
			
			curHilightMenu = menuList[menuIndex] as GameObject;
			notifyMenuState(curHilightMenu, true);
		}
		
		// Switching on every object in objectList turned Finish_Choose_01 back on, so non-zero
		// versions hide it again.
		if(RHS_GlobalProcess.g_ModuleVerson!=0)
		{
			transform.Find("GameFinish_Menu_2/Finish_Choose_01").gameObject.SetActiveRecursively(false);
		}
	}
	
	private void notifyMenuState(GameObject hitMenu, bool active)
	{
		if(hitMenu == menuList[0])
		{
			finishMenu1.renderer.enabled=active;
		}
		else if(hitMenu == menuList[1])
		{
			finishMenu2.renderer.enabled=active;
		}
		else if(hitMenu == menuList[2])
		{
			finishMenu3.renderer.enabled=active;
		}
		
		// menuList[3] is read only for version 0, the one case where the list has four entries.
		// The first assignment sets NewBuy_n, and when active is false the second replaces it with
		// NewBuy_d.
		if(RHS_GlobalProcess.g_ModuleVerson==0)
		{
			if(hitMenu == menuList[3])
				hitMenu.renderer.material.mainTexture=GetPicture("NewBuy_n");
			
			if(hitMenu == menuList[3] && !active)
				hitMenu.renderer.material.mainTexture=GetPicture("NewBuy_d");
		}
	}
	
	private void onMenuSelect()
	{
		if(curAnimName != string.Empty || isScoreAnim)
		{
			return;
		}
		
		RHS_SoundProcess.PlaySound("AJS002");
		
		// Index meanings follow menuList order: 0 is Finish_Choose_03, 1 is Finish_Choose_02, 2 is
		// Finish_Choose_04 and 3 is Finish_Choose_01.
		if(menuIndex == 3)
		{
			RHS_ParkingProcess.LeaveGame();
		}
		else if(menuIndex == 1)
		{
			RHS_ParkingProcess.RestartGame();
		}
		else if(menuIndex == 0)
		{
			RHS_GlobalProcess.NextGameLevel();
		}
		else if(menuIndex == 2)
		{
			RHS_GlobalProcess.g_LevelIndex=1;
			RHS_GlobalProcess.ReturnMainMenu(true);
		}
	}
	
	private void playMenuAnim(Transform menu, string animName, float speed, bool mid, WrapMode mode)
	{
		// Zero speed returns before any field is set, so no clip blocks input and curAnimTime is
		// unchanged.
		if (speed == 0) return;
		
		AnimationState state = menu.animation[animName];
		if (state)
		{
			state.speed = speed;
			state.wrapMode = mode;
			// A negative speed plays backwards, so playback starts from the end.
			if (speed < 0)
			{
				state.time = state.length;
			}
			else
			{
				state.time = 0;
			}
			float aSpeed = Mathf.Abs(state.speed);
			curAnimMenu = menu;
			curAnimName = animName;
			curAnimTime = state.length / aSpeed;
			// Starting at the midpoint leaves half the clip to play, so the expected time halves
			// too.
			if (mid)
			{
				state.time = state.length / 2.0f;
				curAnimTime /= 2;
			}
			menu.animation.Play(animName);
		}
		else
		{
			Debug.Log("Can not found anim: " + animName);
		}
	}
	
	private void updateUIAnim()
	{
		// Polled each frame from Update; once the clip stops, the fields reset so that Update
		// resumes calling checkPadInput and checkInput, and RHS_GlobalProcess.ClearFifoMessage is
		// called first.
		if (!curAnimMenu.animation.IsPlaying(curAnimName))
		{
			curAnimName = string.Empty;
			curAnimTime = 0.0f;
			curAnimMenu = null;
			RHS_GlobalProcess.ClearFifoMessage();
		}
	}
	
	private Texture GetPicture(string key)
	{
		// Loads from Resources under RHS/Language/; a missing asset, or one that is not a texture,
		// yields null.
		Object obj = Resources.Load("RHS/Language/" + key, typeof(Texture));
		return obj as Texture;
	}
}
