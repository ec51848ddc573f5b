/*
 * Runs the achievement pop-ups and the paged list of fifty bars held in three stacked groups of
 * eight. Callers queue achievement indexes through GetSingleAchievement or AddInfoJob, and
 * ShowAllInfo snapshots the list into mDebugData. FixedUpdate then opens one pop-up at a time,
 * each destroyed three seconds later. OpenListUI builds the list; ToPageGO tweens the stack, and
 * MoveFinish redraws the groups and snaps it back to center. FixedUpdate also polls static flags
 * set elsewhere for the reward total and a switch-game reply.
 */
using UnityEngine;
using System.Collections;

//MAchivementUIManager
public class MAchivementUIManager : MonoBehaviour
{	
	/// <summary>
	/// Y positions of the scroll stack that bring the group above, the middle group and the group
	/// below into view; between moves the stack rests at cPage2Y.
	/// </summary>
	private const float cPage1Y = -119.4753f;
	private const float cPage2Y = 0;
	private const float cPage3Y = 120.2697f;
	/// <summary>
	/// Length of the move lock; the tweens in ToPageGO run for 0.5 s, so the lock outlasts them.
	/// </summary>
	private const float cMoveTime = 0.6f;
	/// <summary>
	/// Bars per page: 50 / 8 gives six full pages (indexes 0 to 5) and 50 % 8 = 2 leftover entries.
	/// </summary>
	private const int cPageCount = 8;
	private const int cMaxList = 50;
	
	public GameObject mInfoUI;
	public GameObject mUI;
	private GameObject mScrollList;
	private int mNowPageIndex;
	/// <summary>
	/// Bars of the upper, middle and lower group. ShowPage fills them with the previous, current
	/// and next page, so a move lands on content that is already drawn.
	/// </summary>
	private ListGoClass[] mPage1ListGo;
	private ListGoClass[] mPage2ListGo;
	private ListGoClass[] mPage3ListGo;
	/// <summary>
	/// Snapshot of the first cMaxList achievements; GetSingleAchievement indexes it by achievement
	/// ID minus one.
	/// </summary>
	private DebugData[] mDebugData;
	private TextMesh mPageTEXT;
	private TextMesh mTitleTEXT;
	private TextMesh mTotalIntegrationPlatformTEXT;
	/// <summary>
	/// True while queued pop-ups remain for FixedUpdate to open.
	/// </summary>
	private bool mShowInfo;
	public Queue mInfoWait;
	
	/// <summary>
	/// Template for the disabled-bar overlay, taken from the list UI; it is null until OpenListUI
	/// has run, so pop-ups opened before then get no overlay clone.
	/// </summary>
	private GameObject mDisableGo;
	private int mFinishCount;
	/// <summary>
	/// Remaining move-lock time in seconds; ToPageGO starts no move while it is nonzero, and
	/// FixedUpdate counts it down to exactly 0.
	/// </summary>
	private float mWaitTIme;

	/// <summary>
	/// Set elsewhere so that FixedUpdate calls SetRewardPoint on every step until a value arrives.
	/// </summary>
	public static bool IsWaitRewardPointResult = false;
	public bool IsWaitSwitchGameResult = false;
	public bool IsWaitXButtonRelease = false;

	public GUISkin pSkin = null;
	
	private uint mBtnColor = 0x583926;
	private uint mTitleColor = 0x772345;
	private uint mText1Color = 0x264B71;
	private uint mText2Color = 0x2A2F34;
	
	static private MAchivementUIManager Self = null;
	/// <summary>
	/// Returns the instance registered in Start; this is null before any instance has started.
	/// </summary>
	static public MAchivementUIManager Instance()
	{
		return Self;
	}
	//=======================================================================
	// Use this for initialization
	void Start () 
	{
		
		Self = this;
		mInfoWait = new Queue();
	}
	
