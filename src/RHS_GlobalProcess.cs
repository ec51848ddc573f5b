/*
 * Acts as the game's persistent hub: InitGlobal builds one named GameObject, kept across scene
 * loads, that carries this component plus the debug, sound, net, GUI, loading, offline and
 * achievement components, then restores saved progress and options and creates the shared effect
 * and picture resources. Static fields hold build flags, level progress and the account data
 * reported through RHS_GameFifo. Each frame Update runs the black-overlay timer, polls the FIFO
 * for license, user-info and achievement replies while g_IsWaitInfo is set, and quits once an
 * ExitGame deadline passes. Static helpers cover level sequencing and saving, scene changes,
 * prefab instantiation and touch-or-mouse input.
 */
using UnityEngine;
using System.Collections;

public class RHS_GlobalProcess : MonoBehaviour
{
	public static bool g_MideNexVerson=false;//MIDENEX
	public static bool g_GalneZoVerson=false;//GALNEZO
	public static bool g_EvritraVerson=true;//Evritra up phone
	public static bool g_ChinaMoveVerson=false;//China intro movie

	//Prepare:change

	public static bool g_Win8Touch=false;//WIN8TOUCH
	public static bool g_UsePadInput=false;//KEYPAD
	public static bool g_IsUseNetMode=false;

	//Prepare per build
	
	public static bool g_IsUseNewCar=true;//USENEWCAR
	public static bool g_ShowBuyButton=true;//SHOWBUY

	public static int g_Language=1;//LANGUAGE

	public static bool g_UseGameLogo=false;//GAMELOGO
	/// <summary>
	/// 0 selects the lite build and 1 the full one; the License reply in updateWaitInfoEvritra
	/// overwrites it, and NextGameLevel and ReturnMainMenu branch on it.
	/// </summary>
	public static int g_ModuleVerson=1;//MODULEVERSION 1=full 0=lite

	//prepare:no change

	public static int g_LevelNum=18;
	
	/// <summary>
	/// Sized from g_LevelNum, which works because that field is declared, and so initialised, above
	/// this one. Per level, 1 marks a level not yet reached, 0 one reached without a result, and
	/// n+1 a best starNum of n (see SaveLevel).
	/// </summary>
	public static int[] g_LevelState=new int[g_LevelNum];

	public static bool g_IsShowCursor=true;

	//PREPAREMODEBYLEVEL
	public static int g_Screen_Width=1280;
	public static int g_Screen_Height=720;

	/// <summary>
	/// Real-time deadline for Application.Quit, set by ExitGame; 0 means no exit is pending.
	/// </summary>
	public static float g_ExitTime=0;

	/// <summary>
	/// While true, Update polls the FIFO every frame through updateWaitInfoEvritra; SetUserInfo2
	/// sets it and a complete GetAchieveResult reply clears it.
	/// </summary>
	public static bool g_IsWaitInfo=false;

	public static bool g_IsAndroid = false;

	public static bool g_IsSingleMode = true;

	public static int g_StageIndex=1;
	public static int g_LevelIndex=1;

	public static string g_LevelName	=	"Stage1_1";
	public static string Stage1_1		=	"Stage1_1";
	public static string Stage1_2		=	"Stage1_2";
	public static string Stage1_3		=	"Stage1_3";
	public static string Stage1_4		=	"Stage1_4";
	public static string Stage2_1		=	"Stage2_1";
	public static string Stage2_2		=	"Stage2_2";
	public static string Stage2_3		=	"Stage2_3";
	public static string Stage2_4		=	"Stage2_4";
	public static string Stage3_1		=	"Stage3_1";
	public static string Stage3_2		=	"Stage3_2";
	public static string Stage3_3		=	"Stage3_3";
	public static string Stage3_4		=	"Stage3_4";
	public static string Stage4_1		=	"Stage4_1";
	public static string Stage4_2		=	"Stage4_2";
	public static string Stage4_3		=	"Stage4_3";
	public static string Stage4_4		=	"Stage4_4";
	public static string Stage5_1		=	"Stage5_1";
	public static string Stage5_2		=	"Stage5_2";
	public static string StageEnding	=	"StageEnding";

	public static ArrayList NewCarListSmall = new ArrayList();
	public static ArrayList NewCarListBig = new ArrayList();

