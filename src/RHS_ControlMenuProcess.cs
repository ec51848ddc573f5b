/*
 * Runs a two-entry menu for picking a control mode, then fades out and hands off to the next
 * scene. Awake builds the entry list from named children of modeMenu and swaps in localized
 * textures. Each Update paints the status panel with the online picture or the QR code, depending
 * on device 0. It then either waits for a running clip, changes scene once nextSceneName is set,
 * or reads click and fifo input. A selection starts a reversed fade and sets nextSceneName in the
 * same call, so when the clip exists the scene changes only after the fade ends.
 */
using UnityEngine;
using System.Collections;
public class RHS_ControlMenuProcess : MonoBehaviour
{
	public Transform uiCamera;
	public Transform modeMenu;
	
	int menuIndex = 0;
	float lastMoveTime = 0.0f;
	/// <summary>
	/// Minimum seconds between two moves; at 0 the throttle in onMenuMove lets every call through.
	/// </summary>
	float moveDelayTime = 0.0f;
	
	/// <summary>
	/// Name of the clip now running; while it is non-empty, Update ignores input and scene changes
	/// until updateUIAnim sees the clip stop.
	/// </summary>
	string curAnimName = string.Empty;
	GameObject curHilightMenu = null;
	
	Transform curAnimMenu = null;
	float curAnimTime = 0.0f;
	float menuAnimSpeed = 0.9f;
	
	/// <summary>
	/// Scene to load once no clip is running; "RHS_MainMenu" goes through ReturnMainMenu instead of
	/// ChangeLevel.
	/// </summary>
	string nextSceneName = string.Empty;
	
	GameObject nextButtonMenu;
	GameObject backButtonMenu;
	GameObject connectState;
	
	Texture2D QRCodeImage;
	
	/// <summary>
	/// Entries in selection order; index 0 is the somatosensory button and 1 the touch-screen
	/// button, which is what onMenuSelect tests.
	/// </summary>
	ArrayList menuList = new ArrayList();
	
	// Use this for initialization
	void Awake()
	{
		RHS_GlobalProcess.InitGlobal();
		initMenu();	
	}
	
