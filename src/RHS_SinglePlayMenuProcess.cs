/*
 * Runs the single-player gameplay HUD. Awake finds the child objects by path, then hides the HUD.
 * Each frame, Update shows the car speed-state icon and a looping park-error prompt while
 * RHS_ParkingProcess.controlCar is set. On Android or on the EvritraVerson build with Win8 touch,
 * it also turns raycasts from the UI camera into pause, view-change, speed, brake, look-back and
 * steering-wheel input, written to static fields of RHS_ParkingProcess. Other code pushes values
 * in through the public setters, which pick digit textures and start menu animations through
 * playMenuAnim. State kept across frames is the speed and wheel finger ids, the wheel offset
 * outPosition and the isFirstChange prompt gate.
 */
using UnityEngine;

public class RHS_SinglePlayMenuProcess : MonoBehaviour {
	/// <summary>
	/// Update picks an entry by speed state: state 0 uses [1], state 1 uses [2] and state 2 uses
	/// [0], so at least three entries are needed.
	/// </summary>
	public Texture[] carStateTexture;
	/// <summary>
	/// Mobile counterpart of carStateTexture: state 0 uses [1], state 1 uses [0] and state 2 uses
	/// [2].
	/// </summary>
	public Texture[] carTextureMobile;
	/// <summary>
	/// Digit textures indexed 0–9 by the setters, plus index 10, which setTimeMenu always puts in
	/// the first clock slot, so eleven entries are needed; redTimeTexture has the same layout.
	/// </summary>
	public Texture[] whiteTimeTexture;
	public Texture[] redTimeTexture;
	/// <summary>
	/// setCurPleasureMenu reads iconTexture[0..3] and barTexture[0..2].
	/// </summary>
	public Texture[] iconTexture;
	public Texture[] barTexture;
	
	private Transform uiCamera;
	private GameObject pauseMenu;
	private GameObject reverseMenu;
	private GameObject changeViewMenu;
	private Transform wheelObject;
	/// <summary>
	/// Dead-zone length in updateWhellAngle: offsets shorter than this are zeroed.
	/// </summary>
	private float minOffsetLenth;
	
	private Transform parkOkMenu;
	private GameObject parkOkBg;
	private GameObject parkOkText;
	
	private Transform parkErrorMenu;
	
	private GameObject carStateMenu;
	private GameObject carStateMobileMenu;

	private GameObject timeMenu0;
	private GameObject timeMenu1;
	private GameObject timeMenu2;
	private GameObject timeMenu3;
	private GameObject timeMenu4;
	
	private Transform carMenu;
	private GameObject curCar1;
	private GameObject curCar2;
	private GameObject goalCar1;
	private GameObject goalCar2;
	
	private Transform moneyMenu;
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
	
	private Transform pleasureMenu;
	private GameObject pleasureIcon;
	private GameObject pleasureBar;
	/// <summary>
	/// Set in Awake to midPos - leftPos = -1.074832 - (-1.423734) = 0.348902; setCurPleasureMenu
	/// uses it to shift the bar as it shrinks.
	/// </summary>
	private float halfLength;
	
	/// <summary>
	/// Filled once in initMenu. GetComponentsInChildren&lt;Transform&gt; includes this object's own
	/// transform and only children active at that moment; setSinglePlayMenuActive walks this list.
	/// </summary>
	private Component[] objectList;
	
	/// <summary>
	/// Assigned in Awake, so Instance() returns null before any Awake has run and the last-awoken
	/// component after that.
	/// </summary>
	private static RHS_SinglePlayMenuProcess sharedInstance;
	
	private float menuAnimSpeed = 0.7f;
	
	/// <summary>
	/// fingerId that began a touch on a speed button, or -1 when none; only that finger can set
	/// speedKeyDown or breakKeyDown.
	/// </summary>
	private int speedFingerId = -1;
	/// <summary>
	/// fingerId that currently owns the steering wheel, or -1 after resetWhell.
	/// </summary>
	private int lastWheelFingerId = -1;
	/// <summary>
	/// Screen-pixel offset of the wheel finger from the wheel centre, later normalised in place by
	/// updateWhellAngle.
	/// </summary>
	private Vector2 outPosition = Vector2.zero;
	private bool normalize = true;
	
	/// <summary>
	/// True until the park-error animation has been started for the current error, so it starts
	/// once per error and not every frame.
	/// </summary>
	private bool isFirstChange = true;
	
	/// <summary>
	/// leftPos, midPos and startScale are the local x positions and full x-scale that
	/// setCurPleasureMenu uses to size and place the pleasure bar.
	/// </summary>
	private float leftPos = -1.423734f;
	private float midPos = -1.074832f;
	private float startScale = 0.1101818f;
	
	public static RHS_SinglePlayMenuProcess Instance() {
		return sharedInstance;
	}
	
