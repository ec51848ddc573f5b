using UnityEngine;
using System.Collections;

/// <summary>
/// Scene script of RHS_Parking: builds the stage's scenery, shows the level's story, then (after the
/// loading hold) runs the level: the clock, cars through the gate, the launcher's driving keys, park
/// OK counting, pause, and the finish menu (single) or the net result.
/// </summary>
public class RHS_ParkingProcess : MonoBehaviour
{
	// Scene parts, filled in the scene.
	public Transform singlePlayMenu;
	public Transform multiPlayMenu;
	public Transform pauseMenu;
	public Transform finishMenu;
	public Transform resultMenu;
	public Transform gate;
	public Transform carPoint;
	public Transform gameCamera;
	public Transform parkArrow;

	public static bool isGamePause;
	public static bool isGameOver;
	public static bool CallGameStart;
	public static GameObject controlCar;
	public static bool speedKeyDown;
	public static bool breakKeyDown;
	public static bool lookBackKeyDown;
	public static bool callChangeView;
	public static float angleOff;
	public static int parkFinishTime;
	public static int curMoney;
	public static int curPleasureValue;
	public static int curParkCarNum;

	private static RHS_ParkingProcess sharedInstance;
	private static bool isCameraUp;

	/// <summary>
	/// The levels' goals: name, time limit in seconds, cars to park, money to earn.
	/// </summary>
	private static string[] levelTable = {
		"Stage1_1	180	3	600",
		"Stage1_2	180	4	800",
		"Stage1_3	180	5	1000",
		"Stage1_4	200	6	1200",
		"Stage2_1	200	5	1100",
		"Stage2_2	200	6	1300",
		"Stage2_3	220	7	1500",
		"Stage2_4	220	8	1700",
		"Stage3_1	220	6	1400",
		"Stage3_2	240	7	1600",
		"Stage3_3	240	8	1900",
		"Stage3_4	260	9	2100",
		"Stage4_1	240	7	1700",
		"Stage4_2	260	8	2000",
		"Stage4_3	280	9	2300",
		"Stage4_4	300	10	2600",
		"Stage5_1	300	10	2800",
		"Stage5_2	300	12	3200",
	};

	private int timeLimit = 180;
	private int goalCar = 3;
	private int goalMoney = 600;

	private float leftTime;
	private int shownTime = -1;
	private int carCount;
	private GameObject waitCar;
	private float camHeight = 3.0f;

	private ArrayList storyLines;
	private int storyIndex = -1;
	private Texture storyPic;

	private RHS_SinglePlayMenuProcess singleMenu;
	private RHS_MultiPlayMenuProcess multiMenu;
	private RHS_SingleFinishMenuProcess finishProcess;
	private RHS_MultiResultMenu resultProcess;
	private RHS_GateProcess gateProcess;
	private RHS_NetGameProcess netGame;

	void Awake()
	{
		RHS_GlobalProcess.InitGlobal();
		sharedInstance = this;
		isGamePause = false;
		isGameOver = false;
		CallGameStart = false;
		controlCar = null;
		speedKeyDown = false;
		breakKeyDown = false;
		lookBackKeyDown = false;
		callChangeView = false;
		angleOff = 0;
		parkFinishTime = 0;
		curMoney = 0;
		curPleasureValue = 0;
		curParkCarNum = 0;
		isCameraUp = false;
		RHS_ArrowProcess.target = null;

		GetComponent<RHS_SceneLoad>().LoadScene(RHS_GlobalProcess.g_StageIndex);
		loadLevelGoal(RHS_GlobalProcess.g_LevelName);

		// The scene's menus wake here, each hiding itself.
		singleMenu = singlePlayMenu.GetComponent<RHS_SinglePlayMenuProcess>();
		pauseMenu.GetComponent<RHS_PauseMenuProcess>();
		gateProcess = gate.GetComponent<RHS_GateProcess>();
		parkArrow.GetComponent<RHS_ArrowProcess>();
		if(RHS_GlobalProcess.g_IsSingleMode)
		{
			finishProcess = finishMenu.GetComponent<RHS_SingleFinishMenuProcess>();
			// The story of this level first; the loading hold follows it.
			storyLines = RHS_StoryTextData.g_StoryMap[RHS_GlobalProcess.g_LevelName] as ArrayList;
			storyPic = RHS_StoryPicData.g_StoryPicMap[RHS_GlobalProcess.g_LevelName] as Texture;
			if(storyLines != null && storyLines.Count > 0)
			{
				storyIndex = 0;
			}
		}
		else
		{
			multiMenu = multiPlayMenu.GetComponent<RHS_MultiPlayMenuProcess>();
			resultProcess = resultMenu.GetComponent<RHS_MultiResultMenu>();
			resultMenu.gameObject.SetActiveRecursively(false);
			netGame = GetComponent<RHS_NetGameProcess>();
		}
		if(storyIndex < 0)
		{
			RHS_LoadingProcess.LoadingEnd();
		}
	}