	public static string UserID;
	public static string Password;
	public static string GameID;
	public static string MacAddress;
	public static string ScoreUrl;
	/// <summary>
	/// Set by SetUserInfo2 and lowered again by GetUserInfoToAchieve when the reported user ID is
	/// empty.
	/// </summary>
	static bool UserIDGetSucess=false;

	private static string sUserInfo;
	
	/// <summary>
	/// Drawn full-screen by OnGUI while the overlay timer runs; nothing is drawn while it is null.
	/// </summary>
	private Texture2D mBlackBG;

	private float mBlackBGTimer = 0.0f;
	/// <summary>
	/// Static so the static InitResolution can raise it; the instance Update counts mBlackBGTimer
	/// and lowers it after two seconds.
	/// </summary>
	private static bool mShowBlackBG=false;

	//Achivement
	public static bool mGetDev = false;
	public static string sGetAchieveResult = string.Empty;
	/// <summary>
	/// Status from the last GetAchieveResult reply; only 0 lets the flags be loaded, and -255 stays
	/// until a reply gets as far as the status parse.
	/// </summary>
	public static int iGetAchieveResultStatus = -255;
	public static int iGetAchieveResultArraySize = 0;
	/// <summary>
	/// Receives the leading number of each flag entry; its length caps how many entries are read.
	/// </summary>
	public static int[] GetAchieveResultArrayFlag = new int[AchievementUtility.iMaxAchievementCount];
	/// <summary>
	/// Holds up to 50 raw flag entries from the last GetAchieveResult reply.
	/// </summary>
	public static string[] sDebugMessage = new string[50];

	public static string sSwitchGameResultMessage = string.Empty;
	public static int iGetRewardPoint = -1;

	#region Init
	
	/// <summary>
	/// Can be called from each scene: the lookup by name turns every call after the first into a
	/// no-op apart from resetting Time.timeScale to 1.
	/// </summary>
	public static void InitGlobal()
	{
		Time.timeScale	= 1f;
		GameObject obj	= GameObject.Find ("RHS_GlobalProcess");
		if(!obj)
		{
			Debug.Log("RHS_GlobalProcess init.");
			obj	= new GameObject();
			obj.name	=	"RHS_GlobalProcess";
			// AddComponent runs each component's Awake at once, so this object is marked
			// DontDestroyOnLoad and RHS_LoadingProcess creates its switch background before the
			// lines below run.
			obj.AddComponent<AudioListener>();
			obj.AddComponent<RHS_GlobalProcess>();
			obj.AddComponent<RHS_DebugProcess>();
			obj.AddComponent<RHS_SoundProcess>();
			obj.AddComponent<RHS_NetProcess>();
			obj.AddComponent<RHS_GUIProcess>();
			obj.AddComponent<RHS_LoadingProcess>();
			obj.AddComponent<RHS_OffLine>();
			obj.AddComponent<MAchivementUIManager>();

			// Must precede InitQuality, which reads RHS_OptionMenuProcess.curQuality as restored
			// by LoadOpition.
			LoadPlayerData();
			InitQuality();
			RHS_StoryTextData.InitStoryText();
			RHS_StoryPicData.InitStoryPic();
			RHS_GameFifo.InitGameFifo();
			// DyInput is set up only for Windows standalone builds of this version; IsFingerDown
			// and GetFingerPosition use the mouse while DyInput.m_Initialized is false.
			if(g_EvritraVerson&&Application.platform == RuntimePlatform.WindowsPlayer)
			{
				DyInput.Init("RushHours");
				RHS_DebugProcess.AddLog( "DyInput.Init" );
				Screen.showCursor = false;
			}

			// Both resource holders persist through CreatGlobalObject; CreatEffectObject looks
			// effects up on the first one, so it needs InitGlobal to have run.
			RHS_EffectResource.g_EffectResourceObj =  CreatGlobalObject("RHS/Common/EffectResource");
			RHS_EffectResource.g_EffectResourceObj.name = "RHS_GameEffectResource";

			RHS_PictureResource.g_PictureResourceObj = CreatGlobalObject("RHS/Common/PictureResource");
			RHS_PictureResource.g_PictureResourceObj.name = "RHS_GamePictureResource";
		}

	}
	