	/// <summary>
	/// sharedInstance is set first so Instance() is valid as soon as this Awake ends. halfLength is
	/// computed after initMenu, which does not read it.
	/// </summary>
	void Awake() {
		sharedInstance = this;
		initMenu();
		halfLength = midPos - leftPos;
	}
	
	/// <summary>
	/// Each transform.Find path must exist, or the following .gameObject or .camera access throws.
	/// The pad UI is switched by g_UsePadInput on Android and by g_Win8Touch elsewhere.
	/// </summary>
	private void initMenu() {
		//camera
		uiCamera = transform.Find("Gameplay_Menu/Gameplay_MenuCamera");
		uiCamera.camera.enabled = true;
		// Collected before setSinglePlayMenuActive(false) runs below, which deactivates every
		// object in this list.
		objectList = transform.GetComponentsInChildren<Transform>();
		
		carStateMenu = transform.Find("Gameplay_Menu/Aj_Stall").gameObject;
		carStateMobileMenu = transform.Find("Gameplay_Menu/Aj_Stall_Mobile").gameObject;
		
		pauseMenu = transform.Find("Gameplay_Menu/Gameplay_Menu_BgA").gameObject;
		reverseMenu = transform.Find("Gameplay_Menu/Aj_Reverse").gameObject;
		changeViewMenu = transform.Find("Gameplay_Menu/Aj_ChangeView").gameObject;
		wheelObject = transform.Find("Gameplay_Menu/Aj_Wheel");
		if(RHS_GlobalProcess.g_IsAndroid) {
			setPadUIEnable(RHS_GlobalProcess.g_UsePadInput);
		} else {
			setPadUIEnable(RHS_GlobalProcess.g_Win8Touch);
			// The pause button collider is only toggled here on non-Android builds; on Android it
			// keeps its scene setting.
			pauseMenu.collider.enabled = RHS_GlobalProcess.g_Win8Touch;
		}
		
		//time
		timeMenu0 = transform.Find("Gameplay_Menu_C/Aj_Clockicon_00").gameObject;
		timeMenu1 = transform.Find("Gameplay_Menu_C/Aj_Clockicon_01").gameObject;
		timeMenu2 = transform.Find("Gameplay_Menu_C/Aj_Clockicon_02").gameObject;
		timeMenu3 = transform.Find("Gameplay_Menu_C/Aj_Clockicon_03").gameObject;
		timeMenu4 = transform.Find("Gameplay_Menu_C/Aj_Clockicon_04").gameObject;
		//money
		moneyMenu = transform.Find("Gameplay_Menu_B");
		curMoney1 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberA_1").gameObject;
		curMoney2 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberA_2").gameObject;
		curMoney3 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberA_3").gameObject;
		curMoney4 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberA_4").gameObject;
		curMoney5 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberA_5").gameObject;
		goalMoney1 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberB_1").gameObject;
		goalMoney2 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberB_2").gameObject;
		goalMoney3 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberB_3").gameObject;
		goalMoney4 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberB_4").gameObject;
		goalMoney5 = transform.Find("Gameplay_Menu_B/Aj_Tipicon_NumberB_5").gameObject;
		//car
		carMenu = transform.Find("Gameplay_Menu_D");
		curCar1 = transform.Find("Gameplay_Menu_D/Aj_Caricon_NumberA_1").gameObject;
		curCar2 = transform.Find("Gameplay_Menu_D/Aj_Caricon_NumberA_2").gameObject;
		goalCar1 = transform.Find("Gameplay_Menu_D/Aj_Caricon_NumberB_1").gameObject;
		goalCar2 = transform.Find("Gameplay_Menu_D/Aj_Caricon_NumberB_2").gameObject;
		//pleasure
		pleasureMenu = transform.Find("Gameplay_Menu_A");
		pleasureIcon = transform.Find("Gameplay_Menu_A/Aj_Statusicon").gameObject;
		pleasureBar = transform.Find("Gameplay_Menu_A/Aj_Statusbar").gameObject;
		
		//parking
		parkOkMenu = transform.Find("Prompt_Effect");
		parkOkBg = transform.Find("Prompt_Effect/Prompt_Bg").gameObject;
		parkOkText = transform.Find("Prompt_Effect/Prompt_Text").gameObject;
		
		parkErrorMenu = transform.Find("Aj_Prompt_Effect_2");
		
		// Hides the whole HUD but keeps this root active, so Update and the setters still run.
		setSinglePlayMenuActive(false);
	}
	
	/// <summary>
	/// The localised prompt textures are set in Start rather than in Awake, so every Awake,
	/// including other components', has already run.
	/// </summary>
	void Start() {
		parkErrorMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Prompt_02");
		parkOkText.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Prompt_01");
	}
	
