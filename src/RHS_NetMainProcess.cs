/*
 * Drives the network main menu, a carousel of three choices with index 0, 1 or 2, and sets the
 * master server address. Start points MasterServer at an address read once per process from
 * MasterServer.txt in the data folder, or at a fixed address on Android, then plays the menu
 * animation forward. Choosing or backing out plays it in reverse and stores a target scene. Update
 * ignores input while an animation runs and changes scene only after it ends. Mouse ray casts and
 * FIFO messages both feed onMenuSelect.
 */
using UnityEngine;

public class RHS_NetMainProcess : MonoBehaviour {
	
	public Transform uiCamera = null;
	public Transform netMainMenu = null;
	public Texture[] netTextureList;
	
	private float lastMoveTime = 0;
	private float moveDelayTime = 0.0f;
	
	private string curAnimName = string.Empty;
	private Transform curAnimMenu = null;
	private float curAnimTime = 0.0f;
	/// <summary>
	/// Positive plays the menu animation forward; its negation plays it backward when leaving.
	/// </summary>
	private float menuAnimSpeed = 0.7f;
	
	/// <summary>
	/// Choice shown in the center button: 0 leads to RHS_StageMenu, 1 enters the lobby and 2
	/// returns to the main menu.
	/// </summary>
	private int curNetIndex = 0;
	private GameObject curNetMenu = null;
	private GameObject leftNetMenu = null;
	private GameObject rightNetMenu = null;
	private GameObject leftArrowMenu = null;
	private GameObject rightArrowMenu = null;
	private GameObject nextButtonMenu = null;
	private GameObject backButtonMenu = null;
	
	/// <summary>
	/// Set by a choice or by Back, and acted on in Update once the exit animation has finished.
	/// </summary>
	private string nextSceneName = string.Empty;
	
	void Awake()
	{
		RHS_GlobalProcess.InitGlobal();
		
		initMenu();
		RHS_GlobalProcess.g_IsSingleMode = false;
	}
	
	void Start ()
	{
		RHS_SoundProcess.PlayMusic("AJM001");
		RHS_GlobalProcess.SetFifoScene(1, 1);
		RHS_GlobalProcess.ClearFifoMessage();
		RHS_LoadingProcess.SetSwitchBgVisible(false);
		
		//设置master server
		if(isResetIP)
		{
			MasterServer.RequestHostList("null");
			
			masterServerEditIP = MasterServer.ipAddress.ToString();
			masterServerEditPort = MasterServer.port.ToString();
		}
		
		if(!RHS_GlobalProcess.g_IsAndroid)
		{
			// The trimmed file text is used as the address; a missing file yields an empty string
			// and leaves the address unchanged. mInitIP is static, so this runs only on the first
			// start in a process.
			string ip = GetTextFromFile("MasterServer.txt").Trim();
			if(ip != string.Empty && !mInitIP)
			{
				mInitIP = true;
				MasterServer.ipAddress = ip;
				Debug.Log(MasterServer.ipAddress);
			}
		}
		else if (mInitIP == false)
		{
			mInitIP = true;
			MasterServer.ipAddress = "203.0.113.10";
		}
		
		RHS_LoadingProcess.LoadingClear();
		
		playMenuAnim(netMainMenu, "MultiManu_Main", menuAnimSpeed, false, WrapMode.Once);
	}
	
	void Update ()
	{
		// While an animation runs, the rest of Update is skipped, so input and scene changes wait
		// for it.
		if(curAnimName != string.Empty)
		{
			updateUIAnim();
			return;
		}
		
		if(nextSceneName != string.Empty)
		{
			if(nextSceneName == "RHS_MainMenu")
			{
				RHS_GlobalProcess.ReturnMainMenu(false);
			}
			else
			{
				RHS_GlobalProcess.ChangeLevel(nextSceneName);
			}
			return;
		}
		
		if(RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor)
		{
			checkPadInput();
		}
		checkFifoMenu();
	}
	