	void Awake()
	{
		Debug.Log("RHS_GlobalProcess Awake.");
		// Keeps the hub and every component on it alive across Application.LoadLevel calls.
		DontDestroyOnLoad (this.gameObject);
		RHS_DebugProcess.AddLog("SleepTimeout = " + Screen.sleepTimeout);
		if(Application.platform == RuntimePlatform.Android)
		{
			g_IsAndroid = true;
			Screen.sleepTimeout = 0;
			Application.targetFrameRate = 30;	
		}
		g_ExitTime =0;

		// Cleared first so the static lists do not collect duplicate names if Awake runs again.
		NewCarListSmall.Clear();
		NewCarListBig.Clear();

		NewCarListSmall.Add("GameCar10");
		NewCarListSmall.Add("GameCar11");
		NewCarListSmall.Add("GameCar12");
		NewCarListSmall.Add("GameBus10");
		NewCarListSmall.Add("GameBus11");
		NewCarListSmall.Add("GameBus12");

		NewCarListBig.Add("GameTruck10");
		NewCarListBig.Add("GameTruck11");
		NewCarListBig.Add("GameTruck12");
	}
	
	/// <summary>
	/// Option 0 maps to the lower and option 1 to the higher quality level, each one step lower on
	/// Android; any other curQuality leaves the current level unchanged.
	/// </summary>
	public static void InitQuality()
	{
		if(RHS_OptionMenuProcess.curQuality==0)
		{
			if(g_IsAndroid) QualitySettings.currentLevel = QualityLevel.Fast;
			else QualitySettings.currentLevel = QualityLevel.Simple;
		}
		else if(RHS_OptionMenuProcess.curQuality==1)
		{
			if(g_IsAndroid) QualitySettings.currentLevel = QualityLevel.Simple;
			else QualitySettings.currentLevel = QualityLevel.Good;
		}
	}
	
	/// <summary>
	/// Raises the two-second black overlay, only logs the supported modes whose height/width
	/// exactly equals 9/16 or 10/16 (1280x720 gives 0.5625), then switches to full screen at the
	/// chosen size.
	/// </summary>
	public static void InitResolution()
	{
		mShowBlackBG = true;

		Resolution[]	resolutions	= Screen.resolutions;
		RHS_DebugProcess.AddLog("Resolution count = " + resolutions.Length);

		foreach(Resolution currentResolution in resolutions)
		{
			float height	=	currentResolution.height;
			float width		=	currentResolution.width;

			if((height/width == 9.0f/16.0f) || (height/width == 10.0f/16.0f))
			{
				RHS_DebugProcess.AddLog("Resolution.X = " + currentResolution.width + " Resolution.Y = " + currentResolution.height);
			}
		}
		// Options 1 and 2 both give 1280x720; any other curResolution keeps the previous
		// g_Screen_Width and g_Screen_Height.
		if(RHS_OptionMenuProcess.curResolution==0)
		{
				g_Screen_Width = 800;
				g_Screen_Height = 480;
		}
		else if(RHS_OptionMenuProcess.curResolution==1)
		{
			g_Screen_Width = 1280;
			g_Screen_Height = 720;
		}
		else if(RHS_OptionMenuProcess.curResolution==2)
		{
				g_Screen_Width = 1280;
				g_Screen_Height = 720;
		}

		Screen.SetResolution(g_Screen_Width,g_Screen_Height,true);

	}
		
	#endregion
	#region Update
	
