using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum RHS_MainMenuState
{
    MainMenu_Start,
    MainMenu_Lite,
    MainMenu_Full,
}

public class RHS_MainMenuProcess : MonoBehaviour
{
    public Transform uiCamera;

    public Transform startMenu;
    public Transform mainMenu_1;
    public Transform mainMenu_2;

    private string curAnimName = string.Empty;
    private float menuAnimSpeed = 1.0f;
    private string nextSceneName = string.Empty;
    private int menuIndex = 0;
    private ArrayList menuList = new ArrayList();
    private ArrayList startMenu_child = new ArrayList();
    private ArrayList mainMenu_1_child = new ArrayList();
    private ArrayList mainMenu_2_child = new ArrayList();
    private float lastMoveTime = 0;
    private float moveDelayTime = 0;

    protected bool bOnceInit = true;

    private GameObject curHilightMenu;
    private Transform curAnimMenu;
    private float curAnimTime = 0;

    GameObject mAchivementBtn;
    public static RHS_MainMenuState g_MenuState;

    void Awake()
    {		
		RHS_GlobalProcess.InitGlobal();
        initMenu();
        changeMenuState(g_MenuState);
		
		int num = UnityEngine.Random.Range(1, 6);
		
		RHS_SceneLoad sceneload = GetComponent<RHS_SceneLoad>();
		sceneload.LoadScene(num);
		
		string sAnimationStr = "Stage0" + num.ToString()+"_C";
		GameObject cam = GameObject.Find("Camera_0"+num.ToString());
		AnimationState animState = cam.animation[sAnimationStr];
		animState.speed = 1;
		animState.wrapMode = WrapMode.Loop;
		cam.animation.Play(sAnimationStr);
		
		RHS_OptionMenuProcess.curResolution = PlayerPrefs.GetInt("RHS_ResolutionVal", MDefineCenter.Instance().mDefultResolution);
		
		StartCoroutine(InvokeCloseLoading());
		if(!SytaVanManager.mFirstShow){
			SytaVanManager.Show();
		}
		SytaVanManager.mFirstShow = true;
    }
	
	IEnumerator InvokeCloseLoading()
	{
		yield return new WaitForSeconds(1.0f);
		RHS_LoadingProcess.LoadingClear();
	}

    // Use this for initialization
    void Start()
    {
        RHS_SoundProcess.PlayMusic("AJM001");
        RHS_GlobalProcess.SetFifoScene(1, 1);
        RHS_GlobalProcess.ClearFifoMessage();
        mAchivementBtn = transform.FindChild("MainMenu/Achievment").gameObject;
        mAchivementBtn.SetActiveRecursively(false);
        mAchivementBtn.transform.localScale = new Vector3(0.7f, 0.3f, 1);

        transform.position = new Vector3(0, -30, 0);
        RHS_LoadingProcess.LoadingClear();
    }

    // Update is called once per frame
    void Update()
    {
        if (curAnimName != string.Empty)
        {
            updateUIAnim();
        }
        else if (nextSceneName != string.Empty)
        {
            if (nextSceneName == "RHS_MainMenu" )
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
            if (RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor)
            {
                checkPadInput();
            }
            checkFifoMenu();

            if (RHS_GameFifo.Devices[0].Status == enumDeviceStatus.Connected)
            {
                if (MDefineCenter.Instance().mUseAchivement)
                {
                    if (string.IsNullOrEmpty(RHS_GlobalProcess.UserID))
                    {
                        mAchivementBtn.SetActiveRecursively(false);
                        return;
                    }
                    mAchivementBtn.SetActiveRecursively(true);
                }

            }
        }
    }
    
