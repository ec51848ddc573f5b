/*
 * Runs the logo screen: after global setup it fades a value up and then back down in OnGUI, and
 * moves on to the main menu once it reaches zero. Along the way it sends scene and device messages
 * on timers, with a different set of messages depending on g_EvritraVerson.
 */
using UnityEngine;
using System.Collections;

public class RHS_LogoMenuProcess : MonoBehaviour {

	private int fadeDir;
	private float alpha;
	private float fadeSpeed = 0.2f;

	private void Awake()
	{
		RHS_GlobalProcess.InitGlobal();
		RHS_GlobalProcess.g_IsWaitInfo = true;
	}

	private void Start()
	{
		RHS_GlobalProcess.InitResolution();
		fadeIn();	
		StartCoroutine(sendFifoScene(0.1f));
		// The three requests are staggered by Invoke delays of 0.2, 0.3 and 0.5 seconds; otherwise
		// a single message is sent after 1 second.
		if(RHS_GlobalProcess.g_EvritraVerson)
		{
			Invoke("checkGetDevList", 0.2f);
			Invoke("setPlay", 0.3f);
			Invoke("checkQRString", 0.5f);
		}
		else
		{
			Invoke("checkCopyRight", 1.0f);
		}
	}
	
	private IEnumerator sendFifoScene(float sceond)
	{
		yield return new WaitForSeconds(sceond);
		RHS_GlobalProcess.SetFifoScene(1, 1);
	}
	
	private void checkCopyRight()
	{
		RHS_GlobalProcess.SendFifoMsg("CopyRight", "1P");
	}
	
	private void checkGetDevList()
	{
		RHS_GameFifo.SendMsgNew("GetDevList", 1);
	}
	
	private void setPlay()
	{
		RHS_GameFifo.SendMsgNew("SetAsPlayDev", 1);
	}
	
	private void checkQRString()
	{
		RHS_GameFifo.SendMsgNew("GetQRString", 1);
	}
	
	private void OnGUI()
	{
		GUI.depth = 2;
		
		// The step is capped at 0.05, so alpha changes by at most 0.2 × 0.05 = 0.01 per call,
		// about 100 calls each way.
		float fadeStep = Time.deltaTime * 10;
		if(fadeStep > 0.05f) fadeStep = 0.05f;
		
		if(fadeDir != 0)
		{
			float delta = fadeDir * fadeSpeed * fadeStep;
			alpha += delta;
			alpha = Mathf.Clamp01(alpha);
		}
		else
		{
			return;
		}
		
		if(alpha >= 1.0f)
		{
			fadeOut();
		}
		else if(alpha <= 0.0f)
		{
			fadeDir = 0;

			// If no user info arrived before the fade ended, waiting stops here.
			if(RHS_GlobalProcess.g_IsWaitInfo)
			{
				RHS_DebugProcess.AddLog("No Velnevo UserInfo");
				if(RHS_GlobalProcess.g_IsAndroid && RHS_GlobalProcess.g_UsePadInput)
				{
					RHS_GlobalProcess.g_ModuleVerson = 0;
				}
				RHS_GlobalProcess.g_IsWaitInfo = false;
			}
			RHS_GlobalProcess.g_LevelIndex = 1;
			RHS_GlobalProcess.ReturnMainMenu(true);
		}
	}
	
	private void fadeIn()
	{
		fadeDir = 1;
		alpha = 0.0f;
	}

	private void fadeOut()
	{
		fadeDir = -1;
		alpha = 1.0f;
	}
}