	/// <summary>
	/// The exit check comes last, so its early return when no exit is pending does not skip the
	/// overlay timer or the FIFO poll.
	/// </summary>
	void Update()
	{
		if (mShowBlackBG)
		{
			mBlackBGTimer += Time.deltaTime;
			if(mBlackBGTimer>2.0f)
			{
				mShowBlackBG = false;
			}
			
		}
		if(g_IsWaitInfo)
		{
			updateWaitInfoEvritra();
		}
		
		
		if(g_ExitTime==0)
		{
			return;
		}			
		// realtimeSinceStartup ignores Time.timeScale, so the deadline passes even while the time
		// scale is zero.
		if(Time.realtimeSinceStartup>=g_ExitTime)
		{
			g_ExitTime = 0.0f;
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Handles at most one FIFO message per call; an empty string means nothing is queued.
	/// </summary>
	void  updateWaitInfoEvritra()
	{
		string	data			=	RHS_GameFifo.GetMsg(false);
		if(data.Length==0) return;
		
		// A UserInfo2 message is logged only by its tag, keeping its password field out of the
		// debug log.
		RHS_DebugProcess.AddLog(data.StartsWith("UserInfo2") ? "UserInfo2" : data);

		// Cuts at the first NUL character; a NUL at index 0 is left in place because the test
		// needs a positive index.
		if( data.IndexOf('\0') > 0 )
		{
			data	= data.Substring(0, data.IndexOf('\0') );	
		}
	
		
		string	[]Datas			=	data.Split("\t"[0]);
		if(Datas.Length==0) return;
		
		// Lang messages are dropped and device messages are consumed by RHS_GameFifo before any
		// tag below is matched.
		if(Datas[0] == "Lang") return;	
		if(RHS_GameFifo.ReadDeviceMsg(data)) return;
		if(Datas[0] == "UserInfo2")
		{
			// Skips the first 11 characters of the whole message and passes the rest to
			// SetUserInfo2; shorter messages are ignored.
			if(data.Length<11) return;
			sUserInfo	=	data.Substring(11);
			SetUserInfo2(sUserInfo);
		}
		//Achivement
		else if (Datas [0] == "GetAchieve")
		{
			if (Datas.Length > 1)
			{
				sGetAchieveResult = Datas[1];
			}
		}
		else if(data.IndexOf("License")>=0)
		{
			if(data.IndexOf("Trial")>=0)
			{
				g_ModuleVerson	= 0;
			}
			else if(data.IndexOf("Std")>=0)
			{
				g_ModuleVerson	= 1;
			}

			RHS_GameFifo.SendMsg("UserInfo2","1P");
			Debug.Log(" DALROVIO License ="+data);
		}
		//Achivement
		else if (Datas [0] == "GetAchieveResult")
		{
			// Expects four tab fields of the form name:value, for example GetAchieveResult,
			// status:0, count:2, k:5#x,7#y; any shortfall or a non-zero status returns with
			// g_IsWaitInfo still set, so later replies are still read.
			if (Datas.Length < 4)
			{
				return;
			}
			string [] statusPair = Datas [1].Split (":" [0]);
			if (statusPair.Length < 2)
			{
				return;
			}
			int.TryParse (statusPair [1], out iGetAchieveResultStatus);
			if (iGetAchieveResultStatus != 0)
			{
				return;
			}

			string[] countPair = Datas[2].Split(":"[0]);
			if (countPair.Length < 2)
			{
				return;
			}
			int count = 0;
			int.TryParse(countPair[1], out count);
			// The count is only checked against -1 and does not size the flags.
			if (count < -1)
			{
				return;
			}

			string [] flagPair = Datas [3].Split (":" [0]);
			if (flagPair.Length < 2)
			{
				return;
			}
			string [] flagEntries = flagPair [1].Split ("," [0]);
			if (flagEntries.Length > 0)
			{
				// Example: entries 5#x,7#y give a size of 2 and flags [5, 7]; entries beyond the
				// flag array's length are dropped, and an entry whose leading part is not a number
				// stores 0.
				iGetAchieveResultArraySize = Mathf.Min(flagEntries.Length, GetAchieveResultArrayFlag.Length);

				int debugCount = Mathf.Min(flagEntries.Length, sDebugMessage.Length);
				for (int i = 0; i < debugCount; i ++)
				{
					sDebugMessage[i] = string.Copy(flagEntries[i]);
				}

				for (int i = 0; i < iGetAchieveResultArraySize; i ++)
				{
					string[] entryParts = flagEntries[i].Split("#"[0]);
					int.TryParse(entryParts[0], out GetAchieveResultArrayFlag[i]);
				}
			}

			// After this handoff the polling stops; this is the only place g_IsWaitInfo is
			// cleared.
			AchievementManager.LoadAchievement(iGetAchieveResultArraySize, GetAchieveResultArrayFlag);
			
			g_IsWaitInfo	= false;

		}
	}
	
	/// <summary>
	/// Fields are tab-separated: the user ID after a colon in the first, then password, game ID,
	/// MAC address and score URL, each assigned only when present; for example id:42\tpw\tg7 sets
	/// UserID 42, Password pw and GameID g7 and leaves the rest unchanged.
	/// </summary>
	public void SetUserInfo2(string sData)
	{
		Debug.Log("UploadScore.SetUserInfo2");
		string[]	sData1	= sData.Split('\t');
		if(sData1.Length>0)
		{
			string[]	sUser	= sData1[0].Split(':');
			if(sUser.Length>1)
			{
				UserID	= sUser[1];
			}
		}
		if(sData1.Length>1)
		{
			Password	= sData1[1];
		}
		
		if(sData1.Length>2)
		{
			GameID	= sData1[2];
		}
		
		if(sData1.Length>3)
		{
			MacAddress	= sData1[3];
		}
		
		if(sData1.Length>4)
		{
			ScoreUrl	= sData1[4];
		}

		// Set before the ID check; GetUserInfoToAchieve lowers it again and turns achievements off
		// when the ID is empty.
		UserIDGetSucess	=	true;

		//Achivement
		GetUserInfoToAchieve (UserID);
		// With an ID, that user's achievement data is loaded, GetAchieve is requested, and
		// g_IsWaitInfo keeps Update polling until GetAchieveResult arrives.
		if (!string.IsNullOrEmpty (UserID))
		{
			AchievementUtility.AutoLoad(UserID);
			RHS_GameFifo.SendMsg("GetAchieve", "1P");
			g_IsWaitInfo = true;
		}
	}
	
	#endregion	
	/// <summary>
	/// Draws only while the overlay timer runs and a texture has been assigned.
	/// </summary>
	void OnGUI()
	{
		if(mShowBlackBG&&mBlackBG!=null)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mBlackBG);
		}
	}
	
	
	