	void initMenu()
	{
		curNetMenu  = (netMainMenu.Find("MultiMenu_Btn_From")).gameObject;
		leftNetMenu = (netMainMenu.Find("MultiMenu_Btn_Left")).gameObject;
		rightNetMenu= (netMainMenu.Find("MultiMenu_Btn_Right")).gameObject;
		
		leftArrowMenu  = (netMainMenu.Find("Aj_Ui_Back")).gameObject;
		rightArrowMenu = (netMainMenu.Find("Aj_Ui_Next")).gameObject;
		nextButtonMenu = (netMainMenu.Find("Next")).gameObject;
		backButtonMenu = (netMainMenu.Find("Back")).gameObject;
		
		curNetIndex = 0;
		// Center, left and right buttons show textures 0, 1 and 2 for the starting index 0.
		curNetMenu.renderer.material.mainTexture = netTextureList[0];
		leftNetMenu.renderer.material.mainTexture = netTextureList[1];
		rightNetMenu.renderer.material.mainTexture = netTextureList[2];
	}
	
	void checkPadInput ()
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
				GameObject go = hitInfo.transform.gameObject;
				if(go == nextButtonMenu)
				{
					onMenuSelect (curNetMenu);
				}
				else if(go == backButtonMenu)
				{
					onMenuEsc();
				}
				else
				{
					onMenuSelect(go);
				}
			}
		}
	}
	
	void checkFifoMenu()
	{
		string fifoMsg = RHS_GlobalProcess.GetFifoMsg(true);//获取手柄或键盘输入
		if(fifoMsg.IndexOf("Left") >= 0)
		{
			onMenuSelect(leftArrowMenu);
		}
		else if(fifoMsg.IndexOf("Right") >= 0)
		{
			onMenuSelect(rightArrowMenu);
		}
		else if(fifoMsg.IndexOf("Up") >= 0)
		{
			// Up and Down act like Left and Right.
			onMenuSelect(leftArrowMenu);
		}
		else if(fifoMsg.IndexOf("Down") >= 0)
		{
			onMenuSelect(rightArrowMenu);
		}
		else if(fifoMsg.IndexOf("Back") >= 0)
		{
			onMenuEsc();
		}
		else if(fifoMsg.IndexOf("Enter") >= 0)
		{
			onMenuSelect(curNetMenu);
		}
	}
	
	void playMenuAnim(Transform menu, string animName, float speed, bool mid, WrapMode mode)
	{
		if(speed == 0)
		{
			return;
		}
		
		AnimationState anim_state = menu.animation[animName];
		if(anim_state)
		{
			anim_state.speed = speed;
			anim_state.wrapMode = mode;
			
			//正向播放从头开始， 反向播放从尾开始
			if(speed < 0)
			{
				// A reverse play starts from the last frame, so speed -0.7 runs the clip backward
				// to its start.
				anim_state.time = anim_state.length;
			}
			else
			{
				anim_state.time = 0;
			}
			
			float absSpeed = Mathf.Abs(anim_state.speed);
			curAnimMenu = menu;
			curAnimName = animName;
			// Expected duration in seconds, e.g. a 1.4 second clip at speed 0.7 gives 2; mid
			// starts halfway and halves it.
			curAnimTime = anim_state.length / absSpeed;
			
			//播放到一半停止
			if(mid)
			{
				anim_state.time = anim_state.length / 2;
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
		// When the clip stops, the animation state is cleared and queued FIFO messages are
		// dropped, so keys pressed during the animation are not acted on.
		if(!curAnimMenu.animation.IsPlaying(curAnimName))
		{
			curAnimName = string.Empty;
			curAnimTime = 0.0f;
			curAnimMenu = null;
			RHS_GlobalProcess.ClearFifoMessage();
		}
	}
	
	void onMenuSelect(GameObject menuObj)
	{
		// The left arrow passes false and the right arrow true; objects other than the arrows and
		// the center button do nothing.
		if(menuObj == leftArrowMenu)
		{
			onNetMove(false);
		}
		else if(menuObj == rightArrowMenu)
		{
			onNetMove(true);
		}
		else if(menuObj == curNetMenu)
		{
			RHS_SoundProcess.PlaySound("AJS002");
			playMenuAnim(netMainMenu, "MultiManu_Main", -menuAnimSpeed, false, WrapMode.Once);
			if(curNetIndex == 0)
			{
				nextSceneName = "RHS_StageMenu";
			}
			else if(curNetIndex == 1)
			{
				// Index 1 enters the lobby at once instead of through nextSceneName.
				RHS_NetProcess.EnterLobby();
			}
			else if(curNetIndex == 2)
			{
				nextSceneName = "RHS_MainMenu";
			}
		}
	}
	
	void onNetMove(bool left)
	{
		if(Time.time < lastMoveTime)
		{
			return;
		}
		
		lastMoveTime = Time.time + moveDelayTime;
		
		RHS_SoundProcess.PlaySound("AJS003");
		if(left)
		{
			curNetIndex--;
			if(curNetIndex < 0)
			{
				curNetIndex = 2;
			}
		}
		else
		{
			curNetIndex++;
			if(curNetIndex > 2)
			{
				curNetIndex = 0;
			}
		}
		
		// Center shows texture index, left index + 1 and right index + 2, both modulo 3, e.g.
		// index 1 gives 1, 2 and 0.
		if(curNetIndex == 0)
		{
			curNetMenu.renderer.material.mainTexture = netTextureList[0];
			leftNetMenu.renderer.material.mainTexture = netTextureList[1];
			rightNetMenu.renderer.material.mainTexture = netTextureList[2];
		}
		else if(curNetIndex == 1)
		{
			curNetMenu.renderer.material.mainTexture = netTextureList[1];
			leftNetMenu.renderer.material.mainTexture = netTextureList[2];
			rightNetMenu.renderer.material.mainTexture = netTextureList[0];
		}
		else if(curNetIndex == 2)
		{
			curNetMenu.renderer.material.mainTexture = netTextureList[2];
			leftNetMenu.renderer.material.mainTexture = netTextureList[0];
			rightNetMenu.renderer.material.mainTexture = netTextureList[1];
		}
	}
	
	//
	// ESC
	//
	void onMenuEsc()
	{
		RHS_SoundProcess.PlaySound("AJS004");
		playMenuAnim(netMainMenu, "MultiManu_Main", -menuAnimSpeed, false, WrapMode.Once);
		nextSceneName = "RHS_ModeMenu";
	}
	
	//GUI
	
	private string masterServerEditIP = string.Empty;
	private string masterServerEditPort = string.Empty;
	private bool isResetIP = false;
	private static bool mInitIP = false;
	void OnGUI()
	{
		if(!isResetIP)
		{
			return;
		}
		
		masterServerEditIP = GUI.TextField(new Rect(10, 130, 180, 30), masterServerEditIP, 15);
		masterServerEditPort = GUI.TextField(new Rect(10, 170, 180, 30), masterServerEditPort, 5);
		if(GUI.Button(new Rect(10, 210, 100, 30), "重设"))
		{
			MasterServer.ipAddress = masterServerEditIP;
			MasterServer.port = int.Parse(masterServerEditPort);
			Debug.Log(MasterServer.ipAddress);
			Debug.Log(MasterServer.port);
			MasterServer.RequestHostList("null");
		}
	}
	
	bool IsFileExits(string fileName)
	{
		string filePath = Application.dataPath + "/" + fileName;
		if(!System.IO.File.Exists(filePath))
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	/// <summary>
	/// Reads the file under Application.dataPath as UTF-8, or returns an empty string if it does
	/// not exist.
	/// </summary>
	string GetTextFromFile(string sFileName)
	{
		if(!IsFileExits(sFileName))
		{
			return string.Empty;
		}
		string filePath = Application.dataPath + "/" + sFileName;
		return System.IO.File.ReadAllText(filePath, System.Text.Encoding.UTF8);
	}
}