	//=======================================================================
	private void FixedUpdate()
	{
		
		// 有東西則秀東西
		// 有跳的UI則不秀, 等到跳完後再秀
		// Unity's == treats a destroyed object as null, so the next pop-up opens on the step
		// after CleanOneInfoJob destroys the current one; the move-lock countdown and both polls
		// below run on every step.
		if(mShowInfo && mInfoUI == null)
		{
			// Reached only with mShowInfo set, and ShowAllInfo sets it only when the queue is
			// non-empty; one index is taken for each pop-up opened.
			OpenInfoInGame((int)mInfoWait.Dequeue());
			if(mInfoWait.Count == 0)
			{
				mShowInfo = false;
			}
		}
			
		// 等待移動
		mWaitTIme -= Time.deltaTime;
		// Clamped to 0 so that the equality test in ToPageGO can pass.
		if(mWaitTIme < 0.0f)
		{
			mWaitTIme = 0.0f;
		}

		//讀view scoreReward pont
		if (IsWaitRewardPointResult) 
		{
			SetRewardPoint();
		}

		//等待回退遊戲的結果
		if (IsWaitSwitchGameResult)
		{
			// An empty message means no reply has come yet, so waiting goes on over later steps.
			if (string.IsNullOrEmpty(RHS_GlobalProcess.sSwitchGameResultMessage)) 
				return;

			// A reply of "0" clears the message and exits the game; any other reply ends the wait
			// but leaves the message set.
			if (string.Compare(RHS_GlobalProcess.sSwitchGameResultMessage, "0") == 0)
			{
				Debug.Log ("SwitchGameCanExit - Mona");
				RHS_GlobalProcess.sSwitchGameResultMessage = string.Empty;
				RHS_GlobalProcess.ExitGame ();
			}
			else 
			{
				IsWaitSwitchGameResult = false;
			}
		}
	}
	
	//=======================================================================
	// 檢查資料
	private void CheckData()
	{
		ArrayList tFinishData = AchievementManager.CheckAchievement();
		
		// Recounted from zero on every call; OpenListUI shows this count in the title.
		mFinishCount = 0;
		
		mDebugData = new DebugData[cMaxList];
		// Reads the first cMaxList entries of AchievementManager.AchievementList in order, so
		// index i here is entry i of the list.
		for(int i=0; i < cMaxList; i++)
		{
			mDebugData[i] = new DebugData();
			
			mDebugData[i].mText1 = ((AchievementData) AchievementManager.AchievementList[i]).Name;
			mDebugData[i].mText2 = ((AchievementData) AchievementManager.AchievementList[i]).Description;
			mDebugData[i].mCupType = ((AchievementData) AchievementManager.AchievementList[i]).Kind;
			mDebugData[i].mFinish = ((AchievementData) AchievementManager.AchievementList[i]).IsGet;
			
			if(mDebugData[i].mFinish)
			{
				mFinishCount++;
			}
		}
	}
	
	//=======================================================================
	// 新增進度
	public void AddInfoJob(int iIndex)
	{
		// Indexes are shown in the order they arrive, but nothing opens until ShowAllInfo sets
		// mShowInfo.
		mInfoWait.Enqueue(iIndex);
	}
	
	//=======================================================================
	// 清除所有物件
	public void CleanInfoJob()
	{
		// Drops every pending pop-up as well as the one on screen.
		mShowInfo = false;
		if(mInfoUI != null)
		{
			Destroy(mInfoUI);
		}
		mInfoWait.Clear();
	}
	
	//=======================================================================
	// 清除單一物件
	public void CleanOneInfoJob()
	{
		if(mInfoUI != null)
		{
			Destroy(mInfoUI);
		}
		// mShowInfo is cleared only when the queue is empty, so FixedUpdate keeps draining the
		// rest and opens the next queued index on a following step.
		if(mInfoWait.Count == 0)
		{
			mShowInfo = false;
		}
	}
	
