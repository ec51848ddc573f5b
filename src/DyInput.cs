/*
 * Keeps a static list of active touches built from text reports of the form id;x;y;phase;time,
 * with y flipped to Unity's bottom-up screen space. A report can be applied on its own, or a whole
 * frame's reports can be reconciled against the list: matched touches move or end, unreported
 * touches end, and leftover reports become new touches. Ended touches stay for 500 ms of tick
 * count before removal, and callers read the list through touchCount and GetTouch(index).
 */
using UnityEngine;
using System;
using System.Collections.Generic;

enum eumToucOperation
{
	insert,
	update,
	delete,
}

public class DyInput : MonoBehaviour {
    public static bool m_Initialized = false;
    private static int m_ErrorCode = -1;
    private static string m_AppTitle;
    private static string m_TouchTemp;
    private static string m_prevTouchInfo;
    static string[] touchInfoArr;
    private static float m_CurResoultionH;
    /// <summary>
    /// Holds references, so updates change the stored objects in place, and fingerId is the lookup
    /// key for every operation.
    /// </summary>
    private static List<dyTouch> m_ListTouch = new List<dyTouch>();
    static public void Init(string appTitle)
    {   

		m_AppTitle = appTitle;
		m_Initialized = TouchDevice.Open(m_AppTitle);
    }
    
    /// <summary>
    /// Applies one report directly and returns 0 when it has at least five fields, otherwise -1
    /// without touching the list. Began inserts a touch, and Moved and Ended update the touch with
    /// the same fingerId.
    /// </summary>
    static private int UpadteTouchState(string sTouchPointInfo)
    {
		
        string[] touchInfoArr = sTouchPointInfo.Split(';');
       
	   if (touchInfoArr.Length >= 5) {
		dyTouch touch = new dyTouch();
		touch.fingerId = int.Parse(touchInfoArr[0]);
		touch.position.x = float.Parse(touchInfoArr[1]);
		// Reports measure y from the top, so subtracting it from Screen.height gives a
		// bottom-origin y; for example, 100 on a 1080-pixel screen becomes 980.
		touch.position.y = Screen.height -float.Parse(touchInfoArr[2]);
		touch.phase = (dyTouchPhase)int.Parse(touchInfoArr[3]);
		touch.curTouchTime = int.Parse(touchInfoArr[4]);
		if (touch.phase == dyTouchPhase.Began)
			TouchListOperation(touch,eumToucOperation.insert);
		else if (touch.phase == dyTouchPhase.Moved)
			TouchListOperation(touch,eumToucOperation.update);
		else if (touch.phase == dyTouchPhase.Ended)
			TouchListOperation(touch,eumToucOperation.delete);
		return 0;
		}
	   return -1;
    }
    static private void TouchListOperation(dyTouch touch,eumToucOperation opType)
    {
		if (opType == eumToucOperation.insert)
		{
			m_ListTouch.Add(touch);
			Debug.Log("touch ID:"+touch.fingerId +" x:"+touch.position.x + " y:"+touch.position.y + " state:"+touch.phase + " delta time:"+touch.deltaTime+" delta position"+touch.deltaPosition);	
		}else
		{
			for (int i = 0; i < m_ListTouch.Count; ++i) {
				if (m_ListTouch[i].fingerId == touch.fingerId){
				if (opType == eumToucOperation.update || opType == eumToucOperation.delete){
					m_ListTouch[i].prevPosition = m_ListTouch[i].position;
					m_ListTouch[i].position.x = touch.position.x;
					m_ListTouch[i].position.y = touch.position.y;
					// deltaPosition and deltaTime measure the change since the previous report;
					// for example, a move from (100,200) to (130,190) gives (30,-10).
					m_ListTouch[i].deltaPosition.x = m_ListTouch[i].position.x - m_ListTouch[i].prevPosition.x;
					m_ListTouch[i].deltaPosition.y = m_ListTouch[i].position.y -  m_ListTouch[i].prevPosition.y;
					m_ListTouch[i].phase = touch.phase;
					m_ListTouch[i].prevTouchTime = m_ListTouch[i].curTouchTime;
					m_ListTouch[i].curTouchTime = touch.curTouchTime;
					m_ListTouch[i].deltaTime = m_ListTouch[i].curTouchTime - m_ListTouch[i].prevTouchTime;
					// endTouchTime is stamped only on the first Ended update, so the 500 ms
					// removal delay counts from when the end was first seen.
					if(m_ListTouch[i].endTouchTime == 0 && touch.phase == dyTouchPhase.Ended)
						m_ListTouch[i].endTouchTime =System.Environment.TickCount;
				}
				break;
				}
			}
		}
    }
    static public void GetTouch()
    {
		// Reads the reports since the last call (one call a frame) and reconciles them with the list.
		if (!m_Initialized) return;
		touchInfoArr = TouchDevice.ReadFrame();
		FrameUpdateTouchPoint(touchInfoArr);
    }
	static public dyTouch GetTouch(int index)
	{
		 dyTouch touch = null;
		if (m_ListTouch.Count > 0) {
			 touch = m_ListTouch[index];
		}
		 return touch;
	}
	
