/*
 * Runs an options screen made of two groups of highlightable entries. One is a settings column of
 * four rows (music volume, sound volume, resolution, quality) and the other a row of three buttons
 * (cancel, reset to defaults, confirm). Input comes from left mouse clicks raycast through the UI
 * camera and from text messages polled each frame from RHS_GlobalProcess. Both paths end in
 * onMenuSelect or the arrow-key handlers. Setting changes are applied at once through
 * RHS_GlobalProcess and RHS_SoundProcess. Values captured when the menu opens let cancel restore
 * them, and confirm writes them out.
 */
using UnityEngine;
using System.Collections;
using System.Timers;
using System;

public class RHS_OptionMenuProcess : MonoBehaviour {

    /// <summary>
    /// Default choices start at 0 and are overwritten in Awake from MDefineCenter. LoadOpition and
    /// the reset-to-defaults button fall back to whatever they hold at that moment.
    /// </summary>
    public static int defultResolution = 0;
    public static int defultQuality = 0;

    /// <summary>
    /// Static initializers run in textual order, so both current values start at 0. Awake later
    /// changing the defaults does not update them.
    /// </summary>
    public static int curResolution = defultResolution;
    public static int curQuality = defultQuality;

    public Transform uiCamera;
    public Transform optionMenu;

    /// <summary>
    /// Index into whichever list menuList currently points at. Both groups share it, so callers set
    /// it to a valid index for the target group before calling changeMenuState.
    /// </summary>
    private int menuIndex = 0;
    private float lastMoveTime = 0.0f;
    /// <summary>
    /// Move throttle: onMenuMove ignores calls until Time.time reaches lastMoveTime. With a delay
    /// of 0.0 no move is ever skipped.
    /// </summary>
    private float moveDelayTime = 0.0f;
    private GameObject curHilightMenu = null;

    /// <summary>
    /// True while the settings column has focus, so left/right change values instead of moving
    /// between buttons.
    /// </summary>
    private bool isTypeMenu = true;
    /// <summary>
    /// Remembers the highlighted button while focus is in the settings column, so returning to the
    /// button row restores it.
    /// </summary>
    private int menuButtonIndex = 0;
    /// <summary>
    /// Holds a reference to optionMenuType or optionMenuButton, not a copy, so menuList.Count
    /// follows the active group.
    /// </summary>
    private ArrayList menuList = new ArrayList();
    private ArrayList optionMenuType = new ArrayList();
    private ArrayList optionMenuButton = new ArrayList();

    private Transform musicVolumeMenu = null;
    private Transform soundVolumeMenu = null;
    private GameObject resolutionMenu1 = null;
    private GameObject resolutionMenu2 = null;
    private GameObject resolutionMenu3 = null;
    private GameObject qualityMenu1 = null;
    private GameObject qualityMenu2 = null;

    /// <summary>
    /// Local x range of the volume slider knobs. Volume 0.0 maps to -1.37 and 1.0 to 3.94.
    /// </summary>
    private float volumeMinPos = -1.37f;
    private float volumeMaxPos = 3.94f;
	/// <summary>
	/// Snapshot taken at the end of initMenu. onMenuEsc uses it to undo changes made while the
	/// screen was open.
	/// </summary>
	private int lastResolution = 0;
	private int lastQuality = 0;
	private float lastMusic = 0;
	private float lastSound = 0;
	/// <summary>
	/// Stores only resolution and quality. Volumes are saved separately through
	/// RHS_SoundProcess.SaveConfig in the confirm branch of onMenuSelect.
	/// </summary>
	public static void SaveOpition()
	{
		PlayerPrefs.SetInt("RHS_ResolutionVal", curResolution);
		PlayerPrefs.SetInt("RHS_QualityVal", curQuality);
	}
	
	public static void LoadOpition()
	{
		// When a key is absent, the current default is used. If called before Awake sets the
		// defaults, that default is 0.
		curResolution = PlayerPrefs.GetInt("RHS_ResolutionVal", defultResolution);
		curQuality = PlayerPrefs.GetInt("RHS_QualityVal", defultQuality);
	}
    void Awake()
    {
        // Defaults are read first so the reset button has them. initMenu must run before
        // changeMenuState because activeMenu indexes the lists that initMenu fills.
        defultResolution = MDefineCenter.Instance().mDefultResolution;
        defultQuality = MDefineCenter.Instance().mDefultQuality;
        RHS_GlobalProcess.InitGlobal();
        initMenu();
        changeMenuState(true);
    }