	void Start()
	{
		RHS_SoundProcess.PlayMusic("AJM002");
		RHS_GlobalProcess.SetFifoScene(1, 1);
		RHS_GlobalProcess.ClearFifoMessage();
		RHS_LoadingProcess.SetSwitchBgVisible(false);
	}

	private void loadLevelGoal(string levelName)
	{
		foreach(string row in levelTable)
		{
			string[] cols = row.Split('\t');
			if(cols[0] == levelName)
			{
				timeLimit = int.Parse(cols[1]);
				goalCar = int.Parse(cols[2]);
				goalMoney = int.Parse(cols[3]);
			}
		}
	}

	/// <summary>
	/// Called when the loading hold ends: shows the HUD with goals and values and starts the clock.
	/// </summary>
	public static void StartGame(bool single)
	{
		RHS_LoadingProcess.LoadingClear();
		// What was typed during the hold is dropped.
		RHS_GlobalProcess.ClearFifoMessage();
		CallGameStart = true;
		sharedInstance.startGame(single);
	}

	private void startGame(bool single)
	{
		leftTime = timeLimit;
		shownTime = -1;
		singlePlayMenu.SendMessage("setSinglePlayMenuActive", true);
		singleMenu.setGoalMoneyMenu(goalMoney);
		singleMenu.setGoalCarMenu(goalCar);
		singleMenu.setCurMoneyMenu(curMoney, false);
		singleMenu.setCurCarMenu(curParkCarNum, false);
		singleMenu.setCurPleasureMenu(curPleasureValue, false);
		if(!single)
		{
			// The multi HUD shows the other player's values.
			multiMenu.setMultiPlayMenuActive(true);
			multiMenu.setGoalMoneyMenu(goalMoney);
			multiMenu.setGoalCarMenu(goalCar);
			multiMenu.setCurMoneyMenu(0, false);
			multiMenu.setCurCarMenu(0, false);
			multiMenu.setCurPleasureMenu(0, false);
		}
		updateClock();
		nextCar();
	}

	void Update()
	{
		if(storyIndex >= 0)
		{
			if(RHS_GlobalProcess.GetFifoMsg(true).IndexOf("Enter") >= 0 && StoryNext(storyLines, ref storyIndex))
			{
				RHS_LoadingProcess.LoadingEnd();
			}
			return;
		}
		if(!CallGameStart)
		{
			return;
		}
		if(isGameOver)
		{
			// The net result waits for Enter (play again) or Back (leave).
			if(!RHS_GlobalProcess.g_IsSingleMode && resultMenu.gameObject.active)
			{
				string res = RHS_GlobalProcess.GetFifoMsg(true);
				if(res.IndexOf("Enter") >= 0) RestartGame();
				else if(res.IndexOf("Back") >= 0) LeaveGame();
			}
			return;
		}
		checkFifoKeys();
		if(isGamePause)
		{
			return;
		}

		leftTime -= Time.deltaTime;
		if(leftTime < 0)
		{
			leftTime = 0;
		}
		updateClock();
		updateCars();
		if(leftTime <= 0 || curParkCarNum >= goalCar)
		{
			gameOver();
		}
	}

	/// <summary>
	/// Launcher keys: while paused they move and choose in the pause menu; else Up and Down step the
	/// pedal (gas, free, brake and back), Left and Right step the wheel, Enter changes the view, Back
	/// pauses.
	/// </summary>
	private void checkFifoKeys()
	{
		string msg = RHS_GlobalProcess.GetFifoMsg(true);
		if(msg == string.Empty)
		{
			return;
		}
		if(isGamePause)
		{
			if(msg.IndexOf("Up") >= 0 || msg.IndexOf("Left") >= 0) pauseMenu.SendMessage("onMenuMove", -1);
			else if(msg.IndexOf("Down") >= 0 || msg.IndexOf("Right") >= 0) pauseMenu.SendMessage("onMenuMove", 1);
			else if(msg.IndexOf("Enter") >= 0) pauseMenu.SendMessage("onMenuSelect");
			else if(msg.IndexOf("Back") >= 0) PauseGame();
			return;
		}
		if(msg.IndexOf("Up") >= 0)
		{
			if(breakKeyDown) breakKeyDown = false;
			else speedKeyDown = true;
		}
		else if(msg.IndexOf("Down") >= 0)
		{
			if(speedKeyDown) speedKeyDown = false;
			else breakKeyDown = true;
		}
		else if(msg.IndexOf("Left") >= 0)
		{
			angleOff = Mathf.Clamp(angleOff - 1, -1, 1);
		}
		else if(msg.IndexOf("Right") >= 0)
		{
			angleOff = Mathf.Clamp(angleOff + 1, -1, 1);
		}
		else if(msg.IndexOf("Enter") >= 0)
		{
			if(controlCar) callChangeView = true;
		}
		else if(msg.IndexOf("Back") >= 0)
		{
			PauseGame();
		}
	}