	/// <summary>
	/// Reconciles one frame's full set of reports with the list. Each matched report is removed
	/// from curTouches, so only reports for fingers not yet tracked reach the final insert loop.
	/// </summary>
	static private void FrameUpdateTouchPoint(string[] tmpTouchInfoArr)
    {
		dyTouch touch = null ;
		dyTouch tmpTouch;
		//找到arr中没有的去掉
		List<string> curTouches = new List<string>(tmpTouchInfoArr);
		int nowTick = System.Environment.TickCount;	
		for (int i = 0 ; i < m_ListTouch.Count; ++i){
			touch = m_ListTouch[i];
			bool matched = false;
			if (touch.phase == dyTouchPhase.Ended){
				// Ended touches are never matched again; they are dropped once 500 ms of tick
				// count have passed since they ended, or at once if no end time was recorded.
				if (touch.endTouchTime == 0  || nowTick - touch.endTouchTime >= 500){
					RemoveByFingerID(touch.fingerId);
					i--;	// the next touch moved into slot i
				}
				continue;
			}
			for (int j = 0 ; j <  curTouches.Count;j++){
				string[] touchInfoArr = curTouches[j].Split(';');
				if (touchInfoArr.Length >= 5 && touch.fingerId == int.Parse(touchInfoArr[0])){
					if (int.Parse(touchInfoArr[3]) == (int)dyTouchPhase.Ended){
						tmpTouch = new dyTouch();
						tmpTouch.fingerId = int.Parse(touchInfoArr[0]);
						tmpTouch.position.x = float.Parse(touchInfoArr[1]);
						tmpTouch.position.y = Screen.height -float.Parse(touchInfoArr[2]);
						tmpTouch.phase = dyTouchPhase.Ended;
						tmpTouch.curTouchTime = int.Parse(touchInfoArr[4]);
						
						TouchListOperation(tmpTouch,eumToucOperation.update);
						curTouches.RemoveAt(j);
						matched = true;
						break;
					}
					tmpTouch = new dyTouch();
					tmpTouch.fingerId = int.Parse(touchInfoArr[0]);
					tmpTouch.position.x = float.Parse(touchInfoArr[1]);
					tmpTouch.position.y = Screen.height -float.Parse(touchInfoArr[2]);
					tmpTouch.phase = dyTouchPhase.Moved;
					tmpTouch.curTouchTime = int.Parse(touchInfoArr[4]);
					TouchListOperation(tmpTouch,eumToucOperation.update);
					curTouches.RemoveAt(j);
					matched = true;
					break;
				}
				
			}
			// A tracked finger with no report this frame counts as lifted.
			if (!matched){
				touch.phase = dyTouchPhase.Ended;
				if (touch.endTouchTime == 0)
				touch.endTouchTime = System.Environment.TickCount;
			}
		}
		// Reports left over belong to no tracked finger and are inserted as Began.
		for (int k = 0; k < curTouches.Count; k++){
			
			string[] touchInfoArr = curTouches[k].Split(';');
			if (touchInfoArr.Length >= 5) {
				tmpTouch = new dyTouch();
				tmpTouch.fingerId = int.Parse(touchInfoArr[0]);
				tmpTouch.position.x = float.Parse(touchInfoArr[1]);
				tmpTouch.position.y = Screen.height -float.Parse(touchInfoArr[2]);
				tmpTouch.phase = dyTouchPhase.Began;
				tmpTouch.curTouchTime = int.Parse(touchInfoArr[4]);
				TouchListOperation(tmpTouch,eumToucOperation.insert);
			}
		}
    }
	static private void RemoveByFingerID(int iFid)
	{
		for (int i =0 ; i < m_ListTouch.Count; i++){
			if (m_ListTouch[i].fingerId == iFid){
				m_ListTouch.RemoveAt(i);
				break;	
			}
		}
	}
	
	static public int touchCount()
	{
		return m_ListTouch.Count;
	}
}