	#region Global Function
	
	public static void BuyFullVerson()
	{

		RHS_GameFifo.SendMsg("GetFullVersion","1P");
		ExitGame();
	}
	/// <summary>
	/// Queues CloseGame and sets a quit deadline 1 s ahead on Android and 0.5 s elsewhere; Update
	/// performs the quit, so a second call just moves the deadline.
	/// </summary>
	public static void ExitGame()
	{
		RHS_GameFifo.SendMsg("CloseGame","1P");
		if(g_IsAndroid) g_ExitTime = Time.realtimeSinceStartup + 1.0f;
		else g_ExitTime = Time.realtimeSinceStartup + 0.5f;
	}
	
	public static void LoadEndingLevel()
	{
		RHS_LoadingProcess.LoadingStart(false);
		ChangeLevel("RHS_EndingMenu");
	}
	
	public static void LoadGameLevel()
	{
		RHS_LoadingProcess.LoadingStart(false);
		ChangeLevel("RHS_Parking");
	}
	
	/// <summary>
	/// Single player starts the parking game directly; otherwise the loading screen switches to its
	/// wait text and the network process is notified.
	/// </summary>
	public static void StartGameLevel()
	{
		if(g_IsSingleMode)
		{
			RHS_ParkingProcess.StartGame(true);
		}
		else
		{
			RHS_LoadingProcess.g_LoadState = RHS_LoadState.LoadWait;
			RHS_NetGameProcess.NetLoadOver();
		}
	}
	
	/// <summary>
	/// startMenu selects the start menu; otherwise the lite menu appears only for the lite build
	/// with the buy button enabled, and the full menu in every other case.
	/// </summary>
	public static void ReturnMainMenu(bool startMenu)
	{

		if(startMenu) RHS_MainMenuProcess.g_MenuState = RHS_MainMenuState.MainMenu_Start;
		else
		{
			if(g_ModuleVerson==0&&g_ShowBuyButton)
			{
				RHS_MainMenuProcess.g_MenuState = RHS_MainMenuState.MainMenu_Lite;
			}
			else
			{
				RHS_MainMenuProcess.g_MenuState = RHS_MainMenuState.MainMenu_Full;
			}
		}
			

		RHS_LoadingProcess.LoadingStart(true);
		ChangeLevel("RHS_MainMenu");
	}

	

	public static void ChangeLevel(string levelName)
	{
		Application.LoadLevel(levelName);
	}
	
	/// <summary>
	/// Always reports no connection.
	/// </summary>
	public static bool IsNetConnectOK()
	{
		return false;
	}

	#endregion
	#region Record Function
	
	/// <summary>
	/// Each level is read from key RHS_Level&lt;i&gt;State with default 1, so a new install has
	/// every level at 1; level 0 is then lowered to 0, so it never starts in the not-reached state.
	/// </summary>
	public static void LoadPlayerData()
	{
		string valueName = string.Empty;
		for(int i=0;i<g_LevelNum;i++)
		{
			valueName = "RHS_Level" + i.ToString() + "State";
			g_LevelState[i] = PlayerPrefs.GetInt(valueName,1);
		}
		if(g_LevelState[0] == 1) g_LevelState[0] = 0;
		
		RHS_SoundProcess.LoadConfig();

		RHS_OptionMenuProcess.LoadOpition();
	}
	