	/// <summary>
	/// Shows the time left as mm:ss when the shown second changes, red for the last ten seconds.
	/// </summary>
	private void updateClock()
	{
		int t = Mathf.CeilToInt(leftTime);
		if(t == shownTime)
		{
			return;
		}
		shownTime = t;
		setTimeDigits(t, (m1, m2, s1, s2) => singleMenu.setTimeMenu(m1, m2, s1, s2, t <= 10));
	}

	/// <summary>
	/// A waiting car drives in once the gate is up; a parked car is counted and the gate closes
	/// behind it; when the gate is down the next car waits at it.
	/// </summary>
	private void updateCars()
	{
		if(waitCar)
		{
			if(gateProcess.isMoveOver())
			{
				controlCar = waitCar;
				waitCar = null;
				RHS_ArrowProcess.target = controlCar.transform;
			}
		}
		else if(controlCar)
		{
			if(controlCar.GetComponent<RHS_CarControl>().isParkOk())
			{
				onParkOk();
			}
		}
		else if(gateProcess.isMoveOver())
		{
			nextCar();
		}
	}

	private void nextCar()
	{
		if(carCount >= goalCar)
		{
			return;
		}
		// From stage 3 on every third car is a big one.
		ArrayList list = (RHS_GlobalProcess.g_StageIndex >= 3 && carCount % 3 == 2) ? RHS_GlobalProcess.NewCarListBig : RHS_GlobalProcess.NewCarListSmall;
		string carName = list[Random.Range(0, list.Count)].ToString();
		waitCar = RHS_GlobalProcess.CreatSceneObject("RHS/Car/" + carName, carPoint.position, carPoint.rotation);
		waitCar.GetComponent<RHS_CarControl>();	// the car prefab's control wakes
		carCount++;
		gateProcess.startUP();
	}

	/// <summary>
	/// The car stands in its bay: it pays its share of the level's money, the last car bringing the
	/// money to the goal, and raises the pleasure.
	/// </summary>
	private void onParkOk()
	{
		curParkCarNum++;
		curMoney = goalMoney * curParkCarNum / goalCar;
		curPleasureValue = Mathf.Min(100, curPleasureValue + 10);
		controlCar = null;
		RHS_ArrowProcess.target = null;
		speedKeyDown = false;
		breakKeyDown = false;
		angleOff = 0;
		isCameraUp = false;
		singleMenu.setParkOkMenu();
		singleMenu.setCurMoneyMenu(curMoney, true);
		singleMenu.setCurCarMenu(curParkCarNum, true);
		singleMenu.setCurPleasureMenu(curPleasureValue, true);
		gateProcess.startDown();
	}

	/// <summary>
	/// The score against the level's goals: a clear reaches 30000, a time-out a car short cannot.
	/// </summary>
	private int GetScore(int car, int money, int pleasure, int leftSeconds)
	{
		return 20000 * car / goalCar + 10000 * money / goalMoney + pleasure * 20 + 5000 * leftSeconds / timeLimit;
	}

	private void gameOver()
	{
		isGameOver = true;
		speedKeyDown = false;
		breakKeyDown = false;
		angleOff = 0;
		parkFinishTime = timeLimit - Mathf.CeilToInt(leftTime);
		if(RHS_GlobalProcess.g_IsSingleMode)
		{
			singlePlayMenu.SendMessage("setSinglePlayMenuActive", false);
			finishProcess.setSingleFinishMenuActive(true);
			setTimeDigits(parkFinishTime, finishProcess.setTimeMenu);
			finishProcess.setCurMoneyMenu(curMoney);
			finishProcess.setGoalMoneyMenu(goalMoney);
			finishProcess.setCurPleasureMenu(curPleasureValue);
			finishProcess.setScoreMenu(GetScore(curParkCarNum, curMoney, curPleasureValue, timeLimit - parkFinishTime));
		}
		else
		{
			netGame.sendGameOver();
		}
	}

	private static void setTimeDigits(int t, System.Action<int, int, int, int> setTime)
	{
		int m = t / 60;
		int s = t % 60;
		setTime(m / 10, m % 10, s / 10, s % 10);
	}