	void Update() {
		//isControlCarStateError
		if(RHS_ParkingProcess.controlCar)
		{
			// The mobile HUD is used on Android with pad input, or on the EvritraVerson build with
			// Win8 touch; every other case uses carStateMenu.
			if((RHS_GlobalProcess.g_IsAndroid && RHS_GlobalProcess.g_UsePadInput)||(RHS_GlobalProcess.g_EvritraVerson && RHS_GlobalProcess.g_Win8Touch))
			{
				wheelObject.renderer.enabled = true;
				carStateMobileMenu.renderer.enabled = true;
				// A speed state other than 0, 1 or 2 leaves the previous texture in place.
				if(RHS_ParkingProcess.controlCar.GetComponent<RHS_CarControl>().getCarSpeedState() == 0)
				{
					carStateMobileMenu.renderer.material.mainTexture = carTextureMobile[1];
				}
				else if(RHS_ParkingProcess.controlCar.GetComponent<RHS_CarControl>().getCarSpeedState() == 1)
				{
					carStateMobileMenu.renderer.material.mainTexture = carTextureMobile[0];
				}
				else if(RHS_ParkingProcess.controlCar.GetComponent<RHS_CarControl>().getCarSpeedState() == 2)
				{
					carStateMobileMenu.renderer.material.mainTexture = carTextureMobile[2];
				}
			}
			else
			{
				carStateMenu.renderer.enabled = true;
				if(RHS_ParkingProcess.controlCar.GetComponent<RHS_CarControl>().getCarSpeedState() == 0)
				{
					carStateMenu.renderer.material.mainTexture = carStateTexture[1];
				}
				else if(RHS_ParkingProcess.controlCar.GetComponent<RHS_CarControl>().getCarSpeedState() == 1)
				{
					carStateMenu.renderer.material.mainTexture = carStateTexture[2];
				}
				else if(RHS_ParkingProcess.controlCar.GetComponent<RHS_CarControl>().getCarSpeedState() == 2)
				{
					carStateMenu.renderer.material.mainTexture = carStateTexture[0];
				}
			}

			// While the error lasts, the prompt is started once and loops. When the error clears,
			// the prompt is hidden and isFirstChange is re-armed for the next error.
			if(RHS_ParkingProcess.controlCar.GetComponent<RHS_CarControl>().isParkError())
			{
				if(isFirstChange)
				{
					isFirstChange = false;
					playMenuAnim(parkErrorMenu, "Prompt_Effect_2", 1, false, WrapMode.Loop);
					parkErrorMenu.renderer.enabled = true;
				}
			}
			else
			{
				isFirstChange = true;
				parkErrorMenu.renderer.enabled = false;
			}
		}
		else
		{
			// With no controlled car, the state icon, wheel and error prompt are hidden, and the
			// gate is re-armed.
			if((RHS_GlobalProcess.g_IsAndroid && RHS_GlobalProcess.g_UsePadInput)||(RHS_GlobalProcess.g_EvritraVerson && RHS_GlobalProcess.g_Win8Touch))
			{
				wheelObject.renderer.enabled = false;
				carStateMobileMenu.renderer.enabled = false;
			}
			else
			{
				carStateMenu.renderer.enabled = false;
			}
			
			parkErrorMenu.renderer.enabled = false;
			isFirstChange = true;
		}
		
		//gameplayProcess
		if(RHS_GlobalProcess.g_IsAndroid || (RHS_GlobalProcess.g_EvritraVerson && RHS_GlobalProcess.g_Win8Touch))
		{
			if(RHS_ParkingProcess.isGameOver || RHS_ParkingProcess.isGamePause) 
			{
				return;
			}
			
			checkPauseInput();
			if((RHS_GlobalProcess.g_IsAndroid && RHS_GlobalProcess.g_UsePadInput))
			{
				checkPadInput();
			}
			
			if((RHS_GlobalProcess.g_EvritraVerson && RHS_GlobalProcess.g_Win8Touch))
			{
				checkWin8Input();
			}
		}
	}
	
	/// <summary>
	/// carStateMenu and carStateMobileMenu are always set opposite to each other; the reverse,
	/// change-view and wheel buttons get both renderer and collider, so hidden buttons also stop
	/// catching raycasts.
	/// </summary>
	private void setPadUIEnable(bool enable) {
		carStateMenu.renderer.enabled = !enable;
		carStateMobileMenu.renderer.enabled = enable;
		
		reverseMenu.renderer.enabled = enable;
		reverseMenu.collider.enabled = enable;
		changeViewMenu.renderer.enabled = enable;
		changeViewMenu.collider.enabled = enable;
		wheelObject.renderer.enabled = enable;
		wheelObject.collider.enabled = enable;
	}
	
	private void resetTouch() {
		speedFingerId = -1;
	}
	
