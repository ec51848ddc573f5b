/*
 * Shows a lost-contact picture whenever the first controller is disconnected or absent, except on
 * the logo menu. Update publishes the state in g_ConnectState for other scripts. OnGUI draws the
 * notice and, when g_EvritraVerson is set, a QR code built once from QRcodeManager._textToEncode.
 * While the notice is up, Escape exits the game.
 */
using UnityEngine;

public class RHS_OffLine : MonoBehaviour
{
    /// <summary>
    /// Only Update writes this, so NoDevice leaves it at 0 even though OnGUI still shows the
    /// notice.
    /// </summary>
    public static int g_ConnectState = 0; //0:正常 -1：掉线
    private Texture2D QRCodeImage;
    /// <summary>
    /// Set once the QR texture exists so encoding runs a single time; it is never reset, so the
    /// first non-empty text is kept.
    /// </summary>
    private bool IsGenQRCodeImage = false;

    void Update()
    {
        if (RHS_GameFifo.Devices[0].Status == enumDeviceStatus.Disconnect)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                RHS_GlobalProcess.ExitGame();
            }
            g_ConnectState = -1;
        }
        else
        {
            g_ConnectState = 0;
        }
    }

    void OnGUI()
    {
        if (Application.loadedLevelName == "RHS_LogoMenu")
        {
            return;
        }
        GUI.depth = 0;
        // One percent of the screen in pixels, so the rectangles below are in percentages: the
        // notice spans 20% to 80% on both axes.
        float x = Screen.width / 100f;
        float y = Screen.height / 100f;

        if (RHS_GameFifo.Devices[0].Status == enumDeviceStatus.Disconnect || RHS_GameFifo.Devices[0].Status == enumDeviceStatus.NoDevice)
        {
            MDebugFile.WriteLog("45=" + RHS_GameFifo.Devices[0].Status.ToString());
            string picturename = "LostContact_1P";
            if (RHS_GlobalProcess.g_EvritraVerson)
            {
                picturename = "LostContact";
            }
            if (!RHS_LoadingProcess.IsLoading())
            {
                GUI.DrawTexture(new Rect(x * 20, y * 20, x * 60, y * 60), RHS_GUIProcess.GetLanguagePicture(picturename));
            }
            if (RHS_GlobalProcess.g_EvritraVerson)
            {
                if (!IsGenQRCodeImage)
                {
                    if (QRcodeManager._textToEncode != string.Empty)
                    {
                        MDebugFile.WriteLog("57=" + QRcodeManager._textToEncode);
                        // Nothing is drawn on the frame that builds the texture, only from the
                        // next OnGUI call on.
                        QRCodeImage = QRcodeManager.QREncode(QRcodeManager._textToEncode, 512, 512);
                        UnityEngine.Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<QRcodeManager._textToEncode:" + QRcodeManager._textToEncode);
                        IsGenQRCodeImage = true;
                    }
                    else
                    {
                        UnityEngine.Debug.Log("!!!!!!!!!!!!!!!RcodeManager._textToEncode is empty!!!!!!!!!!!");

                    }

                }
                else
                {
                    if (!RHS_LoadingProcess.IsLoading())
                    {
                        // Width and height both use x, so the code stays square in pixels at about
                        // 17% of the screen width.
                        GUI.DrawTexture(new Rect(x * 57, y * 35, x * 17, x * 17), QRCodeImage);
                    }
                }
            }
            
            //使用“ESC”鍵退出游戲
            if (Input.GetKey(KeyCode.Escape))
            {
                Debug.Log("Exit GAME");
                RHS_GlobalProcess.ExitGame();
            }
        }
    }
}
