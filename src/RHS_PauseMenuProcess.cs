/*
 * Runs a three-entry pause menu whose entries are picked by mouse or touch ray casts. Awake builds
 * the entry list, hides the overlays and switches off every child object. setPauseMenuActive(true)
 * shows the hierarchy again and arms a 0.1 second real-time delay, which Update turns into
 * isMenuActive; no click is handled before then. A click on an unhighlighted entry moves the
 * highlight through onMenuMove, and a click on the highlighted one runs onMenuSelect.
 * notifyMenuState keeps the overlays in step with menuIndex.
 */
using UnityEngine;
using System.Collections;

public class RHS_PauseMenuProcess : MonoBehaviour
{
	private Transform uiCamera;
	private Component[] objectList;
	
	/// <summary>
	/// Entries in on-screen order; notifyMenuState and onMenuSelect both rely on positions 0, 1 and
	/// 2 meaning the same entry.
	/// </summary>
	private ArrayList menuList = new ArrayList();
	private int menuIndex;
	private float moveDelayTime = 0.2f;
	/// <summary>
	/// Real time before which a further highlight move is ignored; each accepted move in onMenuMove
	/// pushes it moveDelayTime ahead.
	/// </summary>
	private float lastMoveTime;
	private GameObject curHilightMenu;
	
	private bool isMenuActive;
	
	private GameObject pauseMenu1;
	private GameObject pauseMenu2;
	private GameObject pauseMenu3;
	
	/// <summary>
	/// Real time at which a pending activation takes effect; zero means none is pending.
	/// </summary>
	private float delayTime;
	
	void Awake()
	{
		initMenu();
	}
	
	void Update()
	{
		if(delayTime!=0)
		{
			// Time.realtimeSinceStartup is unaffected by Time.timeScale, so this delay runs out
			// even when the game clock is stopped.
			if(Time.realtimeSinceStartup>=delayTime)
			{
				isMenuActive=true;
				delayTime=0;
			}
		}
		if(!isMenuActive)
		{
			return;
		}
		
		// The menu takes no other input: the mouse is checked only on Android or with a visible
		// cursor.
		if(RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor)
		{
			checkPadInput();
		}
	}
	
	private void initMenu()
	{
		uiCamera = transform.Find("PauseCamera");
		uiCamera.camera.enabled = true;
		
		objectList = GetComponentsInChildren<Transform>();
		
		menuList.Clear();
		
		menuList.Add(transform.Find("Pause_Menu_01").gameObject);
		menuList.Add(transform.Find("Pause_Menu_02").gameObject);
		menuList.Add(transform.Find("Pause_Menu_03").gameObject);
		
		pauseMenu1=transform.Find("MenuBtn_OnSelect_01").gameObject;
		pauseMenu2=transform.Find("MenuBtn_OnSelect_02").gameObject;
		pauseMenu3=transform.Find("MenuBtn_OnSelect_03").gameObject;
		
		pauseMenu1.renderer.enabled=false;
		pauseMenu2.renderer.enabled=false;
		pauseMenu3.renderer.enabled=false;
		
		menuIndex = 0;
		curHilightMenu = menuList[menuIndex] as GameObject;
		notifyMenuState(curHilightMenu, true);
		
		// Starts hidden; objectList must already be filled, since this call walks it.
		setPauseMenuActive(false);
	}
	
	void Start()
	{
		transform.Find("Pause_Menu_01").renderer.material.mainTexture=RHS_GUIProcess.GetLanguagePicture("Pause_Menu_01");
		transform.Find("Pause_Menu_02").renderer.material.mainTexture=RHS_GUIProcess.GetLanguagePicture("Pause_Menu_02");
		transform.Find("Pause_Menu_03").renderer.material.mainTexture=RHS_GUIProcess.GetLanguagePicture("Pause_Menu_03");
	}
	
	private void setPauseMenuActive(bool active)
	{
		if(active)
		{
			// Activation is deferred: isMenuActive stays false until Update sees this time pass.
			delayTime=Time.realtimeSinceStartup+0.1f;
		}
		else
		{
			isMenuActive=false;
		}
		foreach (Transform objTran in objectList)
		{
			objTran.gameObject.active = active;
		}
		if(!active)
		{
			// GetComponentsInChildren also returned this object, so the loop above switched it
			// off; it is turned back on so Update keeps running.
			gameObject.active=true;
		}
		else
		{
			// Each showing restarts with entry 0 highlighted and the other overlays off.
			pauseMenu1.renderer.enabled=false;
			pauseMenu2.renderer.enabled=false;
			pauseMenu3.renderer.enabled=false;
			menuIndex = 0;
			curHilightMenu = menuList[menuIndex] as GameObject;
			notifyMenuState(curHilightMenu, true);
		}
	}
	
	private void onMenuMove(int row)
	{
		if(!isMenuActive)
		{
			return;
		}
		
		// Moves closer together than moveDelayTime are dropped, and the sound plays only for
		// accepted ones.
		if (Time.realtimeSinceStartup < lastMoveTime)
		{
			return;
		}
		lastMoveTime = Time.realtimeSinceStartup + moveDelayTime;
		RHS_SoundProcess.PlaySound("AJS003");
		// C# % keeps the sign of row, so one correction by Count wraps it: with 3 entries, index 0
		// and row -1 give -1, so index becomes 0-1+3=2; index 2 and row 1 give 3, so index becomes
		// 2+1-3=0.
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
				// A hit on an object outside menuList reaches moveToMenu and changes nothing.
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
				// Passes the signed distance, e.g. index 0 to entry 2 gives row 2; onMenuMove's
				// throttle can still drop it.
				onMenuMove(i - menuIndex);
				return;
			}
		}
	}
	
	private void notifyMenuState(GameObject hitMenu, bool active)
	{
		
		if(hitMenu == menuList[0])
		{
			pauseMenu1.renderer.enabled=active;
		}
		else if(hitMenu == menuList[1])
		{
			pauseMenu2.renderer.enabled=active;
		}
		else if(hitMenu == menuList[2])
		{
			pauseMenu3.renderer.enabled=active;
		}
	}
	
	private void onMenuSelect()
	{
		if(!isMenuActive)
		{
			return;
		}
		
		// Entry 0 plays no sound here, unlike entries 1 and 2.
		if(menuIndex == 0)
		{
			RHS_ParkingProcess.PauseGame();
		}
		else if(menuIndex == 1)
		{
			RHS_SoundProcess.PlaySound("AJS001");
			RHS_ParkingProcess.RestartGame();
		}
		else if(menuIndex == 2)
		{
			RHS_SoundProcess.PlaySound("AJS001");
			RHS_GlobalProcess.g_LevelIndex=1;
			RHS_ParkingProcess.LeaveGame();
		}
	}
}