	/// <summary>
	/// Euler(0, 180, 0) is the neutral pose that updateWhellAngle writes as Euler(0, 180, angle)
	/// with angle 0. Steering input and the owning finger are cleared with it.
	/// </summary>
	private void resetWhell() {
		wheelObject.localRotation = Quaternion.Euler(0, 180, 0);
		RHS_ParkingProcess.angleOff = 0;
		lastWheelFingerId = -1;
		outPosition = Vector2.zero;
	}
	
	void OnGUI() {
		
	}
	
	/// <summary>
	/// Treats the left mouse button as one touch with fingerId 1 and otherwise follows the same
	/// claim, offset and angle steps as checkWhellPad.
	/// </summary>
	private void checkWhellWindowTest() {
		int count = 0;
		if(Input.GetMouseButton(0)) {
			count = 1;
		} else {
			count = 0;
		}
		if(count == 0) {
			resetWhell();
		}
		
		for(int i = 0; i < count; i++) {			
			Vector3 touchPos = Input.mousePosition;
			int fingerId = 1;
			Ray ray = uiCamera.camera.ScreenPointToRay(touchPos);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				if(hit.transform == wheelObject) {
					if(lastWheelFingerId == -1 || lastWheelFingerId != fingerId) {
						lastWheelFingerId = fingerId;
					}
				}
			}
			if(lastWheelFingerId == fingerId) {			
				//判断正负值
				Vector2 center = uiCamera.camera.WorldToScreenPoint(wheelObject.position);
				outPosition.x = touchPos.x - center.x;
				outPosition.y = touchPos.y - center.y;
			}
		}
		