	public static void SavePlayerData()
	{	
		string valueName = string.Empty;
		for(int i=0;i<g_LevelNum;i++)
		{
			valueName = "RHS_Level" + i.ToString() + "State";
			PlayerPrefs.SetInt( valueName, g_LevelState[i] );
		}
		RHS_SoundProcess.SaveConfig();
		
		RHS_OptionMenuProcess.SaveOpition();
	}
	
	/// <summary>
	/// Restores the fresh-install state (level 0 at 0, the rest at 1) and default sound and option
	/// values, saves them, then quits through ExitGame.
	/// </summary>
	public static void DebugResetPlayerData()
	{
		for(int i=0;i<g_LevelNum;i++)
		{
			g_LevelState[i] = 1;
		}
		g_LevelState[0] = 0;

		RHS_SoundProcess.m_fSoundVolume	= RHS_SoundProcess.m_fDefaultSoundVolume;
		RHS_SoundProcess.m_fMusicVolume	= RHS_SoundProcess.m_fDefaultMusicVolume;
		RHS_OptionMenuProcess.curResolution	= RHS_OptionMenuProcess.defultResolution;
		RHS_OptionMenuProcess.curQuality = RHS_OptionMenuProcess.defultQuality;
		
		SavePlayerData();
		
		ExitGame();

	}
		
	/// <summary>
	/// Flattens stage and level into a g_LevelState index with four slots per stage: stage 2 level
	/// 3 gives 3-1+4 = 6, stage 5 level 2 gives 17; an unknown stage is logged and maps to 0, and
	/// level is not range-checked.
	/// </summary>
	public static int GetLevelIndexImpl(int stage,int level)
	{
		if(stage==1)
		{
			return level-1;
		}
		else if(stage==2)
		{
			return level-1+4;
		}
		else if(stage==3)
		{
			return level-1+8;
		}
		else if(stage==4)
		{
			return level-1+12;
		}
		else if(stage==5)
		{
			return level-1+16;
		}
		else
		{ 
			RHS_DebugProcess.AddLog(" Error In Function GetLevelIndexImpl ");
		}
		return 0;
	}
	
	public static int GetLevelState(int stage,int level)
	{
		int index	= GetLevelIndexImpl(stage, level);
		return g_LevelState[index];
	}
	
	/// <summary>
	/// Lite builds stop after Stage1_4, and Stage5_2 leads to the ending scene instead of another
	/// level.
	/// </summary>
	public static void NextGameLevel()
	{
		if(g_ModuleVerson==0&&g_LevelName==Stage1_4) return;
		
		if(g_LevelName == Stage1_1)
		{
			g_StageIndex = 1;
			g_LevelIndex = 2;
		}
		else if(g_LevelName == Stage1_2)
		{
			g_StageIndex = 1;
			g_LevelIndex = 3;
		}
		else if(g_LevelName == Stage1_3)
		{
			g_StageIndex = 1;
			g_LevelIndex = 4;
		}
		else if(g_LevelName == Stage1_4)
		{
			g_StageIndex = 2;
			g_LevelIndex = 1;
		}
		else if(g_LevelName == Stage2_1)
		{
			g_StageIndex = 2;
			g_LevelIndex = 2;
		}
		else if(g_LevelName == Stage2_2)
		{
			g_StageIndex = 2;
			g_LevelIndex = 3;
		}
		else if(g_LevelName == Stage2_3)
		{
			g_StageIndex = 2;
			g_LevelIndex = 4;
		}
		else if(g_LevelName == Stage2_4)
		{
			g_StageIndex = 3;
			g_LevelIndex = 1;
		}
		else if(g_LevelName == Stage3_1)
		{
			g_StageIndex = 3;
			g_LevelIndex = 2;
		}
		else if(g_LevelName == Stage3_2)
		{
			g_StageIndex = 3;
			g_LevelIndex = 3;
		}
		else if(g_LevelName == Stage3_3)
		{
			g_StageIndex = 3;
			g_LevelIndex = 4;
		}
		else if(g_LevelName == Stage3_4)
		{
			g_StageIndex = 4;
			g_LevelIndex = 1;
		}
		else if(g_LevelName == Stage4_1)
		{
			g_StageIndex = 4;
			g_LevelIndex = 2;
		}
		else if(g_LevelName == Stage4_2)
		{
			g_StageIndex = 4;
			g_LevelIndex = 3;
		}
		else if(g_LevelName == Stage4_3)
		{
			g_StageIndex = 4;
			g_LevelIndex = 4;
		}
		else if(g_LevelName == Stage4_4)
		{
			g_StageIndex = 5;
			g_LevelIndex = 1;
		}
		else if(g_LevelName == Stage5_1)
		{
			g_StageIndex = 5;
			g_LevelIndex = 2;
		}
		else if(g_LevelName == Stage5_2)
		{
			LoadEndingLevel();
			
			return;
		}


		// The name is rebuilt from the indices, so after Stage2_4 it becomes Stage3_1; an unlisted
		// g_LevelName keeps the current indices and reloads that level.
		string stageName	= "Stage" + g_StageIndex.ToString();
		g_LevelName		=	stageName+"_"+g_LevelIndex.ToString();

		LoadGameLevel();
		
		return;
	}
	