    void Start()
    {
        RHS_SoundProcess.PlayMusic("AJM001");	
        RHS_GlobalProcess.SetFifoScene(1, 1);
        RHS_GlobalProcess.ClearFifoMessage();
    }

    void Update()
    {
        // Mouse picking runs only on Android or when the cursor is shown. Message polling runs
        // every frame regardless.
        if (RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor)
        {
            checkPadInput();
        }

        checkFifoMenu();

    }

    void initMenu()
    {
        // Order matters: positions 0 to 3 are the rows that onKeyLeft and onKeyRight test by
        // menuIndex (music, sound, resolution, quality).
        optionMenuType.Clear();
        optionMenuType.Add(optionMenu.Find("MenuBtn_OnSelect1").gameObject);
        optionMenuType.Add(optionMenu.Find("MenuBtn_OnSelect2").gameObject);
        optionMenuType.Add(optionMenu.Find("MenuBtn_OnSelect3").gameObject);
        optionMenuType.Add(optionMenu.Find("MenuBtn_OnSelect4").gameObject);

        // Positions 0, 1 and 2 are read in onMenuSelect as cancel, reset-to-defaults and confirm.
        optionMenuButton.Clear();
        optionMenuButton.Add(optionMenu.Find("MenuBtn_OnSelect6").gameObject);
        optionMenuButton.Add(optionMenu.Find("MenuBtn_OnSelect7").gameObject);
        optionMenuButton.Add(optionMenu.Find("MenuBtn_OnSelect8").gameObject);

        musicVolumeMenu = optionMenu.Find("Scrollbar_Btn_01");
        soundVolumeMenu = optionMenu.Find("Scrollbar_Btn_02");
        resolutionMenu1 = optionMenu.Find("Selectbox_01").gameObject;
        resolutionMenu2 = optionMenu.Find("Selectbox_02").gameObject;
        resolutionMenu3 = optionMenu.Find("Selectbox_03").gameObject;
        qualityMenu1 = optionMenu.Find("Selectbox_04").gameObject;
        qualityMenu2 = optionMenu.Find("Selectbox_05").gameObject;

        // Background texture is fetched by a language-specific lookup rather than set in the
        // scene.
        optionMenu.Find("Option_Backround").renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture("Aj_Option_Backround");

        initMusicVolumeMenu();
        initSoundVolumeMenu();
        initResolutionMenu();
        initQualityMenu();
		
		// Captured after the controls are drawn, so it holds the values in effect when the screen
		// opened.
		lastResolution = curResolution;
		lastQuality = curQuality;
		lastMusic = RHS_SoundProcess.m_fMusicVolume;
		lastSound = RHS_SoundProcess.m_fSoundVolume;
    }

    void initMusicVolumeMenu()
    {
        Vector3 pos = musicVolumeMenu.localPosition;
        // Linear map of volume onto the knob range. For example, 0.5 gives 5.31 * 0.5 - 1.37 =
        // 1.285.
        pos.x = (volumeMaxPos - volumeMinPos) * RHS_SoundProcess.m_fMusicVolume + volumeMinPos;

        musicVolumeMenu.localPosition = pos;
        // Music volume is re-applied here. The sound counterpart below only moves its knob.
        RHS_SoundProcess.ChangeMusicVolume();
    }

    void initSoundVolumeMenu()
    {
        Vector3 pos = soundVolumeMenu.localPosition;
        pos.x = (volumeMaxPos - volumeMinPos) * RHS_SoundProcess.m_fSoundVolume + volumeMinPos;

        soundVolumeMenu.localPosition = pos;
    }

    void initResolutionMenu()
    {
        // Exactly one of the three boxes is marked Active. A value outside 0 to 2 leaves all three
        // unchanged.
        if (curResolution == 0)
        {
            notifyMenuState(resolutionMenu1, RHS_MenuState.Active, 0, false);
            notifyMenuState(resolutionMenu2, RHS_MenuState.DisActive, 0, false);
            notifyMenuState(resolutionMenu3, RHS_MenuState.DisActive, 0, false);
        }
        else if (curResolution == 1)
        {
            notifyMenuState(resolutionMenu1, RHS_MenuState.DisActive, 0, false);
            notifyMenuState(resolutionMenu2, RHS_MenuState.Active, 0, false);
            notifyMenuState(resolutionMenu3, RHS_MenuState.DisActive, 0, false);
        }
        else if (curResolution == 2)
        {
            notifyMenuState(resolutionMenu1, RHS_MenuState.DisActive, 0, false);
            notifyMenuState(resolutionMenu2, RHS_MenuState.DisActive, 0, false);
            notifyMenuState(resolutionMenu3, RHS_MenuState.Active, 0, false);
        }
    }