		updateWhellAngle();
	}
	
	/// <summary>
	/// With no touches, the wheel resets. Otherwise any touch whose ray hits the wheel takes
	/// ownership, and only the owning finger updates outPosition. Its release resets the wheel
	/// inside the loop, so updateWhellAngle then sees a zero offset and writes angle 0.
	/// </summary>
	private void checkWhellPad() {
		int count = Input.touchCount;
		if(count == 0) {
			resetWhell();
		}
		
		for(int i = 0; i < count; i++) {
			Vector3 touchPos = Input.GetTouch(i).position;
			int fingerId = Input.GetTouch(i).fingerId;
			Ray ray = uiCamera.camera.ScreenPointToRay(touchPos);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				if(hit.transform == wheelObject) {
					if(lastWheelFingerId == -1 || lastWheelFingerId != fingerId) {
						lastWheelFingerId = fingerId;
					}
				}
			}
			if(lastWheelFingerId == fingerId) {			
				//判断正负值
				Vector2 center = uiCamera.camera.WorldToScreenPoint(wheelObject.position);
				outPosition.x = touchPos.x - center.x;
				outPosition.y = touchPos.y - center.y;
				if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) 	//手指离开
				{
					resetWhell();
				}
			}
		}
		
		updateWhellAngle();
	}

	/// <summary>
	/// Same as checkWhellPad, but using DyInput. A released finger only resets the wheel if it is
	/// not also the current speedFingerId.
	/// </summary>
	private void checkWhellWin8()
	{
		int count = DyInput.touchCount();
		if (count == 0)
		{
			resetWhell();
		}

		for (int i = 0; i < count; i++)
		{
			Vector3 touchPos = DyInput.GetTouch(i).position;
			int fingerId = DyInput.GetTouch(i).fingerId;
			Ray ray = uiCamera.camera.ScreenPointToRay(touchPos);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				if (hit.transform == wheelObject)
				{
					if (lastWheelFingerId == -1 || lastWheelFingerId != fingerId)
					{
						lastWheelFingerId = fingerId;
					}
				}
			}

			if (lastWheelFingerId == fingerId)
			{
				//判断正负值
				Vector2 center = uiCamera.camera.WorldToScreenPoint(wheelObject.position);
				outPosition.x = touchPos.x - center.x;
				outPosition.y = touchPos.y - center.y;
				if ((DyInput.GetTouch(i).phase == dyTouchPhase.Ended || DyInput.GetTouch(i).phase == dyTouchPhase.Canceled) && this.speedFingerId != DyInput.GetTouch(i).fingerId) 	//手指离开
				{
					resetWhell();
				}
			}
		}

		updateWhellAngle();
	}

	
	
	/// <summary>
	/// outPosition is in pixels, so most touches are longer than 1 and just become a unit
	/// direction. Example: an offset of (100, 100) has magnitude 141.4, becomes (0.707, 0.707),
	/// gives Atan2 = 45°, sets the wheel z-rotation to 45 and sets angleOff to 45/60 = 0.75.
	/// </summary>
	private void updateWhellAngle() {
		//set normalize
		float magnitude = outPosition.magnitude;
		if(magnitude != 0) {
			if(magnitude < minOffsetLenth) {
				outPosition = Vector2.zero;
			} else if(magnitude > 1) {
				outPosition = outPosition / magnitude;
			} else if(normalize) {
				// Offsets between minOffsetLenth and 1 are scaled to a unit direction times
				// InverseLerp(minOffsetLenth, 1, magnitude); offsets below minOffsetLenth become
				// zero and anything above 1 is cut to length 1.
				outPosition = (outPosition / magnitude) * Mathf.InverseLerp(minOffsetLenth, 1, magnitude);
			}
		}
		//计算角度
		float max = 60f;
		
		// Atan2(x, y) measures from straight up, positive toward +x. An offset of (100, 0) gives
		// 90°, which the clamp below cuts to 60, so angleOff ranges from -1 to 1.
		float resultAngle = Mathf.Atan2(outPosition.x, outPosition.y) * Mathf.Rad2Deg;
		if(resultAngle > max)
		       resultAngle = max;
		if(resultAngle < -max)
		       resultAngle = -max;
		
		//set wheel angle
		if(outPosition.y >= 0)
		{
			wheelObject.localRotation = Quaternion.Euler(0, 180, resultAngle);
			RHS_ParkingProcess.angleOff = resultAngle / max;
		}
			
	}
	
	/// <summary>
	/// Only a fresh press (GetMouseButtonDown) whose first raycast hit is the pause button object
	/// calls RHS_ParkingProcess.PauseGame.
	/// </summary>
	private void checkPauseInput() {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = uiCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				if(hit.transform.gameObject == pauseMenu) {
					RHS_ParkingProcess.PauseGame();
				}
			}
		}
	}
	
	/// <summary>
	/// The three key flags are cleared every frame and set again only while a finger is held on a
	/// button, so they behave as held keys. The speed buttons are matched by object name, so
	/// renaming them breaks this.
	/// </summary>
	private void checkPadInput() {
		//base key
		RHS_ParkingProcess.speedKeyDown = false;
		RHS_ParkingProcess.breakKeyDown = false;
		RHS_ParkingProcess.lookBackKeyDown = false;
		
		for(int i = 0; i < Input.touchCount; i++) {
			Ray ray = uiCamera.camera.ScreenPointToRay(Input.GetTouch(i).position);
			RaycastHit hit;
			// A press on change-view requests a view change only when a car is controlled. The
			// break then skips the rest of this frame's touches, but checkWhellPad below still
			// runs. Presses on the speed buttons claim speedFingerId.
			if(Input.GetTouch(i).phase == TouchPhase.Began && Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				if(hit.transform.gameObject == changeViewMenu) {
					if(RHS_ParkingProcess.controlCar)
					{
						RHS_ParkingProcess.callChangeView = true;
					}
					break;
				} else if(hit.transform.gameObject.name.Equals("Aj_Speed_Up")) {
					this.speedFingerId = Input.GetTouch(i).fingerId;
				} else if(hit.transform.gameObject.name.Equals("Aj_Speed_Down")) {
					this.speedFingerId = Input.GetTouch(i).fingerId;
				}
			} 
			
			// A Began touch is not Moved or Stationary, so speed and brake only fire from the
			// frame after the press. They also need the claiming finger to still be over its
			// button. Look-back needs no claim.
			if(Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary) {
				if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
					if(hit.transform.gameObject.name.Equals("Aj_Speed_Up")) {
						if(speedFingerId == Input.GetTouch(i).fingerId
							)
							RHS_ParkingProcess.speedKeyDown = true;	
					} else if(hit.transform.gameObject.name.Equals("Aj_Speed_Down")) {
						if(speedFingerId == Input.GetTouch(i).fingerId)
							RHS_ParkingProcess.breakKeyDown = true;	
					} else if(hit.transform.gameObject == reverseMenu) {
						RHS_ParkingProcess.lookBackKeyDown = true;
					}
				}
			} else if(Input.GetTouch(i).phase == TouchPhase.Ended){
				// Releasing the speed finger frees the claim and stops processing further touches
				// this frame.
				if(Input.GetTouch(i).fingerId == this.speedFingerId) {
					this.speedFingerId = -1;
					break;
				}
			}
		}

		checkWhellPad ();		
	}

	/// <summary>
	/// Mirror of checkPadInput that reads DyInput instead of Input. DyInput.GetTouch() is called
	/// with no index before the flags are cleared and the loop reads touchCount().
	/// </summary>
	private void checkWin8Input()
	{
		DyInput.GetTouch();

		RHS_ParkingProcess.speedKeyDown = false;
		RHS_ParkingProcess.breakKeyDown = false;
		RHS_ParkingProcess.lookBackKeyDown = false;

		for (int i = 0; i < DyInput.touchCount(); i++)
		{
			Ray ray = uiCamera.camera.ScreenPointToRay(DyInput.GetTouch(i).position);
			RaycastHit hit;
			if (DyInput.GetTouch(i).phase == dyTouchPhase.Began && Physics.Raycast(ray, out hit, Mathf.Infinity))
			{

				if (hit.transform.gameObject == changeViewMenu)
				{
					if (RHS_ParkingProcess.controlCar)
					{
						RHS_ParkingProcess.callChangeView = true;
					}
					break;

				} else if (hit.transform.gameObject.name.Equals("Aj_Speed_Up"))
				{
					this.speedFingerId = DyInput.GetTouch(i).fingerId;
				} else if (hit.transform.gameObject.name.Equals("Aj_Speed_Down"))
				{
					this.speedFingerId = DyInput.GetTouch(i).fingerId;
				}
			}

			if (DyInput.GetTouch(i).phase == dyTouchPhase.Moved || DyInput.GetTouch(i).phase == dyTouchPhase.Stationary)
			{
				if (Physics.Raycast(ray, out hit, Mathf.Infinity))
				{
					if (hit.transform.gameObject.name.Equals("Aj_Speed_Up"))
					{
						if (speedFingerId == DyInput.GetTouch(i).fingerId)
							RHS_ParkingProcess.speedKeyDown = true;
					} else if (hit.transform.gameObject.name.Equals("Aj_Speed_Down"))
					{
						if (speedFingerId == DyInput.GetTouch(i).fingerId)
							RHS_ParkingProcess.breakKeyDown = true;
					} else if (hit.transform.gameObject == reverseMenu)
					{
						RHS_ParkingProcess.lookBackKeyDown = true;
					}
				}
			} else if (DyInput.GetTouch(i).phase == dyTouchPhase.Ended)
			{
				if (DyInput.GetTouch(i).fingerId == this.speedFingerId)
				{
					this.speedFingerId = -1;
					break;
				}
			}
		}
		checkWhellWin8();
	}

	/// <summary>
	/// time1–time4 must each be 0–9. Every call with red set plays sound AJS008, so calling it each
	/// frame replays the sound each frame.
	/// </summary>
	public void setTimeMenu(int time1, int time2, int time3, int time4, bool red) {
		if(!red) {
			timeMenu0.renderer.material.mainTexture = whiteTimeTexture[10];
			timeMenu1.renderer.material.mainTexture = whiteTimeTexture[time1];
			timeMenu2.renderer.material.mainTexture = whiteTimeTexture[time2];
			timeMenu3.renderer.material.mainTexture = whiteTimeTexture[time3];
			timeMenu4.renderer.material.mainTexture = whiteTimeTexture[time4];
		} else {
			RHS_SoundProcess.PlaySound("AJS008");
			timeMenu0.renderer.material.mainTexture = redTimeTexture[10];
			timeMenu1.renderer.material.mainTexture = redTimeTexture[time1];
			timeMenu2.renderer.material.mainTexture = redTimeTexture[time2];
			timeMenu3.renderer.material.mainTexture = redTimeTexture[time3];
			timeMenu4.renderer.material.mainTexture = redTimeTexture[time4];
		}
	}
	
	/// <summary>
	/// Same as the method above, but writes to ilist, which must hold at least five objects:
	/// ilist[0] gets texture 10 and ilist[1..4] get the digits.
	/// </summary>
	public void setTimeMenu(int time1, int time2, int time3, int time4, bool red, params GameObject[] ilist) {
		if(!red) {
			ilist[0].renderer.material.mainTexture = whiteTimeTexture[10];
			ilist[1].renderer.material.mainTexture = whiteTimeTexture[time1];
			ilist[2].renderer.material.mainTexture = whiteTimeTexture[time2];
			ilist[3].renderer.material.mainTexture = whiteTimeTexture[time3];
			ilist[4].renderer.material.mainTexture = whiteTimeTexture[time4];
		} else {
			RHS_SoundProcess.PlaySound("AJS008");
			ilist[0].renderer.material.mainTexture = redTimeTexture[10];
			ilist[1].renderer.material.mainTexture = redTimeTexture[time1];
			ilist[2].renderer.material.mainTexture = redTimeTexture[time2];
			ilist[3].renderer.material.mainTexture = redTimeTexture[time3];
			ilist[4].renderer.material.mainTexture = redTimeTexture[time4];
		}
	}
	
	/// <summary>
	/// Sets the digits through the overload, which also plays sound AJS007 and the Gameplay_Menu_B
	/// animation when anim is set. Each digit then bounces up to y-scale 0.21 and back to
	/// 0.1770807, with rise and fall times growing from 0.3s to 0.7s left to right, while flashing
	/// red and back to white over 0.3s each.
	/// </summary>
	public void setCurMoneyMenu(int money, bool anim) {
		setCurMoneyMenu(money, anim, new GameObject[]{curMoney1, curMoney2, curMoney3, curMoney4, curMoney5});
		if(!anim) return;
		iTween.ScaleTo(curMoney1, iTween.Hash("y", 0.21f,	   "easeType", "easeOutBounce", "loopType", "once", "time", 0.3f));
		iTween.ScaleTo(curMoney1, iTween.Hash("y", 0.1770807f, "easeType", "easeOutBounce", "loopType", "once", "time", 0.3f, "delay", 0.3f));
		iTween.ColorTo(curMoney1, iTween.Hash("color", Color.red,   "time", 0.3f));
		iTween.ColorTo(curMoney1, iTween.Hash("color", Color.white, "time", 0.3f, "delay", 0.3f));
		
		iTween.ScaleTo(curMoney2, iTween.Hash("y", 0.21f, 	   "easeType", "easeOutBounce", "loopType", "once", "time", 0.4f));
		iTween.ScaleTo(curMoney2, iTween.Hash("y", 0.1770807f, "easeType", "easeOutBounce", "loopType", "once", "time", 0.4f, "delay", 0.4f));
		iTween.ColorTo(curMoney2, iTween.Hash("color", Color.red,   "time", 0.3f));
		iTween.ColorTo(curMoney2, iTween.Hash("color", Color.white, "time", 0.3f, "delay", 0.3f));
		
		iTween.ScaleTo(curMoney3, iTween.Hash("y", 0.21f, 	   "easeType", "easeOutBounce", "loopType", "once", "time", 0.5f));
		iTween.ScaleTo(curMoney3, iTween.Hash("y", 0.1770807f, "easeType", "easeOutBounce", "loopType", "once", "time", 0.5f, "delay", 0.5f));
		iTween.ColorTo(curMoney3, iTween.Hash("color", Color.red,   "time", 0.3f));
		iTween.ColorTo(curMoney3, iTween.Hash("color", Color.white, "time", 0.3f, "delay", 0.3f));
		
		iTween.ScaleTo(curMoney4, iTween.Hash("y", 0.21f, 	   "easeType", "easeOutBounce", "loopType", "once", "time", 0.6f));
		iTween.ScaleTo(curMoney4, iTween.Hash("y", 0.1770807f, "easeType", "easeOutBounce", "loopType", "once", "time", 0.6f, "delay", 0.6f));
		iTween.ColorTo(curMoney4, iTween.Hash("color", Color.red,   "time", 0.3f));
		iTween.ColorTo(curMoney4, iTween.Hash("color", Color.white, "time", 0.3f, "delay", 0.3f));
		
		iTween.ScaleTo(curMoney5, iTween.Hash("y", 0.21f, 	   "easeType", "easeOutBounce", "loopType", "once", "time", 0.7f));
		iTween.ScaleTo(curMoney5, iTween.Hash("y", 0.1770807f, "easeType", "easeOutBounce", "loopType", "once", "time", 0.7f, "delay", 0.7f));
		iTween.ColorTo(curMoney5, iTween.Hash("color", Color.red,   "time", 0.3f));
		iTween.ColorTo(curMoney5, iTween.Hash("color", Color.white, "time", 0.3f, "delay", 0.3f));
	}
	
	public void setCurMoneyMenu(int money, bool anim, params GameObject[] ilist) {
		if(anim) {
			RHS_SoundProcess.PlaySound("AJS007");
			playMenuAnim(moneyMenu, "Gameplay_Menu_B", menuAnimSpeed, false, WrapMode.Once);
		}
		// Splits money into five decimal digits: 12345 gives m=1, q=2, b=3, s=4, g=5, and 420
		// gives 0, 0, 4, 2, 0. money must be 0–99999 for each digit to index 0–9.
		int m = money / 10000;
		int q = (money % 10000) / 1000;
		int b = ((money % 10000) % 1000) / 100;
		int s = (((money % 10000) % 1000) % 100) / 10;
		int g = (((money % 10000) % 1000) % 100) % 10;
		ilist[0].renderer.material.mainTexture = whiteTimeTexture[m];
		ilist[1].renderer.material.mainTexture = whiteTimeTexture[q];
		ilist[2].renderer.material.mainTexture = whiteTimeTexture[b];
		ilist[3].renderer.material.mainTexture = whiteTimeTexture[s];
		ilist[4].renderer.material.mainTexture = whiteTimeTexture[g];
	}
	
	public void setGoalMoneyMenu(int money) {
		// Same five-digit split as setCurMoneyMenu, with money 0–99999, but with no sound or
		// animation.
		int m = money / 10000;
		int q = (money % 10000) / 1000;
		int b = ((money % 10000) % 1000) / 100;
		int s = (((money % 10000) % 1000) % 100) / 10;
		int g = (((money % 10000) % 1000) % 100) % 10;
		goalMoney1.renderer.material.mainTexture = whiteTimeTexture[m];
		goalMoney2.renderer.material.mainTexture = whiteTimeTexture[q];
		goalMoney3.renderer.material.mainTexture = whiteTimeTexture[b];
		goalMoney4.renderer.material.mainTexture = whiteTimeTexture[s];
		goalMoney5.renderer.material.mainTexture = whiteTimeTexture[g];
	}
	
	public void setCurCarMenu(int num, bool anim) {
		if(anim) {
			playMenuAnim(carMenu, "Gameplay_Menu_D", menuAnimSpeed, false, WrapMode.Once);
		}
		// Two-digit split: 7 gives 0 and 7, and 42 gives 4 and 2; num must be 0–99.
		int m = num / 10;
		int q = num % 10;
		curCar1.renderer.material.mainTexture = whiteTimeTexture[m];
		curCar2.renderer.material.mainTexture = whiteTimeTexture[q];
	}
	
	public void setCurCarMenu(int num, bool anim, params GameObject[] ilist) {
		if(anim) {	
			// Plays the car menu animation even when the digits are drawn to objects passed in
			// ilist.
			playMenuAnim(carMenu, "Gameplay_Menu_D", menuAnimSpeed, false, WrapMode.Once);
		}
		int m = num / 10;
		int q = num % 10;
		ilist[0].renderer.material.mainTexture = whiteTimeTexture[m];
		ilist[1].renderer.material.mainTexture = whiteTimeTexture[q];
	}
	
	public void setGoalCarMenu(int num) {
		int m = num/10;
		int q = num%10;
		goalCar1.renderer.material.mainTexture = whiteTimeTexture[m];
		goalCar2.renderer.material.mainTexture = whiteTimeTexture[q];
	}
	
	public void setCurPleasureMenu(int pleasure, bool anim) {
		if(anim) {
			playMenuAnim(pleasureMenu, "Gameplay_Menu_A", menuAnimSpeed, false, WrapMode.Once);
		}
		// Example with pleasure 50: s = 0.5, x-scale = 0.1101818 × 0.5 = 0.0550909, x = -1.074832
		// - 0.348902 × 0.5 = -1.249283. The x position moves with the scale, so the bar shrinks
		// toward leftPos.
		float s = pleasure / 100.0f;
		pleasureBar.transform.localScale = new Vector3(startScale * s, 
				pleasureBar.transform.localScale.y, pleasureBar.transform.localScale.z);
		pleasureBar.transform.localPosition = new Vector3(midPos - halfLength * (1 - s), 
				pleasureBar.transform.localPosition.y, pleasureBar.transform.localPosition.z);
		// Thresholds: 0 changes only the icon and keeps the previous bar texture; 1–30, 31–60 and
		// above 60 each set both icon and bar. Values below 0 fall into the 1–30 branch.
		if(pleasure == 0) {
			pleasureIcon.renderer.material.mainTexture = iconTexture[0];
		} else if(pleasure <= 30 ) {
			pleasureIcon.renderer.material.mainTexture = iconTexture[1];
			pleasureBar.renderer.material.mainTexture = barTexture[0];
		} else if(pleasure <= 60) {
			pleasureIcon.renderer.material.mainTexture = iconTexture[2];
			pleasureBar.renderer.material.mainTexture = barTexture[1];
		} else {
			pleasureIcon.renderer.material.mainTexture = iconTexture[3];
			pleasureBar.renderer.material.mainTexture = barTexture[2];
		}
	}
	
	public void setParkOkMenu() {
		// Both objects are switched on before the animation plays, because setSinglePlayMenuActive
		// deactivates them and keeps them off.
		parkOkBg.active = true;
		parkOkText.active = true;
		playMenuAnim(parkOkMenu, "Prompt_Effect", 1, false, WrapMode.Once);
		RHS_SoundProcess.PlaySound("AJS010");
	}
	
	private void setSinglePlayMenuActive(bool active) {
		// The list includes this object's own transform, so deactivating hides the root too. The
		// root is re-activated right after, which keeps Update running.
		foreach(Transform child in objectList) {
			child.gameObject.active = active;
		}
		if(!active) // keep the base  
			gameObject.active = true;
		else {
			// Even when the HUD is shown, the park-ok objects and the error prompt renderer stay
			// off until setParkOkMenu or Update turns them on.
			parkOkBg.active = false;
			parkOkText.active = false;
			parkErrorMenu.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Speed 0 is ignored. A negative speed starts at the clip's end so it plays backwards, and mid
	/// overrides the start with the clip's midpoint. If the named state is missing, the method only
	/// logs.
	/// </summary>
	private void playMenuAnim(Transform menu, string animName, float speed, bool mid, WrapMode mode) {
		if(speed == 0) {
			return;
		}
		AnimationState animState1 = menu.animation[animName];
		if(animState1) {
			animState1.speed = speed;
			animState1.wrapMode = mode;
			if(speed < 0)
				animState1.time = animState1.length;
			else
				animState1.time = 0;
			if(mid)
				animState1.time = animState1.length / 2.0f;
			menu.animation.Play(animName);
		} else {
			Debug.Log("Can not found anim: " + animName);
		}
	}
	
}