	void LateUpdate()
	{
		if(!controlCar || isGameOver)
		{
			return;
		}
		// The camera follows the car, from behind or from the driver's seat, and rises over a bay.
		camHeight = Mathf.Lerp(camHeight, isCameraUp ? 12.0f : 3.0f, Time.deltaTime * 2.0f);
		Transform car = controlCar.transform;
		Vector3 back = lookBackKeyDown ? car.right : -car.right;
		if(controlCar.GetComponent<RHS_CarControl>().getBodyVisible())
		{
			gameCamera.position = car.position + back * 6.0f + Vector3.up * camHeight;
			gameCamera.LookAt(car.position);
		}
		else
		{
			gameCamera.position = car.position + Vector3.up * 1.2f;
			gameCamera.rotation = Quaternion.LookRotation(-back);
		}
	}

	void OnGUI()
	{
		if(storyIndex >= 0)
		{
			DrawStory(storyPic, storyLines, storyIndex);
		}
	}

	/// <summary>
	/// Goes on to the next story line; true when the story is over.
	/// </summary>
	public static bool StoryNext(ArrayList lines, ref int index)
	{
		RHS_SoundProcess.PlaySound("AJS002");
		index++;
		if(index < lines.Count)
		{
			return false;
		}
		index = -1;
		return true;
	}

	/// <summary>
	/// One story line over the story's picture, above the loading screen.
	/// </summary>
	public static void DrawStory(Texture pic, ArrayList lines, int index)
	{
		GUI.depth = 0;
		if(pic)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), pic);
		}
		GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.75f, Screen.width * 0.8f, Screen.height * 0.2f), lines[index].ToString());
	}

	/// <summary>
	/// Pauses or goes on: single play stops time; the pause menu shows and takes the keys.
	/// </summary>
	public static void PauseGame()
	{
		if(!CallGameStart || isGameOver)
		{
			return;
		}
		isGamePause = !isGamePause;
		if(RHS_GlobalProcess.g_IsSingleMode)
		{
			Time.timeScale = isGamePause ? 0 : 1;
		}
		speedKeyDown = false;
		breakKeyDown = false;
		sharedInstance.pauseMenu.SendMessage("setPauseMenuActive", isGamePause);
	}

	public static void RestartGame()
	{
		Time.timeScale = 1;
		if(RHS_GlobalProcess.g_IsSingleMode)
		{
			RHS_GlobalProcess.LoadGameLevel();
		}
		else
		{
			sharedInstance.netGame.sendGameRestart();
		}
	}

	public static void LeaveGame()
	{
		Time.timeScale = 1;
		if(!RHS_GlobalProcess.g_IsSingleMode)
		{
			Network.Disconnect();
			MasterServer.UnregisterHost();
		}
		RHS_GlobalProcess.ReturnMainMenu(false);
	}

	public static void UpCamera()
	{
		isCameraUp = true;
	}

	public static void DownCamera()
	{
		isCameraUp = false;
	}

	public static void notifyMultiMenuMoney(int money, int index, bool anim)
	{
		sharedInstance.multiMenu.setCurMoneyMenu(money, anim);
	}

	public static void notifyMultiMenuPleasure(int pleasure, bool anim)
	{
		sharedInstance.multiMenu.setCurPleasureMenu(pleasure, anim);
	}

	public static void notifyMultiMenuCar(int car, int index, bool anim)
	{
		sharedInstance.multiMenu.setCurCarMenu(car, anim);
	}

	/// <summary>
	/// The net result: slot self is this player's; the higher score wins.
	/// </summary>
	public static void GameOverForNet(int self, int time, int money0, int pleasure0, int car0, int money1, int pleasure1, int car1)
	{
		RHS_ParkingProcess p = sharedInstance;
		isGameOver = true;
		int money = self == 0 ? money0 : money1;
		int pleasure = self == 0 ? pleasure0 : pleasure1;
		int car = self == 0 ? car0 : car1;
		int score = p.GetScore(car, money, pleasure, p.timeLimit - time);
		int otherScore = self == 0 ? p.GetScore(car1, money1, pleasure1, p.timeLimit - time) : p.GetScore(car0, money0, pleasure0, p.timeLimit - time);
		p.singlePlayMenu.SendMessage("setSinglePlayMenuActive", false);
		p.multiMenu.setMultiPlayMenuActive(false);
		p.resultMenu.gameObject.SetActiveRecursively(true);
		setTimeDigits(time, p.resultProcess.setTimeMenu);
		p.resultProcess.setCurMoneyMenu(money);
		p.resultProcess.setGoalMoneyMenu(p.goalMoney);
		p.resultProcess.setCurCarMenu(car);
		p.resultProcess.setGoalCarMenu(p.goalCar);
		p.resultProcess.setCurPleasureMenu(pleasure);
		p.resultProcess.setScoreMenu(score);
		p.resultProcess.setWinMenu(score >= otherScore);
	}
}