    void initQualityMenu()
    {
        // Same scheme for two quality boxes. Values other than 0 or 1 change nothing.
        if (curQuality == 0)
        {
            notifyMenuState(qualityMenu1, RHS_MenuState.Active, 0, false);
            notifyMenuState(qualityMenu2, RHS_MenuState.DisActive, 0, false);
        }
        else if (curQuality == 1)
        {
            notifyMenuState(qualityMenu1, RHS_MenuState.DisActive, 0, false);
            notifyMenuState(qualityMenu2, RHS_MenuState.Active, 0, false);
        }
    }

    void changeMenuState(bool typeMenu)
    {
        isTypeMenu = typeMenu;

        // Both groups are hidden first, then the highlight is drawn in the chosen group. This
        // leaves a single visible highlight across both.
        activeMenu(true, false);
        activeMenu(false, false);
        activeMenu(typeMenu, true);
    }

    void activeMenu(bool typeMenu, bool active)
    {
        int i = 0;
        GameObject subMenu = null;

        // Every entry of the chosen group is set to NoRender. When active is true, menuList is
        // switched to it and the entry at menuIndex is rendered as the highlight.
        if (typeMenu)
        {
            for (i = 0; i < optionMenuType.Count; i++)
            {
                subMenu = optionMenuType[i] as GameObject;
                notifyMenuState(subMenu, RHS_MenuState.NoRender, 0, false);
            }

            if (active)
            {
                menuList = optionMenuType;
            }
        }
        else
        {
            for (i = 0; i < optionMenuButton.Count; i++)
            {
                subMenu = optionMenuButton[i] as GameObject;
                notifyMenuState(subMenu, RHS_MenuState.NoRender, 0, false);
            }

            if (active)
            {
                menuList = optionMenuButton;
            }
        }

        if (active)
        {
            // The ArrayList indexer throws if menuIndex is past the end, for example 3 when
            // switching to the three-button group.
            curHilightMenu = menuList[menuIndex] as GameObject;
            notifyMenuState(curHilightMenu, RHS_MenuState.Render, 0, false);
        }
    }

    void onMenuMove(int row)
    {
        if (Time.time < lastMoveTime)
        {
            return;
        }

        lastMoveTime = Time.time + moveDelayTime;

        RHS_SoundProcess.PlaySound("AJS003");

        // C# remainder keeps the sign of the dividend, so -1 stays -1 and only the size is bounded
        // below Count.
        int moveNum = row % menuList.Count;
        int newMenu = menuIndex + moveNum;

        // Wraps once past either end. With 4 entries, index 0 and row -1 gives -1, so the index
        // becomes 0 - 1 + 4 = 3. Index 3 and row 1 gives 4 - 4 = 0.
        if (newMenu < 0)
        {
            menuIndex = menuIndex + moveNum + menuList.Count;
        }
        else if (newMenu > menuList.Count - 1)
        {
            menuIndex = menuIndex + moveNum - menuList.Count;
        }
        else
        {
            menuIndex = newMenu;
        }

        GameObject newHiLightMenu = menuList[menuIndex] as GameObject;

        // The old highlight is hidden before the new one is shown, so only one entry renders at a
        // time.
        notifyMenuState(curHilightMenu, RHS_MenuState.NoRender, 0, false);
        notifyMenuState(newHiLightMenu, RHS_MenuState.Render, 0, false);

        curHilightMenu = newHiLightMenu;
    }

    void notifyMenuState(GameObject hitMenu, RHS_MenuState state, int index, bool list)
    {
        // Messages go through Unity SendMessage to components on the object. A texture index is
        // sent only for the TextureIndex state, and setState is always sent last.
        if (state == RHS_MenuState.TextureIndex)
        {
            hitMenu.SendMessage("setTexture", index);
        }

        if (list)
        {
            hitMenu.SendMessage("setMaterialList", list);
        }

        hitMenu.SendMessage("setState", state);
    }