	void Start ()
	{
		RHS_SoundProcess.PlayMusic("AJM001");
		RHS_GlobalProcess.SetFifoScene(1, 1);
		//Show a scene, so clear the buffer
		RHS_GlobalProcess.ClearFifoMessage();
		RHS_LoadingProcess.SetSwitchBgVisible(false);	
		
		// Positive speed plays the fade forward from time 0 and also locks input until it
		// finishes.
		playMenuAnim(modeMenu,"SelectMode_Fade",menuAnimSpeed,false,WrapMode.Once);
		if(QRcodeManager._textToEncode != string.Empty)
		{
			// Built once per scene start; while device 0 is not connected, Update shows this
			// texture, which stays null if no text was set.
			QRCodeImage = QRcodeManager.QREncode(QRcodeManager._textToEncode,512,512);
			Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<QRcodeManager._textToEncode:"+QRcodeManager._textToEncode);
		}
		else
		{
			Debug.Log("!!!!!!!!!!!!!!!RcodeManager._textToEncode is empty!!!!!!!!!!!");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reassigned every frame, so the panel switches as soon as the connection status changes.
		if(RHS_GameFifo.Devices[0].Status == enumDeviceStatus.Connected )
		{
			connectState.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("On line");
		}
		else
		{	
			connectState.renderer.material.mainTexture = QRCodeImage;
		}
		if (curAnimName != string.Empty)//prevent menu from moving during animation.
		{
			updateUIAnim();
		}
		else if(nextSceneName != string.Empty)
		{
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
			if (RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor)
			{
				checkPadInput();
			}
			checkFifoMenu();
		}
		
	}
	void initMenu()
	{
		menuList.Clear();
		
		menuList.Add(modeMenu.Find("Button_Somatosensory control").gameObject);
		menuList.Add(modeMenu.Find("Button_Touch screen control").gameObject );
		
		nextButtonMenu = modeMenu.Find("Next").gameObject;
		backButtonMenu = modeMenu.Find("Back").gameObject;
		connectState = modeMenu.Find("Control menu_111").gameObject;
		
		menuIndex = 0;
		curHilightMenu = menuList[menuIndex] as GameObject;
		notifyMenuState(curHilightMenu,RHS_MenuState.Active,0,false);
		
		nextButtonMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Btn_Next");
		backButtonMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Btn_Back") ;
		
		// Drops the last three characters of the current texture name and loads the localized
		// picture under that base; for a 10-character name the first 7 are kept.
		modeMenu.Find("Control menu_1").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(modeMenu.Find("Control menu_1").renderer.material.mainTexture.name.Substring(0,modeMenu.Find("Control menu_1").renderer.material.mainTexture.name.Length-3));
		modeMenu.Find("Button_Somatosensory control").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(modeMenu.Find("Button_Somatosensory control").renderer.material.mainTexture.name.Substring(0,modeMenu.Find("Button_Somatosensory control").renderer.material.mainTexture.name.Length-3)) ;
		modeMenu.Find("Button_Touch screen control").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(modeMenu.Find("Button_Touch screen control").renderer.material.mainTexture.name.Substring(0,modeMenu.Find("Button_Touch screen control").renderer.material.mainTexture.name.Length-3)) ;
	}
	void onMenuMove(int row)
	{
		// Throttle check comes before the empty-list check, so the move sound still plays when
		// there are no entries.
		if (Time.time < lastMoveTime)
		{
			return;
		}
		
		lastMoveTime = Time.time + moveDelayTime;
		RHS_SoundProcess.PlaySound("AJS003");
		
		if (menuList.Count == 0)
		{
			return;
		}
		// C# remainder keeps the sign, so with 2 entries at index 0 a row of -1 gives -1,
		// tempIndex -1, and menuIndex becomes 0 + (-1 + 2) = 1; a row of 1 from index 1 gives
		// tempIndex 2 and menuIndex 1 + (1 - 2) = 0.
		int moveOffset = (row % menuList.Count);
		int tempIndex = menuIndex + moveOffset;
		
		if (tempIndex < 0)
		{
			menuIndex += moveOffset + menuList.Count;
		}
		else if (tempIndex > (menuList.Count - 1))
		{
			menuIndex += moveOffset - menuList.Count;
		}
		else
		{
			menuIndex = tempIndex;
		}
		
		GameObject hitMenu = menuList[menuIndex] as GameObject;
		
		// The old entry is deactivated before the new one is activated, so only one stays
		// highlighted.
		notifyMenuState(curHilightMenu,RHS_MenuState.DisActive,0,false);
		notifyMenuState(hitMenu,RHS_MenuState.Active,0,false);
		curHilightMenu = hitMenu;
	}
	
	void checkPadInput()
	{
		if (!uiCamera)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = uiCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				GameObject hitMenu = hit.transform.gameObject;
				if (hitMenu == nextButtonMenu)
				{
					onMenuSelect();
				}
				else if(hitMenu == backButtonMenu)
				{
					onMenuEsc();
				}
				else if (curHilightMenu != hitMenu)
				{
					moveToMenu(hitMenu);
				}else{
					onMenuSelect();
				}
			}
		}
	}
	
	void checkFifoMenu()
	{
		//First, fetch the message from fifo
		string strFifoMsg = RHS_GlobalProcess.GetFifoMsg(true);
		
		//Classify by messages
		if(strFifoMsg.IndexOf("Left") >= 0)
		{
			onMenuMove(-1);
		}
		else if(strFifoMsg.IndexOf("Right") >= 0)
		{
			onMenuMove(1);
		}
		else if(strFifoMsg.IndexOf("Up") >= 0)
		{
			onMenuMove(-1);
		}
		else if(strFifoMsg.IndexOf("Down") >= 0)
		{
			onMenuMove(1);
		}
		else if(strFifoMsg.IndexOf("Back") >= 0)
		{
			onMenuEsc();
		}
		else if(strFifoMsg.IndexOf("Enter") >= 0)
		{
			onMenuSelect();
		}
	}
	
	void moveToMenu(GameObject menu)
	{
		if (curHilightMenu == menu)
		{
			return;
		}
		for (int i=0;i<menuList.Count;++i)
		{
			if (menuIndex == i)
			{
				continue;
			}
			GameObject testMenu = menuList[i] as GameObject;
			
			if (testMenu == menu)
			{
				// The offset is already in range, so onMenuMove lands exactly on index i without
				// wrapping.
				onMenuMove(i-menuIndex);
				return;
			}
		}
	}
	void notifyMenuState(GameObject hitMenu,RHS_MenuState state,int index,bool list)
	{
		if (state == RHS_MenuState.TextureIndex)
		{
			hitMenu.SendMessage("setTexture",index);
		}
		if (list)
		{
			hitMenu.SendMessage("setMaterialList",list);
		}
		hitMenu.SendMessage("setState",state);
		// Every state change reloads the localized texture from the current texture's name without
		// its language suffix, which language 0 does not add.
		hitMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture(hitMenu.renderer.material.mainTexture.name.Replace("_cn", ""));
	}
	/// <summary>
	/// Negative speed starts at the clip end and plays backward; curAnimTime is the expected
	/// duration, e.g. length 1.8 at speed -0.9 gives 2.0 seconds, halved when mid starts the clip
	/// halfway.
	/// </summary>
	void playMenuAnim(Transform menu,string animName,float speed,bool mid,WrapMode mode)
	{
		if (speed == 0.0f)
		{
			return;
		}
		
		AnimationState menuAnimState = menu.animation[animName];
		if (menuAnimState)
		{
			menuAnimState.speed = speed;
			menuAnimState.wrapMode = mode;
			
			if (speed < 0 )
			{
				menuAnimState.time = menuAnimState.length;
			}else{
				menuAnimState.time = 0.0f;
			}
			
			//get abs speed
			float absSpeed = Mathf.Abs(menuAnimState.speed);
			
			curAnimMenu = menu;
			curAnimName = animName;
			curAnimTime = menuAnimState.length  / absSpeed;
			
			if(mid)
			{
				menuAnimState.time = menuAnimState.length/2.0f;
				curAnimTime /= 2.0f;
			}
			
			menu.animation.Play(animName);
		}
		else
		{
			Debug.Log("Can not found anim: "+animName);
		}
	}
	
	void updateUIAnim()
	{
		// Flushing the fifo when the clip stops discards any input queued during the animation.
		if (!curAnimMenu.animation.IsPlaying(curAnimName))
		{
			curAnimName = string.Empty;
			curAnimTime = 0.0f;
			curAnimMenu = null;
			RHS_GlobalProcess.ClearFifoMessage();
		}
	}
	void onMenuSelect()
	{
		RHS_SoundProcess.PlaySound("AJS002");
		// The somatosensory entry only proceeds when device 0 is connected; otherwise it plays the
		// sound and clears g_Win8Touch without leaving.
		if(menuIndex == 0)
		{
			RHS_GlobalProcess.g_Win8Touch = false;
			if (RHS_GameFifo.Devices[0].Status == enumDeviceStatus.Connected)
			{
				playMenuAnim(modeMenu,"SelectMode_Fade",-menuAnimSpeed,false,WrapMode.Once);
				nextSceneName = "RHS_StageMenu";
			}
		}
		else if(menuIndex == 1)
		{
			RHS_GlobalProcess.g_Win8Touch = true;
			playMenuAnim(modeMenu,"SelectMode_Fade",-menuAnimSpeed,false,WrapMode.Once);
			nextSceneName = "RHS_StageMenu";
		}
	}
	
	void onMenuEsc()
	{
		RHS_SoundProcess.PlaySound("AJS004");
		// Back always fades out in reverse and returns to the main menu, whichever entry is
		// highlighted.
		playMenuAnim(modeMenu,"SelectMode_Fade",-menuAnimSpeed,false,WrapMode.Once);
		nextSceneName = "RHS_MainMenu";
	}
}
