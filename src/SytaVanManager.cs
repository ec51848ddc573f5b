/*
 * Shows the downloaded message image full screen and reacts to input on it. An "X" input sends the
 * downloaded command through RHS_GameFifo, and Update then polls
 * RHS_GlobalProcess.sSwitchGameResultMessage for a result code that either exits the game or shows
 * a warning dialog. "Enter" or "Back" hide the message after one second. Show creates the
 * persistent instance when needed and starts the enable delay and the download coroutine. Every
 * entry point first reads MDefineCenter's mUseNorneZo, so MDefineCenter must already be awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////
//C# Message
public class SytaVanManager : MonoBehaviour
{
    public static bool IsEnable = false;
    public static SytaVanManager Me = null;
    /// <summary>
    /// True from the moment the command is sent until a result arrives or two seconds pass.
    /// </summary>
    private static bool IsSwitchGame = false;
    private static bool IsDisplayMessage = false;

    private Texture2D ErrorMsgPic = null;
    private Texture2D OKButtonPic = null;

    /// <summary>
    /// While true, SytaVanUpdate ignores all input.
    /// </summary>
    public static bool WaitSwitchGame = false;
    public static bool mFirstShow = false;
    /// <summary>
    /// Counts seconds spent waiting on an empty result.
    /// </summary>
    private float mWaitSwitchResultTime = 0.0f;

    private GUIStyle myStyle;
    public Font mChineseFont;

	/// <summary>
	/// mWarningText1 is shown for result -4 and mWarningText2 for result -3.
	/// </summary>
	private string mWarningText1 = "内存空间不足，请前往 “动游游戏大厅” \n开启该游戏，以进行本活动!!!\n\n客服专线：000-5550-0100";
	private string mWarningText2 = "此机型不支持本活动，敬请见谅!!!\n\n客服专线：000-5550-0100";

	private string mShowText = "??";
	/// <summary>
	/// Passed to SytaVanDownload.Init in Awake, replacing that class's defaults.
	/// </summary>
	static string GameID = "151"; 
	static string LanID = "CHS"; 
    void Awake()
    {
		// Loaded before the style below uses it.
		mChineseFont = Resources.Load("Font/FONT_HY") as Font;

        DontDestroyOnLoad(gameObject);
        Me = this;
        // Running Init here sets the download paths before Show starts DownloadThread, because
        // AddComponent runs Awake at once.
        SytaVanDownload.Init(GameID, LanID);

        ErrorMsgPic = (Texture2D)Resources.Load("ServerMessage/DialogBg001");

        myStyle = new GUIStyle();
        myStyle.font = mChineseFont;
        myStyle.normal.textColor = Color.black;
    }
    void OnGUI()
    {
        if (!MDefineCenter.Instance().mUseNorneZo)
        {
            return;
        }

        if (!IsEnable)
        {
            return;
        }
        if (!SytaVanDownload.IsFinish)
        {
            return;
        }

        // Drawn on every GUI pass once enabled and downloaded, stretched over the whole screen.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), SytaVanDownload.MsgTexture);
        if (IsDisplayMessage)
        {
            WaitSwitchGame = false;
            /////////////////////////////////////////////////////////
            float w = 453.0f;
            float h = 214.0f;
            GUI.depth = 110;
            // The 453×214 dialog is centred on the screen, and its text starts 30 and 40 pixels
            // inside it.
            GUI.DrawTexture(new Rect((Screen.width / 2) - w / 2, Screen.height / 2 - h / 2, w, h), ErrorMsgPic);
			GUI.Label(new Rect(Screen.width / 2 - w / 2 + 30, Screen.height / 2 - h / 2 + 40,w ,h), mShowText, myStyle);
        }
    }

    void Update()
    {
        if (!MDefineCenter.Instance().mUseNorneZo)
        {
            return;
        }


        LookSwitchGameResult();
    }

    private void LookSwitchGameResult()
    {
        if (IsSwitchGame)
        {
            // An empty result means no answer yet; after more than 2 seconds the wait ends and
            // input is allowed again.
            if (string.IsNullOrEmpty(RHS_GlobalProcess.sSwitchGameResultMessage))
            {
                Debug.Log("Robin:  IsNullOrEmpty == true");
            
                mWaitSwitchResultTime += Time.deltaTime;
                if (mWaitSwitchResultTime > 2.0f)
                {
                    IsSwitchGame = false;
                    WaitSwitchGame = false; //no answer: Enter or Back can close the message again
                    mWaitSwitchResultTime = 0.0f;
                }
                return;
            }
            else
            {
				mWaitSwitchResultTime = 0.0f;
                int switchResult = 255;
                // When parsing fails, TryParse sets switchResult to 0, overwriting the 255 start
                // value, so a non-numeric message takes the success branch.
                int.TryParse(RHS_GlobalProcess.sSwitchGameResultMessage, out switchResult);

                if (switchResult == 0)  //success
                {
					Debug.Log("SytaVanManager 0 - Robin");
                    IsEnable = false;
                    RHS_GlobalProcess.sSwitchGameResultMessage = string.Empty;
                    // Both 0 and -1 clear the result and exit the game.
                    RHS_GlobalProcess.ExitGame();
                }
                else if (switchResult == -1)// cancel
                {
                    IsEnable = false;
                    RHS_GlobalProcess.sSwitchGameResultMessage = string.Empty;
                    RHS_GlobalProcess.ExitGame();
                }
                else if (switchResult == -4) // need download
                {
					Debug.Log("SytaVanManager -2 - Robin");
					IsDisplayMessage = true;
					mShowText = mWarningText1;
                }
                else if (switchResult == -3)   //exist but game not support
                {

					Debug.Log("SytaVanManager -3 - Robin");
					mShowText =  "-3";
					mShowText = mWarningText2;
                    IsDisplayMessage = true;

                }
                else
                {
					// Other codes only change the text; IsDisplayMessage is not set, so the dialog
					// shows it only if it is already visible.
					mShowText = switchResult+"";             
                    WaitSwitchGame = false; //unknown answer: Enter or Back can close the message again
                }
                // Cleared after every answer, so the next "X" can send again.
                IsSwitchGame = false;
            }
        }
    }


    /// <summary>
    /// Input counts only when the feature is on, the message is enabled and downloaded, and no
    /// answer is pending. A string containing "X" takes that branch even if it also contains
    /// "Enter" or "Back".
    /// </summary>
    public void SytaVanUpdate(string iInputMsg)
    {
        if (!MDefineCenter.Instance().mUseNorneZo)
        {
            return;
        }
        if (!IsEnable)
        {
            return;
        }

        if (!SytaVanDownload.IsFinish)
        {
            return;
        }

        if (WaitSwitchGame != false)
        {
            return;
        }

        if (iInputMsg != string.Empty)
        {     
            if (iInputMsg.IndexOf("X") >= 0)
            {       

				Debug.Log("Robin: "+iInputMsg);

                if (SytaVanDownload.Command != string.Empty)
                {
                    if (SytaVanDownload.Command == string.Empty || SytaVanDownload.Command == null)
                    {
                        StartCoroutine(WaitDisable());
                        WaitSwitchGame = false;
                        RHS_GlobalProcess.sSwitchGameResultMessage = string.Empty;
                        return;
                    }
                    // Sends only when no request is already pending.
                    if (!IsSwitchGame)
                    {
                        WaitSwitchGame = true;
                        InvokeSendMsg();                  
                    }
                    // While the dialog is up, input stays unblocked and the old result is cleared,
                    // so the next answer is read fresh.
                    if (IsDisplayMessage)
                    {
                        WaitSwitchGame = false; 
                        RHS_GlobalProcess.sSwitchGameResultMessage = string.Empty;
                    }
                       
                }
            }
            else if (iInputMsg.IndexOf("Enter") >= 0)
            {
                // Enter and Back behave the same: the message hides one second later through
                // WaitDisable.
                StartCoroutine(WaitDisable());
                WaitSwitchGame = false;
                RHS_GlobalProcess.sSwitchGameResultMessage = string.Empty;
            }
            else if (iInputMsg.IndexOf("Back") >= 0)
            {
                StartCoroutine(WaitDisable());
                WaitSwitchGame = false;
                RHS_GlobalProcess.sSwitchGameResultMessage = string.Empty;
            }
        }
    }


    //Send the command to the client through the FIFO.
    private void InvokeSendMsg()
    {
        // Set before sending so that Update starts polling for the answer.
        IsSwitchGame = true;
        RHS_GameFifo.SendMsg(SytaVanDownload.Command , "1P");
    }
    /////////////////////////////////////////////////////////////////

    public static void Show()
    {

        if (!MDefineCenter.Instance().mUseNorneZo)
        {
            return;
        }
        // A persistent object is created only when no instance exists yet.
        if (Me == null)
        {
            GameObject gObj = new GameObject();
            gObj.name = "SytaVanManager";
            Me = gObj.AddComponent<SytaVanManager>();
        }
        // Each call starts both coroutines; after the first reply, DownloadThread returns at once.
        Me.StartCoroutine(WaitEnable());
        Me.StartCoroutine(SytaVanDownload.DownloadThread());
    }

    public static IEnumerator WaitEnable()
    {
        // The message stays disabled for one second after Show; WaitDisable mirrors this delay and
        // also hides the dialog.
        yield return new WaitForSeconds(1.0f);
        IsEnable = true;
    }
    public static IEnumerator WaitDisable()
    {
        yield return new WaitForSeconds(1.0f);
        IsEnable = false;
        IsDisplayMessage = false;
    }
}
