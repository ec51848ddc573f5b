/*
 * Runs the mode-select screen. Start plays a fade-in on the menu root. Each frame, Update does one
 * of three things: waits while an animation plays, changes scene once nextSceneName is set, or
 * polls mouse and FIFO input. Selecting or backing out plays the same fade in reverse and sets
 * nextSceneName. Because Update checks the animation first, the scene change waits until that fade
 * stops playing. menuIndex and curHilightMenu are shared by onMenuMove, moveToMenu and
 * onMenuSelect, which all read and update them.
 */
using System;
using System.Collections;
using UnityEngine;

public class RHS_ModeMenuProcess : MonoBehaviour
{
    public Transform uiCamera;
    
    public Transform modeMenu;
    
    private string curAnimName = string.Empty;
    /// <summary>
    /// Used as the forward speed. onMenuSelect and onMenuEsc pass its negative to play the fade
    /// backwards.
    /// </summary>
    private float menuAnimSpeed = 0.7f;
    private string nextSceneName = string.Empty;
    private int menuIndex = 0;
    private ArrayList menuList = new ArrayList();
    private float lastMoveTime = 0;
    /// <summary>
    /// With a delay of 0, the throttle in onMenuMove never blocks a move, since lastMoveTime is set
    /// to the current time and the check is a strict less-than.
    /// </summary>
    private float moveDelayTime = 0;
    
    private GameObject curHilightMenu;
    private Transform curAnimMenu;
    private float curAnimTime = 0;
    
    private GameObject nextButtonMenu;
    private GameObject backButtonMenu;
    
    void Awake()
    {		
        RHS_GlobalProcess.InitGlobal();
        initMenu();
    }
    
    // Use this for initialization
    void Start()
    {
        RHS_SoundProcess.PlayMusic("AJM001");
        RHS_GlobalProcess.SetFifoScene(1, 1);
        RHS_GlobalProcess.ClearFifoMessage();
        RHS_LoadingProcess.SetSwitchBgVisible(false);
        playMenuAnim(modeMenu, "SelectMode_Fade", menuAnimSpeed, false, WrapMode.Once);   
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
        }
    }
    
    void initMenu()
    {
        menuList.Clear();
        menuList.Add(modeMenu.transform.Find("Aj_Menu_Mode01").gameObject);
        menuList.Add(modeMenu.transform.Find("Aj_Menu_Mode02").gameObject);
        
        nextButtonMenu = modeMenu.transform.Find("Next").gameObject;
        backButtonMenu = modeMenu.transform.Find("Back").gameObject;
        
        menuIndex = 0;
        // The first mode entry starts highlighted, matching menuIndex 0.
        curHilightMenu = menuList[menuIndex] as GameObject;
        notifyMenuState(curHilightMenu, RHS_MenuState.Active, 0, false);
    }
    
    void onMenuMove(int row)
    {
        if (Time.time < lastMoveTime)
        {
            return;
        }
        lastMoveTime = Time.time + moveDelayTime;
        // The sound plays even when the list turns out to be empty just below.
        RHS_SoundProcess.PlaySound("AJS003");
        
        if (menuList.Count == 0)
        {
            return;
        }
        
        // C# % keeps the sign, so the index wraps both ways. With 2 entries at index 0, row -1
        // gives move -1 and result -1, so menuIndex becomes 0 - 1 + 2 = 1. From index 1, row 1
        // gives result 2, so menuIndex becomes 1 + 1 - 2 = 0.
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
    }
    
    void checkPadInput()
    {
        if (!uiCamera)
        {
            return;
        }
        // Reacts only on the frame the left mouse button goes down, so holding it does not repeat.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = uiCamera.camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                GameObject hitMenu = hit.transform.gameObject;
                // The Next and Back buttons are checked before the list entries. Tapping the
                // highlighted entry selects it, and tapping another entry only moves the
                // highlight.
                if (hitMenu == nextButtonMenu)
                {
                    onMenuSelect();
                }
                else if (hitMenu == backButtonMenu)
                {
                    onMenuEsc();
                }
                else if (curHilightMenu != hitMenu)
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
    
    void checkFifoMenu()
    {
        string msg = RHS_GlobalProcess.GetFifoMsg(true);
        // Only the first keyword found in the message acts, tested in this order. Left and Up both
        // move back, and Right and Down both move forward.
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
    }

    void moveToMenu(GameObject menu)
    {
        if (curHilightMenu == menu)
        {
            return;
        }
        // The loop skips the current index and passes the signed offset to onMenuMove. The offset
        // is always smaller than the list size, so it lands exactly on the tapped entry.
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
    
    /// <summary>
    /// setTexture is sent only for TextureIndex, and setMaterialList only when list is true.
    /// setState is sent in every case.
    /// </summary>
    void notifyMenuState(GameObject hitMenu, RHS_MenuState state, int index, bool list)
    {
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
    
    /// <summary>
    /// A speed of 0 returns without touching any state. curAnimTime is length divided by the
    /// absolute speed; for example, a 1.4 s clip at 0.7 gives 2 s. When mid is set, playback starts
    /// halfway and the time is halved. If the clip is missing, curAnimName is left as it was.
    /// </summary>
    void playMenuAnim(Transform menu, string animName, float speed, bool mid, WrapMode mode)
    {
        if (speed == 0)
        {
            return;
        }
        AnimationState state = menu.animation[animName];
        if (state)
        {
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
        // When the animation ends, the FIFO is cleared, so input queued while it played is
        // dropped.
        if (!curAnimMenu.animation.IsPlaying(curAnimName))
        {
            curAnimName = string.Empty;
            curAnimTime = 0;
            curAnimMenu = null;
            RHS_GlobalProcess.ClearFifoMessage();
        }
    }

    void onMenuSelect()
    {
        RHS_SoundProcess.PlaySound("AJS002");
        playMenuAnim(modeMenu, "SelectMode_Fade", -menuAnimSpeed, false, WrapMode.Once);   
        // g_IsSingleMode is set now, but the scene only changes in Update after the reverse fade
        // stops.
        if (menuIndex == 0)
        {
            RHS_GlobalProcess.g_IsSingleMode = true;
            nextSceneName = "RHS_StageMenu";
        }
        else if (menuIndex == 1)
        {
            RHS_GlobalProcess.g_IsSingleMode = false;
            nextSceneName = "RHS_NetMain";
        }
    }
    
    void onMenuEsc()
    {
        RHS_SoundProcess.PlaySound("AJS004");
        playMenuAnim(modeMenu, "SelectMode_Fade", -menuAnimSpeed, false, WrapMode.Once);
        nextSceneName = "RHS_MainMenu";
    }
}