	//=======================================================================
	// 展示整個資訊
	public void ShowAllInfo()
	{
		if(!MDefineCenter.Instance().mUseDyMsn)
		{
			return;
		}
		Debug.Log ( "KIRA ShowAllInfo" );
		// With nothing queued, the method returns and keeps the old snapshot.
		if(mInfoWait.Count == 0)
		{
			return;
		}
		
		// The snapshot is rebuilt here so that pop-ups read names and kinds as they stand after
		// the latest unlocks.
		mDebugData = null;
		mDebugData = new DebugData[cMaxList];
		for(int i=0; i < cMaxList; i++)
		{
			mDebugData[i] = new DebugData();
			
			mDebugData[i].mText1 = ((AchievementData) AchievementManager.AchievementList[i]).Name;
			mDebugData[i].mText2 = ((AchievementData) AchievementManager.AchievementList[i]).Description;
			mDebugData[i].mCupType = ((AchievementData) AchievementManager.AchievementList[i]).Kind;
			mDebugData[i].mFinish = ((AchievementData) AchievementManager.AchievementList[i]).IsGet;
			
			if(mDebugData[i].mFinish)
			{
				mFinishCount++;
			}
		}
	
		mShowInfo = true;
	}
	
	//=======================================================================
	// 在遊戲中展示資訊
	void OpenInfoInGame(int iIndex)
	{
		if(!MDefineCenter.Instance().mUseDyMsn)
		{
			return;
		}
		if(mInfoUI != null)
		{
			return;
		}
	
		// The pop-up starts at zero scale, and the iTween call below grows it to full size over
		// 1.5 s with an elastic ease.
		mInfoUI = (GameObject) Instantiate(Resources.Load( "AchievementUI/Achivement" ));
		mInfoUI.transform.localScale = new Vector3(0,0,1);
		// The pop-up's single bar is wrapped like a list bar so ShowList can fill it; passing true
		// for iFinish makes it show the cup for the achievement's kind.
		ListGoClass tList = new ListGoClass(mInfoUI.transform.FindChild("Page_B/Achive_Bar1").gameObject, mDisableGo);
		tList.mCup4.layer = LayerMask.NameToLayer("SinglePlayMenu");
		ShowList(tList, mDebugData[iIndex].mText1, mDebugData[iIndex].mText2, mDebugData[iIndex].mCupType, true);
		
		iTween.ScaleTo( mInfoUI, iTween.Hash("x", 1f, "y", 1f, "easeType", "easeOutElastic", "loopType", "none", "time", 1.5f));
		// Destroys the pop-up after 3 s, which lets FixedUpdate open the next queued one; a call
		// pending from an earlier pop-up is dropped.
		CancelInvoke("CleanOneInfoJob");
		Invoke("CleanOneInfoJob", 3);
	}
	