    void initMenu()
    {
        startMenu_child.Clear();
        startMenu_child.Add(startMenu.gameObject);

        mainMenu_1_child.Clear();
        mainMenu_1_child.Add(mainMenu_1.Find("FullVersion").gameObject);
        mainMenu_1_child.Add(mainMenu_1.Find("Arcade").gameObject);
        mainMenu_1_child.Add(mainMenu_1.Find("Option").gameObject);
        mainMenu_1_child.Add(mainMenu_1.Find("Exit").gameObject);

        mainMenu_2_child.Clear();
        mainMenu_2_child.Add(mainMenu_2.Find("Option").gameObject);
        mainMenu_2_child.Add(mainMenu_2.Find("Arcade").gameObject);
        mainMenu_2_child.Add(mainMenu_2.Find("Exit").gameObject);

        startMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Btn_Gamestart");

        mainMenu_1.Find("FullVersion").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Menu_Fullversion");
        mainMenu_1.Find("Arcade").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Menu_Arcade");
        mainMenu_1.Find("Option").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Menu_Option");
        mainMenu_1.Find("Exit").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Menu_Exit");

        mainMenu_2.Find("Option").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Menu_Option");
        mainMenu_2.Find("Arcade").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Menu_Arcade");
        mainMenu_2.Find("Exit").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Menu_Exit");
    }

    void changeMenuState(RHS_MainMenuState state)
    {
        g_MenuState = state;
        activeMenu(RHS_MainMenuState.MainMenu_Start, false);
        activeMenu(RHS_MainMenuState.MainMenu_Lite, false);
        activeMenu(RHS_MainMenuState.MainMenu_Full, false);
        activeMenu(state, true);
    }

    void activeMenu(RHS_MainMenuState state, bool active)
    {
        if (state == RHS_MainMenuState.MainMenu_Start)
        {
            startMenu.gameObject.active = active;
            if (active)
            {
                menuIndex = 0;
                menuList = startMenu_child;
                playMenuAnim(startMenu, "Aj_Btn_Gamestart", 0.2f, false, WrapMode.Once);
            }

        } 
        else 
        if (state == RHS_MainMenuState.MainMenu_Full)
        {
            mainMenu_2.gameObject.active = active;
            for (int i = 0; i < mainMenu_2_child.Count; ++i )
            {
                GameObject obj = mainMenu_2_child[i] as GameObject;
                obj.active = active;
            }

            if (active)
            {
                menuIndex = 1;
                menuList = mainMenu_2_child;
            }

        }
        else
        if (state == RHS_MainMenuState.MainMenu_Lite)
        {
            mainMenu_1.gameObject.active = active;
            for (int i = 0; i < mainMenu_1_child.Count; ++i)
            {
                GameObject obj = mainMenu_1_child[i] as GameObject;
                obj.active = active;
            }

            if (active)
            {
                menuIndex = 1;
                menuList = mainMenu_1_child;
            }

        }

        if (active)
        {
            curHilightMenu = menuList[menuIndex] as GameObject;
        }

    }

    void onMenuMove(int row)
    {
        if (g_MenuState == RHS_MainMenuState.MainMenu_Start)
        {
            return;
        }
        if (Time.time < lastMoveTime)
        {
            return;
        }
        lastMoveTime = Time.time + moveDelayTime;
        RHS_SoundProcess.PlaySound("AJS001");

        if (menuList.Count == 0)
        {
            return;
        }

        int lastIndex = menuIndex;
        int move = row % menuList.Count;
        int result = menuIndex + move;
        if (result < 0)
        {
            menuIndex = menuIndex + move + menuList.Count;
        }
        else if (result > menuList.Count - 1)
        {
            menuIndex = menuIndex + move - menuList.Count;
        }
        else
        {
            menuIndex = result;
        }
        GameObject hitMenu = menuList[menuIndex] as GameObject;
        notifyMenuState(curHilightMenu, RHS_MenuState.DisActive, 0, false);
        notifyMenuState(hitMenu, RHS_MenuState.Active, 0, false);

        curHilightMenu = hitMenu;
        StartCoroutine(processMenuAnim(lastIndex + 1, menuIndex + 1));
    }