	/// <summary>
	/// The stored value rises to starNum+1 only when higher and only if the level is not at 1; for
	/// example starNum 2 on a level holding 0 or 2 stores 3.
	/// </summary>
	public static void SaveLevel(int starNum)
	{
		int index	= GetLevelIndexImpl(g_StageIndex,g_LevelIndex);
		if(g_LevelState[index]!=1)
		{
			if(starNum+1>g_LevelState[index])
			{
				g_LevelState[index]	=	starNum+1;
			}
		}
		// index now names the next level: finishing the first level (index 0) counts restaurant 2,
		// while finishing the last (index 17) reaches 18, counts nothing and unlocks nothing.
		index++;


		//Achivement
		if (index == 1)
		{
			AchievementManager.AddVarCount ("restaurant 2", 1);
		}
		else if (index == 2)
		{
			AchievementManager.AddVarCount ("restaurant 3", 1);
		}
		else if (index == 3)
		{
			AchievementManager.AddVarCount ("restaurant 4", 1);
		}
		else if (index == 4)
		{
			AchievementManager.AddVarCount ("department 1", 1);
		}
		else if (index == 5)
		{
			AchievementManager.AddVarCount ("department 2", 1);
		}
		else if (index == 6)
		{
			AchievementManager.AddVarCount ("department 3", 1);
		}
		else if (index == 7)
		{
			AchievementManager.AddVarCount ("department 4", 1);
		}
		else if (index == 8)
		{
			AchievementManager.AddVarCount ("hotel 1", 1);
		}
		else if (index == 9)
		{
			AchievementManager.AddVarCount ("hotel 2", 1);
		}
		else if (index == 10)
		{
			AchievementManager.AddVarCount ("hotel 3", 1);
		}
		else if (index == 11)
		{
			AchievementManager.AddVarCount ("hotel 4", 1);
		}
		else if (index == 12)
		{
			AchievementManager.AddVarCount ("club 1", 1);
		}
		else if (index == 13)
		{
			AchievementManager.AddVarCount ("club 2", 1);
		}
		else if (index == 14)
		{
			AchievementManager.AddVarCount ("club 3", 1);
		}
		else if (index == 15)
		{
			AchievementManager.AddVarCount ("club 4", 1);
		}
		else if (index == 16)
		{
			AchievementManager.AddVarCount ("hospital 1", 1);
		}
		else if (index == 17)
		{
			AchievementManager.AddVarCount ("hospital 2", 1);
		}

		// The bound check stops the last level from writing past the array; only a next level
		// still at 1 is moved to 0.
		if (index < g_LevelNum && g_LevelState[index] == 1)
		{
			g_LevelState[index]	= 0;
		}
		SavePlayerData();
	}
	#endregion
	#region Resource Function

	/// <summary>
	/// Only objects made here survive scene loads; the other Creat helpers return scene-local
	/// instances, and each cast needs the loaded asset to be a GameObject.
	/// </summary>
	public static GameObject CreatGlobalObject(string fileName)
	{
		GameObject newGameObject = (GameObject)Object.Instantiate(Resources.Load(fileName));
		Object.DontDestroyOnLoad (newGameObject);
		return newGameObject;
	}

	public static GameObject CreatPrefabObject(string fileName)
	{
		GameObject newPrefabObject = (GameObject)Object.Instantiate(Resources.Load(fileName));
		return newPrefabObject;
	}