	//=======================================================================
	// 開啟清單UI
	public void OpenListUI()
	{
		if(!MDefineCenter.Instance().mUseDyMsn)
		{
			return;
		}
		// Opening the list discards the pop-up on screen and everything still queued.
		if(mInfoUI != null)
		{
			CleanInfoJob();
		}
		
		// 檢查資料
		CheckData();
		
		// 是否已有UI存在
		if(mUI != null)
		{
			// A list that is already open keeps its bars; the fresh snapshot from CheckData is
			// drawn only on the next ShowPage.
			return;
		}
		
		mNowPageIndex = 0;
	
		// 生成UI
		mUI = (GameObject) Instantiate(Resources.Load( "AchievementUI/Achivement_System" ));
		// Overlay template; every ListGoClass built below clones it onto its own bar.
		mDisableGo = mUI.transform.FindChild("Page_A/PageGroup/Achive_Bar_Off").gameObject;
		
		//UI只在H中顯示
		Camera tCamra = mUI.transform.FindChild("Achive_Camera").GetComponent<Camera>();
		// Both cameras get fixed aspect ratios instead of following the screen.
		tCamra.aspect = (16.0f / 9.0f);
		Camera tCamra2 = mUI.transform.FindChild("Achive_Camera2").GetComponent<Camera>();
		tCamra2.aspect = (32.0f / 9.0f);
		
		// 生成容器
		mScrollList = mUI.transform.FindChild("Page_A/PageGroup").gameObject;
		
		mTitleTEXT = mUI.transform.FindChild("TextGO/TitleText").GetComponent<TextMesh>();
		// For example, 12 finished entries show as "12 / 50" after the label.
		mTitleTEXT.text = "目前达成的成就  " + mFinishCount + " / " + cMaxList;
		mUI.transform.FindChild("TextGO/TitleText").GetComponent<M3DTEXT>().SetTextColor(mTitleColor);
		mUI.transform.FindChild("TextGO/BtnText1").GetComponent<M3DTEXT>().SetTextColor(mBtnColor);
		mUI.transform.FindChild("TextGO/BtnText2").GetComponent<M3DTEXT>().SetTextColor(mBtnColor);
		mUI.transform.FindChild("TextGO/BtnText3").GetComponent<M3DTEXT>().SetTextColor(mBtnColor);
		mPageTEXT = mUI.transform.FindChild("TextGO/BtnText4").GetComponent<TextMesh>();
		mUI.transform.FindChild("TextGO/BtnText4").GetComponent<M3DTEXT>().SetTextColor(mBtnColor);
		mUI.transform.FindChild("TextGO/BtnText5").GetComponent<M3DTEXT>().SetTextColor(mBtnColor);
		mUI.transform.FindChild("TextGO/BtnText6").GetComponent<M3DTEXT>().SetTextColor(mBtnColor);
		mTotalIntegrationPlatformTEXT = mUI.transform.FindChild("TextGO/BtnText7").GetComponent<TextMesh>();
		mUI.transform.FindChild("TextGO/BtnText7").GetComponent<M3DTEXT>().SetTextColor(mBtnColor);
		
		// Each ListGoClass instantiates its own copper cup and overlay copy, so each build of the
		// list adds new child objects to these 24 bars.
		mPage1ListGo = new ListGoClass[]{
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup1/Achive_Bar1").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup1/Achive_Bar2").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup1/Achive_Bar3").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup1/Achive_Bar4").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup1/Achive_Bar5").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup1/Achive_Bar6").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup1/Achive_Bar7").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup1/Achive_Bar8").gameObject, mDisableGo),
		};
		mPage2ListGo = new ListGoClass[]{
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar1").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar2").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar3").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar4").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar5").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar6").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar7").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup2/Achive_Bar8").gameObject, mDisableGo),
		};
		mPage3ListGo = new ListGoClass[]{
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup3/Achive_Bar1").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup3/Achive_Bar2").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup3/Achive_Bar3").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup3/Achive_Bar4").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup3/Achive_Bar5").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup3/Achive_Bar6").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup3/Achive_Bar7").gameObject, mDisableGo),
			new ListGoClass(mUI.transform.FindChild("Page_A/PageGroup/PageGroup3/Achive_Bar8").gameObject, mDisableGo),
		};
		// Puts the stack at the center so the middle group is in view before the first draw.
		mScrollList.transform.localPosition = new Vector3(-654.4727f, cPage2Y, 0);
		ShowPage();
		
		mPageTEXT.text = (mNowPageIndex + 1) + " / 7";
		
		// This stays on screen until SetRewardPoint finds a value.
		mTotalIntegrationPlatformTEXT.text = "-1";
	}


	/// <summary>
	/// Polled by FixedUpdate while IsWaitRewardPointResult is set. With no list open it returns
	/// without clearing the flag, so polling goes on until the list exists and a value arrives.
	/// </summary>
	public void SetRewardPoint()
	{
		//mUI不存在時, IsWaitRewardPointResult跳出
		if (mUI == null) return;

		// A negative value means no result yet. The first non-negative one shows newRewardPoint,
		// resets the flag to -1 and stops the polling.
		if(RHS_GlobalProcess.iGetRewardPoint  < 0)
		{
			mTotalIntegrationPlatformTEXT.text = "-1";
		}
		else
		{
			mTotalIntegrationPlatformTEXT.text = "" + RHS_MainMenuProcess.newRewardPoint;
			RHS_GlobalProcess.iGetRewardPoint = -1;
			IsWaitRewardPointResult = false;
		}
	}
	
	//=======================================================================
	// 關閉清單UI
	public void CloseListUI()
	{
		if(mUI != null)
		{
			// Unity treats the destroyed object as null from the next frame, so the next
			// OpenListUI builds a fresh list.
			Destroy(mUI.gameObject);
		}
	}
	
	//=======================================================================
	public void ToPageGO(int iIndex)
	{
		// The move lock is taken before the edge checks below, so a press at either edge also
		// blocks presses for cMoveTime.
		if(mWaitTIme != 0.0f)
		{
			return;
		}
		// The static event is cleared first so that only a single MoveFinish handler is attached.
		if(iTween.sFinishEven != null)
		{
			iTween.sFinishEven = null;
		}
		
		mWaitTIme = cMoveTime;
		iTween.sFinishEven += new iTween.StaticEven(MoveFinish);
		
		// 1 steps back: the stack slides to cPage1Y, where the upper group already holds the
		// previous page. -1 steps forward to cPage3Y and the next page. The index changes at once,
		// and MoveFinish redraws when the tween ends.
		if(iIndex == 1)
		{
			if(mNowPageIndex == 0)
			{
				return;
			}
			iTween.MoveTo( mScrollList, iTween.Hash( "Position", new Vector3(-654.4727f, cPage1Y, 0), "easeType", "easeOutElastic", "loopType", "none", "time", .5f));
			mNowPageIndex--;
		}
		else if (iIndex == -1)
		{
			if(mNowPageIndex == 6)
			{
				return;
			}
				
			iTween.MoveTo( mScrollList, iTween.Hash( "Position", new Vector3(-654.4727f, cPage3Y, 0), "easeType", "easeOutElastic", "loopType", "none", "time", .5f) );
			mNowPageIndex++;
		}
		
		// For example, a forward step from index 2 shows "4 / 7".
		mPageTEXT.text = (mNowPageIndex + 1) + " / 7";
	}
	
	//=======================================================================
	void MoveFinish()
	{
		// 移動完顯示下個頁面
		ShowPage();
		
		// Detaches the handler after it has run; ToPageGO attaches it again for the next move.
		iTween.sFinishEven = null;
		
		// 回到中間
		if(mScrollList != null)
		{
			Debug.Log ( "移動結束跳回" );
			// The middle group now holds the new page, so snapping the stack back to center makes
			// the move look continuous.
			mScrollList.transform.localPosition = new Vector3(-654.4727f, cPage2Y, 0);
		}
	}
	
	//=======================================================================
	void CloseOneList(ListGoClass iList)
	{
		// Hides the bar and all its children; ShowList turns the bar back on when it fills it.
		iList.mGO.SetActiveRecursively(false);
	}
	
	//=======================================================================
	void ShowList(ListGoClass iList, string iText1, string iText2, int iCupType, bool iFinish)
	{
		if(!MDefineCenter.Instance().mUseDyMsn)
		{
			return;
		}
		
		// A bar whose first text mesh was not found is left untouched.
		if(iList.mText1 == null)
		{
			return;
		}
		
		iList.mGO.SetActiveRecursively(true);
		
		iList.mText1.text = iText1;
		iList.mText1.characterSize = 1.4f;
		iList.mText2.text = iText2;
		iList.mText2.characterSize = 1.1f;
		
		// Starts with cups C and B and the copper copy on and cup A off; the kind then decides
		// which ones stay.
		iList.mCup1.SetActiveRecursively(true);
		iList.mCup2.SetActiveRecursively(true);
		iList.mCup3.SetActiveRecursively(false);
		iList.mCup4.SetActiveRecursively(true);
		
		// Unfinished entries are set to kind 3 here, but every kind branch below also needs
		// iFinish, so for them only the grey branch at the end takes effect.
		if(!iFinish)
		{
			iCupType = 3;
		}
		
		// A finished kind 1 keeps only Achive_Cup_C, kind 2 keeps only Achive_Cup_B and kind 3
		// keeps only the copper copy; any other kind leaves all three on.
		if(iCupType == 1 && iFinish)
		{
			iList.mCup2.SetActiveRecursively(false);
			iList.mCup4.SetActiveRecursively(false);
		}
		else if(iCupType == 2  && iFinish)
		{
			iList.mCup1.SetActiveRecursively(false);
			iList.mCup4.SetActiveRecursively(false);
		}
		else if(iCupType == 3  && iFinish)
		{
			iList.mCup1.SetActiveRecursively(false);
			iList.mCup2.SetActiveRecursively(false);
		}
		
		//未完成則顯示斜線
		if(!iFinish)
		{
			// An unfinished entry shows only Achive_Cup_A, switches its overlay on and greys its
			// text.
			iList.mCup4.SetActiveRecursively(false);
			iList.mCup1.SetActiveRecursively(false);
			iList.mCup2.SetActiveRecursively(false);
			iList.mCup3.SetActiveRecursively(true);
			
			iList.mDisableGo.SetActiveRecursively(true);
			// mBG is the bar object itself (see ListGoClass), so the greyed bar stays shown.
			iList.mBG.active = true;
			iList.mBG.transform.FindChild("Text1a").GetComponent<M3DTEXT>().SetTextColor(0x5d5d5d);
			iList.mBG.transform.FindChild("Text1b").GetComponent<M3DTEXT>().SetTextColor(0x434343);
		}
		else
		{
			// Restores the normal text colors, because ShowPage reuses bars that may have been
			// greyed earlier.
			iList.mBG.transform.FindChild("Text1a").GetComponent<M3DTEXT>().SetTextColor(mText1Color);
			iList.mBG.transform.FindChild("Text1b").GetComponent<M3DTEXT>().SetTextColor(mText2Color);
			iList.mBG.active = true;
			
			if(iList.mDisableGo != null)
			{
				iList.mDisableGo.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Asks AchievementManager for newly finished achievements and queues a pop-up for each.
	/// Achievement ID n maps to snapshot index n - 1, so ID 1 maps to 0. It needs an instance that
	/// has run Start.
	/// </summary>
	public static void GetSingleAchievement()
	{		
		ArrayList tFinishData = AchievementManager.CheckAchievement();
		
		foreach ( AchievementData data in tFinishData )
		{
			Debug.Log("Get Achievement! Name:" + data.Name + "  Description:" + data.Description );
			MAchivementUIManager.Instance().AddInfoJob(data.ID - 1);
		}
		
		if( tFinishData.Count != 0)
		{
			MAchivementUIManager.Instance().ShowAllInfo();
		}
		else
		{
			// When nothing is new, the pop-up on screen is removed early.
			MAchivementUIManager.Instance().CleanOneInfoJob();
		}
	}
	
	//=======================================================================
	void ShowPage()
	{
		Debug.Log("KIRA mNowPageIndex=" + mNowPageIndex);
		
		int tStartIndex, tEndIndex;
		int tTempIndex = 0;

		// Clamps the index to 0..6, the last page (index 50 / 8 = 6) holding the leftover entries.
		if(mNowPageIndex > (cMaxList / cPageCount))
		{
			mNowPageIndex = (cMaxList / cPageCount);
		}
		if(mNowPageIndex < 0)
		{
			mNowPageIndex = 0;
		}
		//********** 第1頁面 ************
		// 非第一頁則繪製上頁
		if(mNowPageIndex != 0)
		{
			Debug.Log("KIRA 處理第1頁面容器");
			// The upper group holds the previous page; for example, index 2 gives entries 8 to 15.
			tStartIndex = (mNowPageIndex - 1) * cPageCount;
			tEndIndex = tStartIndex + (cPageCount - 1);
			tTempIndex = 0;
			for(int i=tStartIndex; i <= tEndIndex; i++)
			{
				ShowList(mPage1ListGo[tTempIndex], mDebugData[i].mText1, mDebugData[i].mText2, mDebugData[i].mCupType, mDebugData[i].mFinish);
				tTempIndex++;
			}
		}
		
		//********** 第2頁面 ************
		tStartIndex = mNowPageIndex * cPageCount;
		tEndIndex = tStartIndex + (cPageCount - 1);
		
		// Keeps the end inside the 50 entries.
		if(tEndIndex > (cMaxList - 1) )
		{
			tEndIndex = (cMaxList - 1);
		}
		
		tTempIndex = 0;
		// All eight middle bars are hidden first, so slots past the last entry stay empty.
		for(int i=0; i<cPageCount; i++)
		{
			CloseOneList(mPage2ListGo[i]);
		}
		
		//最後一頁會變成只剩2個
		if(mNowPageIndex == (cMaxList / cPageCount))
		{
			// On index 6 the middle group gets 50 - 50 % 8 = 48 up to 49, the two leftover
			// entries, which fill bars 1 and 2.
			tStartIndex = cMaxList - (cMaxList % cPageCount);
			tEndIndex = (cMaxList - 1);
		}
		for(int i=tStartIndex; i <= tEndIndex; i++)
		{
			Debug.Log("KIRA 處理第2頁面容器");
			ShowList(mPage2ListGo[tTempIndex], mDebugData[i].mText1, mDebugData[i].mText2, mDebugData[i].mCupType, mDebugData[i].mFinish);
			tTempIndex++;
		}
		
		//********** 第3頁面 ************
		if(mNowPageIndex != (cMaxList - 1) )
		{
			// The lower group holds the next page; from index 5 it starts at 48 and the end clamps
			// to 49, so bars 3 to 8 stay hidden.
			tStartIndex = (mNowPageIndex + 1) * cPageCount;
			tEndIndex = tStartIndex + (cPageCount - 1);
			if(tEndIndex > (cMaxList - 1) )
			{
				tEndIndex = (cMaxList - 1);
			}
			
			tTempIndex = 0;
			for(int i=0; i<cPageCount; i++)
			{
				CloseOneList(mPage3ListGo[i]);
			}
			
			for(int i=tStartIndex; i <= tEndIndex; i++)
			{
				Debug.Log("KIRA 處理第3頁面容器");
				ShowList(mPage3ListGo[tTempIndex], mDebugData[i].mText1, mDebugData[i].mText2, mDebugData[i].mCupType, mDebugData[i].mFinish);
				tTempIndex++;
			}
		}
	}


	private void OnGUI()
	{
	}


}

/// <summary>
/// Wraps one achievement bar. It finds the bar's two text meshes and three cup nodes, then adds as
/// children a copper cup instance and, when a template is given, a clone of the disabled overlay.
/// </summary>
public class ListGoClass
{
	public GameObject mGO;
	public TextMesh mText1;
	public TextMesh mText2;
	public GameObject mCup1;
	public GameObject mCup2;
	public GameObject mCup3;
	public GameObject mCup4;
	public GameObject mBG;
	public GameObject mDisableGo;
	private uint mText1Color = 0x264B71;
	private uint mText2Color = 0x2A2F34;
	
	public ListGoClass(GameObject iGo, GameObject iDisableGo)
	{
		mGO = iGo;
		mText1 = iGo.transform.FindChild("Text1a").GetComponent<TextMesh>();
		mText2 = iGo.transform.FindChild("Text1b").GetComponent<TextMesh>();
		mCup1 = iGo.transform.FindChild("Achive_Cup_C").gameObject;
		mCup2 = iGo.transform.FindChild("Achive_Cup_B").gameObject;
		mCup3 = iGo.transform.FindChild("Achive_Cup_A").gameObject;
		// Each wrapper gets its own copper cup, scaled by 1000 and placed at a fixed offset inside
		// the bar.
		mCup4 = (GameObject) Object.Instantiate(Resources.Load( "AchievementUI/Cup_Copper" ));
		mCup4.transform.parent = iGo.transform;
		mCup4.transform.localScale = new Vector3(1000,1000,1);
		mCup4.transform.localPosition = new Vector3(23.61391f, 0, 14.16531f);
		// The background is the bar object itself, so when ShowList toggles mBG it toggles mGO.
		mBG = iGo;
		iGo.transform.FindChild("Text1a").GetComponent<M3DTEXT>().SetTextColor(mText1Color);
		iGo.transform.FindChild("Text1b").GetComponent<M3DTEXT>().SetTextColor(mText2Color);
		
		if(iDisableGo != null)
		{
			// Each bar gets its own overlay clone, which starts hidden; without a template
			// mDisableGo stays null.
			mDisableGo = (GameObject) Object.Instantiate(iDisableGo);
			mDisableGo.transform.parent = iGo.transform; 
			mDisableGo.transform.localPosition = new Vector3(0, 0, 1);
			mDisableGo.transform.localScale = new Vector3(1, 1, 1);
			mDisableGo.SetActiveRecursively(false);
		}
	}
}

/// <summary>
/// Values copied from one achievement for drawing: its name, description, kind and whether it has
/// been earned.
/// </summary>
public class DebugData
{
	public string mText1 = string.Empty;
	public string mText2 = string.Empty;
	public int mCupType;
	public bool mFinish;
}