    void checkPadInput()
    {
        if (!uiCamera)
        {
            return;
        }
        if (RHS_GlobalProcess.IsFingerDown())
        {
            Ray ray = uiCamera.camera.ScreenPointToRay(RHS_GlobalProcess.GetFingerPosition());
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, Mathf.Infinity ))
            {
                GameObject hitMenu = hit.transform.gameObject;
                if (curHilightMenu != hitMenu)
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

    void OnGUI()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        GUI.Label(new Rect(0, 0, 300, 30), RHS_GlobalProcess.g_GameID);
#endif
    }

	public static int newRewardPoint =-1;
    void checkFifoMenu()
    {
        string msg = RHS_GlobalProcess.GetFifoMsg(true);

        if (msg.Length > 0)
		{
            string[] strToken = msg.Split('\t');
			Debug.Log("Dev - Datas :"+ strToken[0]);
			
			if(strToken[0].IndexOf("GetRewardPointResult") >=0){
				
                Debug.Log("Dev - GetRewardPointResult");
				
				string[] result = strToken[0].Split(':');
				
				Debug.Log("str[2]"+result[2]+"str[4]"+result[4]);
				
				int.TryParse(result[2], out RHS_GlobalProcess.iGetAchieveResultStatus);
				
				if(RHS_GlobalProcess.iGetAchieveResultStatus != 0)
					return;
				
				int.TryParse(result[4], out RHS_GlobalProcess.iGetRewardPoint);
				
                newRewardPoint = RHS_GlobalProcess.iGetRewardPoint ;
				Debug.Log("newRewardPoint="+ newRewardPoint);
				
				return;
			}
			
			if(strToken[0].IndexOf("SwitchGameResult") >=0){
				
				string[] token = strToken[0].Split(':');
				RHS_GlobalProcess.sSwitchGameResultMessage = string.Copy(token[1]);
				Debug.Log("Tester sSwitchGameResultMessage="+RHS_GlobalProcess.sSwitchGameResultMessage);
				return;
			}
		}
		if(SytaVanManager.IsEnable && SytaVanDownload.IsFinish)
		{
			SytaVanManager.Me.SytaVanUpdate(msg);			
		}
		else if(MAchivementUIManager.Instance().mUI == null){
				
			if(msg.IndexOf("X") >= 0){
				RHS_GameFifo.SendMsg("GetRewardPoint","1P");
				MAchivementUIManager.IsWaitRewardPointResult =true;
				MAchivementUIManager.Instance().OpenListUI();
			}
			
            if (msg.IndexOf("Left") >= 0)
            {
                onMenuMove(-1);
            }
            else if (msg.IndexOf("Right") >= 0)
            {
                onMenuMove(1);
            }
            else if (msg.IndexOf("Up") >= 0)
            {
                onMenuMove(-1);
            }
            else if (msg.IndexOf("Down") >= 0)
            {
                onMenuMove(1);
            }
            else if (msg.IndexOf("Back") >= 0)
            {
                onMenuEsc();
            }
            else if (msg.IndexOf("Enter") >= 0)
            {
                onMenuSelect();
            }
		}else if(MAchivementUIManager.Instance().mUI != null){
			
			if((string.IsNullOrEmpty(RHS_GlobalProcess.UserID) || !AchievementManager.mInitOK) && msg.IndexOf("Back") < 0){
					return;
			}
			
			 if (msg.IndexOf("Up") >= 0)
			{
				MAchivementUIManager.Instance().ToPageGO(1);
			}
			else if (msg.IndexOf("Down") >= 0)
			{
				MAchivementUIManager.Instance().ToPageGO(-1);
			}
			else if (msg.IndexOf("Back") >= 0)
			{
				MAchivementUIManager.Instance().CloseListUI();
				return;
			}else if (msg.IndexOf("X") >= 0){
				SytaVanManager.Show();
			}
		}
    }
	
	void InvokeSendMsg(){
		RHS_GameFifo.SendMsg("SwitchGame","1P");
		MAchivementUIManager.Instance().IsWaitSwitchGameResult = true;
		MAchivementUIManager.Instance().IsWaitXButtonRelease = false;
	}