	public static GameObject CreatSceneObject(string fileName,Vector3 position,Quaternion rotation)
	{
		GameObject newSceneObject = (GameObject)Object.Instantiate(Resources.Load(fileName),position,rotation);
		return newSceneObject;
	}

	public static GameObject CreatExistObject(GameObject prefab,Vector3 position, Quaternion rotation)
	{
		GameObject newExistObject = (GameObject)Object.Instantiate(prefab,position,rotation);
		return newExistObject;
	}

	/// <summary>
	/// Takes the prefab from the RHS_EffectResource component on the object InitGlobal created, not
	/// from Resources.
	/// </summary>
	public static GameObject CreatEffectObject(string fileName,Vector3 position,Quaternion rotation,bool temp)
	{
		GameObject newEffectPrefab = RHS_EffectResource.g_EffectResourceObj.GetComponent<RHS_EffectResource>().getEffectByName(fileName);
		GameObject effectObject = (GameObject)Object.Instantiate(newEffectPrefab,position,rotation);
		return effectObject;
	}

	/// <summary>
	/// Network.Instantiate creates the object on connected peers as well, in the given group.
	/// </summary>
	public static GameObject CreatNetObject(string fileName,Vector3 position,Quaternion rotation,int netGroup)
	{
		GameObject newNetObject = (GameObject)Network.Instantiate(Resources.Load(fileName),position,rotation,netGroup);
		return newNetObject;
	}

	#endregion
	#region Finger Function
	public static void SendFifoMsg(string msg,string sPlayer)
	{
		RHS_GameFifo.SendMsg(msg,sPlayer);
	}

	public static string GetFifoMsg1P(bool useKeyBoard)
	{
		return RHS_GameFifo.GetMsg1P(useKeyBoard);
	}

	public static string GetFifoMsg2P(bool useKeyBoard)
	{
		return RHS_GameFifo.GetMsg2P(useKeyBoard);
	}

	/// <summary>
	/// Returns only player 1's messages.
	/// </summary>
	public static string GetFifoMsg(bool useKeyBoard)
	{
		return GetFifoMsg1P(useKeyBoard);
	}

	static public void ClearFifoMessage()
	{
		RHS_GameFifo.ClearFifoMsg();
	}
	
	static public void SetFifoScene(int PlayID,int Scene)
	{
		RHS_GameFifo.SetScene(PlayID, Scene);
	}
	
	static public int GetFifoScene(int PlayID)
	{
		return  RHS_GameFifo.GetScene(PlayID);
	}
	
	#endregion
	
	/// <summary>
	/// With DyInput active only the first touch counts, and only in its Began phase; otherwise this
	/// is a left mouse press in this frame.
	/// </summary>
	public static bool IsFingerDown()
	{
		if(g_EvritraVerson && DyInput.m_Initialized)
		{
			DyInput.GetTouch();
			if(DyInput.touchCount()>0)
			{
				dyTouch	touch	= DyInput.GetTouch(0);
				if(touch.phase==dyTouchPhase.Began)
				{
					return true;
				}
			}
			return false;
		}
		else
		{
			return Input.GetMouseButtonDown(0);
		}
	}

	/// <summary>
	/// Returns Vector3.zero when DyInput is active but reports no touch, which callers cannot tell
	/// apart from a touch at the origin.
	/// </summary>
	public static Vector3 GetFingerPosition()
	{
		if(g_EvritraVerson && DyInput.m_Initialized)
		{
			if(DyInput.touchCount()>0)
			{
				dyTouch	touch	= DyInput.GetTouch(0);
				return touch.position;
			}
			else
			{
				return Vector3.zero;
			}
		}
		else
		{
			return Input.mousePosition;
		}
	}
	/// <summary>
	/// Runs on every application quit, whether reached through ExitGame or otherwise.
	/// </summary>
	void OnApplicationQuit()
	{
		//Achivement
		StartCoroutine (PribeLorLog.AddLog ());
		AchievementManager.AddVarCount ("logoutgame   1", 1);
		RHS_GameFifo.StopConnect("1P");
	}

	/// <summary>
	/// Acts only on a null or empty ID.
	/// </summary>
	private void GetUserInfoToAchieve(string userID)
	{
		if (string.IsNullOrEmpty (userID))
		{
			UserIDGetSucess = false;
			MDefineCenter.Instance().mUseAchivement = false;
		}
		return;
	}

}