    void checkPadInput()
    {
        // Without an assigned UI camera there is nothing to raycast from, so clicks are ignored.
        if (!uiCamera)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {

            Ray ray = uiCamera.camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo = new RaycastHit();

            // The nearest collider hit along the ray, at any distance, is passed on. onMenuSelect
            // decides whether it is a button or a control.
            if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity))
            {
                GameObject hitObj = hitInfo.transform.gameObject;
                onMenuSelect(hitObj);
            }
        }
    }

    void checkFifoMenu()
    {
        // Matching is by substring, tested in this order. A message containing both "Left" and
        // "Up" triggers only Left, and at most one action runs per frame.
        string fifoMsg = RHS_GlobalProcess.GetFifoMsg(true);
        if (fifoMsg.IndexOf("Left") >= 0)
        {
            onKeyLeft();
        }
        else if (fifoMsg.IndexOf("Right") >= 0)
        {
            onKeyRight();
        }
        else if (fifoMsg.IndexOf("Up") >= 0)
        {
            onKeyUp();
        }
        else if (fifoMsg.IndexOf("Down") >= 0)
        {
            onKeyDown();
        }
        else if (fifoMsg.IndexOf("Back") >= 0)
        {
            onMenuEsc();
        }
        else if (fifoMsg.IndexOf("Enter") >= 0)
        {
            // Enter acts on the current highlight exactly as a click on that object would.
            onMenuSelect(curHilightMenu);
        }
    }

    void moveToMenu(GameObject menu)
    {
        // Entries are compared by name, not by reference.
        if (curHilightMenu.name == menu.name)
        {
            return;
        }

        for (int i = 0; i < menuList.Count; i++)
        {
            if (menuIndex == i)
            {
                continue;
            }

            GameObject entryMenu = menuList[i] as GameObject;

            if (entryMenu.name == menu.name)
            {
                // The target position becomes a relative offset. The move then goes through
                // onMenuMove, so it gets the same sound, throttle and wrap handling.
                onMenuMove(i - menuIndex);
                break;
            }
        }
    }

    void changeResolution(int val)
    {
        // Wraps through 0, 1, 2. For example, 2 + 1 = 3 becomes 0, and 0 - 1 becomes 2. The new
        // value is applied globally before the boxes are redrawn.
        curResolution += val;

        if (curResolution < 0)
        {
            curResolution = 2;
        }

        if (curResolution > 2)
        {
            curResolution = 0;
        }

        RHS_GlobalProcess.InitResolution();
        initResolutionMenu();
    }

    void changeQuality(int val)
    {
        // Wraps between 0 and 1 the same way, so stepping in either direction from one value lands
        // on the other.
        curQuality += val;

        if (curQuality < 0)
        {
            curQuality = 1;
        }

        if (curQuality > 1)
        {
            curQuality = 0;
        }

        RHS_GlobalProcess.InitQuality();
        initQualityMenu();
    }

    void onKeyLeft()
    {
        // In the settings column, left lowers or steps back the value of the highlighted row. In
        // the button row it moves to the previous button, wrapping from the first to the last.
        if (isTypeMenu)
        {
            RHS_SoundProcess.PlaySound("AJS003");

            if (menuIndex == 0)//music volume
            {
                // Volume steps by 0.1 and is clamped at 0.0.
                RHS_SoundProcess.m_fMusicVolume -= 0.1f;
                if (RHS_SoundProcess.m_fMusicVolume < 0.0f)
                {
                    RHS_SoundProcess.m_fMusicVolume = 0.0f;
                }
                initMusicVolumeMenu();
            }
            else if (menuIndex == 1)//sound volume
            {
                RHS_SoundProcess.m_fSoundVolume -= 0.1f;
                if (RHS_SoundProcess.m_fSoundVolume < 0.0f)
                {
                    RHS_SoundProcess.m_fSoundVolume = 0.0f;
                }
                initSoundVolumeMenu();
            }
            else if (menuIndex == 2)//resolution
            {
                changeResolution(-1);
            }
            else if (menuIndex == 3)//quality
            {
                changeQuality(-1);
            }
        }
        else
        {
            onMenuMove(-1);
        }
    }

    void onKeyRight()
    {
        if (isTypeMenu)
        {
            RHS_SoundProcess.PlaySound("AJS003");

            if (menuIndex == 0)//music volume
            {
                // Volume steps by 0.1 and is clamped at 1.0.
                RHS_SoundProcess.m_fMusicVolume += 0.1f;
                if (RHS_SoundProcess.m_fMusicVolume > 1.0f)
                {
                    RHS_SoundProcess.m_fMusicVolume = 1.0f;
                }
                initMusicVolumeMenu();
            }
            else if (menuIndex == 1)//sound volume
            {
                RHS_SoundProcess.m_fSoundVolume += 0.1f;
                if (RHS_SoundProcess.m_fSoundVolume > 1.0f)
                {
                    RHS_SoundProcess.m_fSoundVolume = 1.0f;
                }
                initSoundVolumeMenu();
            }
            else if (menuIndex == 2)//resolution
            {
                changeResolution(1);
            }
            else if (menuIndex == 3)//quality
            {
                changeQuality(1);
            }
        }
        else
        {
            onMenuMove(1);
        }
    }

    void onKeyUp()
    {
        if (isTypeMenu)
        {
            // Up from the top settings row jumps to the button row at the remembered button. From
            // the button row it lands on the bottom settings row, so vertical movement loops
            // between the two groups.
            if (menuIndex == 0)
            {
                RHS_SoundProcess.PlaySound("AJS003");
                menuIndex = menuButtonIndex;
                changeMenuState(false);
            }
            else
            {
                onMenuMove(-1);
            }
        }
        else
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = menuIndex;
            menuIndex = optionMenuType.Count - 1;
            changeMenuState(true);
        }
    }

    void onKeyDown()
    {
        if (isTypeMenu)
        {
            // Down from the bottom settings row jumps to the button row. From the button row it
            // returns to the top settings row, mirroring onKeyUp.
            if (menuIndex == optionMenuType.Count - 1)
            {
                RHS_SoundProcess.PlaySound("AJS003");
                menuIndex = menuButtonIndex;
                changeMenuState(false);
            }
            else
            {
                onMenuMove(1);
            }
        }
        else
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = menuIndex;
            menuIndex = 0;
            changeMenuState(true);
        }
    }

    /// <summary>
    /// Handles clicks on the controls themselves. Each branch moves focus to the settings row that
    /// owns the clicked control, then changes its value. An object matching none of these is
    /// ignored.
    /// </summary>
    void specialMenuSelect(GameObject menuObj)
    {
        // The Min and Max arrows step volume by 0.1 with the same clamping as the arrow keys.
        if (menuObj == optionMenu.Find("Selectbox_01_Min").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 0;
            changeMenuState(true);
            RHS_SoundProcess.m_fMusicVolume -= 0.1f;
            if (RHS_SoundProcess.m_fMusicVolume < 0.0f)
            {
                RHS_SoundProcess.m_fMusicVolume = 0.0f;
            }

            initMusicVolumeMenu();
        }
        else if (menuObj == optionMenu.Find("Selectbox_01_Max").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 0;
            changeMenuState(true);
            RHS_SoundProcess.m_fMusicVolume += 0.1f;
            if (RHS_SoundProcess.m_fMusicVolume > 1.0f)
            {
                RHS_SoundProcess.m_fMusicVolume = 1.0f;
            }

            initMusicVolumeMenu();
        }
        else if (menuObj == optionMenu.Find("Selectbox_02_Min").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 1;
            changeMenuState(true);
            RHS_SoundProcess.m_fSoundVolume -= 0.1f;
            if (RHS_SoundProcess.m_fSoundVolume < 0.0f)
            {
                RHS_SoundProcess.m_fSoundVolume = 0.0f;
            }

            initSoundVolumeMenu();
        }
        else if (menuObj == optionMenu.Find("Selectbox_02_Max").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 1;
            changeMenuState(true);
            RHS_SoundProcess.m_fSoundVolume += 0.1f;
            if (RHS_SoundProcess.m_fSoundVolume > 1.0f)
            {
                RHS_SoundProcess.m_fSoundVolume = 1.0f;
            }

            initSoundVolumeMenu();
        }
        else if (menuObj == optionMenu.Find("Selectbox_01").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 2;
            changeMenuState(true);
            curResolution = 0;
            RHS_GlobalProcess.InitResolution();
            initResolutionMenu();
        }
        else if (menuObj == optionMenu.Find("Selectbox_02").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 2;
            changeMenuState(true);
            curResolution = 1;
            RHS_GlobalProcess.InitResolution();
            initResolutionMenu();
        }
        else if (menuObj == optionMenu.Find("Selectbox_03").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 2;
            changeMenuState(true);
            curResolution = 2;
            RHS_GlobalProcess.InitResolution();
            initResolutionMenu();
        }
        else if (menuObj == optionMenu.Find("Selectbox_04").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 3;
            changeMenuState(true);
            curQuality = 0;
            RHS_GlobalProcess.InitQuality();
            initQualityMenu();
        }
        else if (menuObj == optionMenu.Find("Selectbox_05").gameObject)
        {
            RHS_SoundProcess.PlaySound("AJS003");
            menuButtonIndex = 0;
            menuIndex = 3;
            changeMenuState(true);
            curQuality = 1;
            RHS_GlobalProcess.InitQuality();
            initQualityMenu();
        }
    }

    void onMenuSelect(GameObject menuObj)
    {
        // Buttons are identified by position in optionMenuButton, not by name.
        GameObject escMenu = optionMenuButton[0] as GameObject;
        GameObject defMenu = optionMenuButton[1] as GameObject;
        GameObject confirmMenu = optionMenuButton[2] as GameObject;

        if (menuObj == escMenu)
        {
            // The highlight is moved to the cancel button before leaving, so it shows under the
            // mouse as well as under keys.
            menuIndex = 0;
            changeMenuState(false);
            onMenuEsc();
        }
        else if (menuObj == defMenu)
        {
            RHS_SoundProcess.PlaySound("AJS002");

            menuIndex = 1;
            changeMenuState(false);

            // Each setting is reset and redrawn only when it differs from its default. The screen
            // stays open and nothing is saved until confirm.
            if (RHS_SoundProcess.m_fSoundVolume != RHS_SoundProcess.m_fDefaultSoundVolume)
            {
                RHS_SoundProcess.m_fSoundVolume = RHS_SoundProcess.m_fDefaultSoundVolume;
                initSoundVolumeMenu();
            }

            if (RHS_SoundProcess.m_fMusicVolume != RHS_SoundProcess.m_fDefaultMusicVolume)
            {
                RHS_SoundProcess.m_fMusicVolume = RHS_SoundProcess.m_fDefaultMusicVolume;
                initMusicVolumeMenu();
            }

            if (curQuality != defultQuality)
            {
                curQuality = defultQuality;
                initQualityMenu();
                RHS_GlobalProcess.InitQuality();
            }

            if (curResolution != defultResolution)
            {
                curResolution = defultResolution;
                initResolutionMenu();
                RHS_GlobalProcess.InitResolution();
            }
        }
        else if (menuObj == confirmMenu)
        {
            RHS_SoundProcess.PlaySound("AJS002");

            menuIndex = 2;
            changeMenuState(false);
            // Sound settings and PlayerPrefs are written before returning to the main menu, so a
            // confirmed change persists.
            RHS_SoundProcess.SaveConfig();
            SaveOpition();
            RHS_GlobalProcess.ReturnMainMenu(false);
        }
        else
        {
            specialMenuSelect(menuObj);
        }
    }

    void onMenuEsc()
    {

        RHS_SoundProcess.PlaySound("AJS002");
         // Every setting is restored to the snapshot from initMenu without saving. Only music
         // volume is re-applied through ChangeMusicVolume, and resolution and quality are
         // re-applied through RHS_GlobalProcess.
         if(RHS_SoundProcess.m_fSoundVolume != lastSound) {
			RHS_SoundProcess.m_fSoundVolume = lastSound;
		}
		if(RHS_SoundProcess.m_fMusicVolume != lastMusic) {
			RHS_SoundProcess.m_fMusicVolume = lastMusic;
            RHS_SoundProcess.ChangeMusicVolume();
		}
		if(curQuality != lastQuality) {
			curQuality = lastQuality;
			RHS_GlobalProcess.InitQuality();
		}
		if(curResolution != lastResolution) {
			curResolution = lastResolution;
			RHS_GlobalProcess.InitResolution();
		}
        RHS_GlobalProcess.ReturnMainMenu(false);
    }
}