    void moveToMenu(GameObject menu)
    {
        if (curHilightMenu == menu)
        {
            return;
        }
        for (int i = 0; i < menuList.Count; ++i)
        {
            if (menuIndex == i)
            {
                continue;
            }
            GameObject findMenu = menuList[i] as GameObject;
            if (findMenu == menu)
            {
                onMenuMove(i - menuIndex);
                break;
            }
        }
    }

    IEnumerator processMenuAnim(int last, int cur)
    {
        if (g_MenuState == RHS_MainMenuState.MainMenu_Full)
        {
            if (last == 1)
            {
                if (cur == 2) //1 -> 2
                {
                    playMenuAnim(mainMenu_2, "Menutype_02_1to2", menuAnimSpeed, false, WrapMode.Once);
                }
                else if (cur == 3) //1 -> 3
                {
                    playMenuAnim(mainMenu_2, "Menutype_02_3to1", -menuAnimSpeed, false, WrapMode.Once);
                }
            }
            else if (last == 2)
            {
                if (cur == 1) //2 <- 1
                {
                    playMenuAnim(mainMenu_2, "Menutype_02_1to2", -menuAnimSpeed, false, WrapMode.Once);
                }
                else if (cur == 3) //2 -> 3
                {
                    playMenuAnim(mainMenu_2, "Menutype_02_2to3", menuAnimSpeed, false, WrapMode.Once);
                }
            }
            else if (last == 3)
            {
                if (cur == 1) //3 -> 1
                {
                    playMenuAnim(mainMenu_2, "Menutype_02_3to1", menuAnimSpeed, false, WrapMode.Once);
                }
                else if (cur == 2) //3 <- 2
                {
                    playMenuAnim(mainMenu_2, "Menutype_02_2to3", -menuAnimSpeed, false, WrapMode.Once);
                }
            }
        }
        else if (g_MenuState == RHS_MainMenuState.MainMenu_Lite)
        {
            if (last == 1)
            {
                if (cur == 2) //1 -> 2
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_1to2", menuAnimSpeed, false, WrapMode.Once);
                }
                else if (cur == 3) //1 -> 3
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_1to2", menuAnimSpeed, false, WrapMode.Once);
                    yield return new WaitForSeconds(curAnimTime / 2 - 0.02f);
                    playMenuAnim(mainMenu_1, "Menutype_01_2to3", menuAnimSpeed, true, WrapMode.Once);
                }
                else if (cur == 4) //1 -> 4
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_4to1", -menuAnimSpeed, false, WrapMode.Once);
                }
            }
            else if (last == 2)
            {
                if (cur == 1) //2 <- 1
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_1to2", -menuAnimSpeed, false, WrapMode.Once);
                }
                else if (cur == 3) //2 -> 3
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_2to3", menuAnimSpeed, false, WrapMode.Once);
                }
                else if (cur == 4) //2 -> 4
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_2to3", menuAnimSpeed, false, WrapMode.Once);
                    yield return new WaitForSeconds(curAnimTime / 2 - 0.02f);
                    playMenuAnim(mainMenu_1, "Menutype_01_3to4", menuAnimSpeed, true, WrapMode.Once);
                }
            }
            else if (last == 3)
            {
                if (cur == 1) //3 <- 1
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_2to3", -menuAnimSpeed, false, WrapMode.Once);
                    yield return new WaitForSeconds(curAnimTime / 2 - 0.02f);
                    playMenuAnim(mainMenu_1, "Menutype_01_1to2", -menuAnimSpeed, true, WrapMode.Once);
                }
                else if (cur == 2) //3 <- 2
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_2to3", -menuAnimSpeed, false, WrapMode.Once);
                }
                else if (cur == 4) //3 -> 4
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_3to4", menuAnimSpeed, false, WrapMode.Once);
                }
            }
            else if (last == 4)
            {
                if (cur == 1) //4 -> 1
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_4to1", menuAnimSpeed, false, WrapMode.Once);
                }
                else if (cur == 2) //4 <- 2
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_3to4", -menuAnimSpeed, false, WrapMode.Once);
                    yield return new WaitForSeconds(curAnimTime / 2 - 0.02f);
                    playMenuAnim(mainMenu_1, "Menutype_01_2to3", -menuAnimSpeed, true, WrapMode.Once);
                }
                else if (cur == 3) //4 <- 3
                {
                    playMenuAnim(mainMenu_1, "Menutype_01_3to4", -menuAnimSpeed, false, WrapMode.Once);
                }
            }
        }
    }
    void playMenuAnim(Transform menu, string animName, float speed, bool mid, WrapMode mode)
    {
        if (speed == 0)
        {
            return;
        }
        AnimationState state = menu.animation[animName];
        if (state)
        {
            //change animation speed
            state.speed = speed;
            state.wrapMode = mode;

            if (speed < 0) //play reverse
            {
                state.time = state.length;
            }
            else
            {
                state.time = 0;
            }

            //to get lateral anim done time
            float animSpeed = Mathf.Abs(state.speed);

            curAnimMenu = menu;
            curAnimName = animName;
            curAnimTime = state.length / animSpeed;
            if (mid)
            {
                state.time = state.length / 2;
                curAnimTime /= 2;
            }

            menu.animation.Play(animName);
        }
        else
        {
            Debug.Log("Can not found anim: " + animName);
        }
    }

    void updateUIAnim()
    {
        if (!curAnimMenu.animation.IsPlaying(curAnimName))
        {
            curAnimName = string.Empty;
            curAnimTime = 0;
            curAnimMenu = null;
            RHS_GlobalProcess.ClearFifoMessage();
        }
    }

    void notifyMenuState(GameObject hitMenu, RHS_MenuState state, int index, bool list)
    {
    }

    void onMenuSelect()
    {
        if (RHS_GameFifo.Devices[0].Status != enumDeviceStatus.Connected)
        {
            return;
        }
        RHS_SoundProcess.PlaySound("AJS002");
        if (g_MenuState == RHS_MainMenuState.MainMenu_Start)
        {
            if (RHS_GlobalProcess.g_ModuleVerson == 0 && RHS_GlobalProcess.g_ShowBuyButton)
            {
                changeMenuState(RHS_MainMenuState.MainMenu_Lite);    
            }
            else
            {
                changeMenuState(RHS_MainMenuState.MainMenu_Full); 
            }
			
        } 
        else 
        if (g_MenuState == RHS_MainMenuState.MainMenu_Lite)
        {
            if (menuIndex == 0)
            {
                RHS_GlobalProcess.BuyFullVerson();
            }
            else
		    if (menuIndex == 1)
            {
                if (RHS_GlobalProcess.g_IsUseNetMode)
                {                    
                    nextSceneName = "RHS_ModeMenu";
                    
                }
                else
                {                    
                    if (RHS_GlobalProcess.g_EvritraVerson)
                    {
						nextSceneName = "RHS_ControlMenu";
                    }
                    else
                    {
						nextSceneName = "RHS_StageMenu";
                    }
                }
            }
            else
            if (menuIndex == 2)
            {
                nextSceneName = "RHS_OptionMenu";
            }
            else
            if (menuIndex == 3)
            {
                RHS_GlobalProcess.ExitGame();
            }
        } else
        if (g_MenuState == RHS_MainMenuState.MainMenu_Full)
        {
            if (menuIndex == 0)
            {
                nextSceneName = "RHS_OptionMenu";
            }
            else
            if (menuIndex == 1)
            {
                if (RHS_GlobalProcess.g_IsUseNetMode)
                {
                    nextSceneName = "RHS_ModeMenu";
                    
                }
                else
                {
                    if (RHS_GlobalProcess.g_EvritraVerson)
                    {
                        nextSceneName = "RHS_ControlMenu";
                    }
                    else
                    {
                        nextSceneName = "RHS_StageMenu";
                    }
                }
            }
            else
            if (menuIndex == 2)
            {
                RHS_GlobalProcess.ExitGame();
            }
        }

    }

    void onMenuEsc()
    {
    }
}
