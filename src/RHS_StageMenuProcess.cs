/*
 * Drives the stage-select screen: five stage slots on a wrapping carousel, with left and right
 * previews, a stage title, and a lock overlay. Input comes from mouse raycasts against the UI
 * camera or from the shared FIFO message queue. Update gives a running menu animation priority and
 * blocks all input until it stops. A pending scene change runs only after that, so choosing a
 * stage or going back first plays the fade in reverse, and the scene switches once the fade ends.
 * Every stage change resends the texture index to the four stage widgets and then reloads their
 * language-specific textures.
 */
using System;
using UnityEngine;


public class RHS_StageMenuProcess : MonoBehaviour
{
public Transform uiCamera;
public Transform stageMenu;

	/// <summary>
	/// A non-empty value means an animation is playing; Update processes no input until
	/// updateUIAnim clears it.
	/// </summary>
	string			curAnimName		= string.Empty;
	float			menuAnimSpeed	= 0.7f;
	/// <summary>
	/// Set by onMenuSelect or onMenuEsc and acted on by Update only after the exit fade has
	/// finished.
	/// </summary>
	string			nextSceneName	= string.Empty;

	float			lastMoveTime	;
	float			moveDelayTime	;

	Transform		curAnimMenu		;
	float			curAnimTime		;

	/// <summary>
	/// Zero-based index into the 0..maxStageNum-1 ring; g_StageIndex and GetLevelState receive it
	/// plus one.
	/// </summary>
	int				curStageIndex	;
	int				maxStageNum		= 5;

	GameObject		curStageMenu	;
	GameObject		leftStageMenu	;
	GameObject		rightStageMenu	;
	GameObject		stageInfoMenu	;
	GameObject		leftArrowMenu	;
	GameObject		rightArrowMenu	;
	GameObject		nextButtonMenu	;
	GameObject		backButtonMenu	;
	GameObject		lockMenu		;

	/// <summary>
	/// Local position of the title widget for each stage index; it has one entry per stage,
	/// matching maxStageNum.
	/// </summary>
	Vector3[]		mStage_TitleAY;
	
	void Awake()
	{
		// Filled in Awake so the array exists before initMenu reads it on the same call.
		mStage_TitleAY = new Vector3[ 5 ];
		mStage_TitleAY[ 0 ]	= new Vector3( 0.06083055f, -0.1675186f, 0.5557199f );
		mStage_TitleAY[ 1 ]	= new Vector3( 0.1222873f, -0.1538987f, 0.5557199f );
		mStage_TitleAY[ 2 ]	= new Vector3( 0.1222873f, -0.1538987f, 0.5557199f );
		mStage_TitleAY[ 3 ]	= new Vector3( 0.05839083f, -0.1648101f, 0.5557199f );
		mStage_TitleAY[ 4 ]	= new Vector3( 0.05839083f, -0.1648101f, 0.5557199f );
		
		RHS_GlobalProcess.InitGlobal();
		initMenu();
	}
	
	void Start()
	{
		RHS_SoundProcess.PlayMusic( "AJM001" );
		RHS_GlobalProcess.SetFifoScene( 1, 1 );
		RHS_GlobalProcess.ClearFifoMessage();
		RHS_LoadingProcess.SetSwitchBgVisible( false );
		playMenuAnim( stageMenu, "SelectStage_Fade", menuAnimSpeed, false, WrapMode.Once );
	}
	
	void Update()
	{
		if ( curAnimName != string.Empty )
		{
			updateUIAnim();
			return;
		}
		
		if ( nextSceneName != string.Empty )
		{
			if ( nextSceneName == "RHS_MainMenu" )
				RHS_GlobalProcess.ReturnMainMenu( false );
			else
				RHS_GlobalProcess.ChangeLevel( nextSceneName );
			return;
		}
		
		if ( RHS_GlobalProcess.g_IsAndroid || RHS_GlobalProcess.g_IsShowCursor )
			checkPadInput();
		
		checkFifoMenu();
	}

	
	void initMenu()
	{
		// Transform.Find returns null for a missing child, so a renamed child makes .gameObject
		// throw here.
		curStageMenu		= stageMenu.Find( "Aj_Menu_Stage_Btn_form" ).gameObject;
		leftStageMenu		= stageMenu.Find( "Aj_Menu_Stage_Btn_left" ).gameObject;
		rightStageMenu		= stageMenu.Find( "Aj_Menu_Stage_Btn_right" ).gameObject;
		stageInfoMenu		= stageMenu.Find( "Stage_Tietal" ).gameObject;
		leftArrowMenu		= stageMenu.Find( "Aj_Ui_Back" ).gameObject;
		rightArrowMenu		= stageMenu.Find( "Aj_Ui_Next" ).gameObject;
		nextButtonMenu		= stageMenu.Find( "Next" ).gameObject;
		backButtonMenu		= stageMenu.Find( "Back" ).gameObject;
		lockMenu			= stageMenu.Find( "Aj_Btn_SelectBox_Lock" ).gameObject;
		
		notifyMenuState( curStageMenu, RHS_MenuState.TextureIndex, curStageIndex, false );
		notifyMenuState( stageInfoMenu, RHS_MenuState.TextureIndex, curStageIndex, false );
		notifyMenuState( leftStageMenu, RHS_MenuState.TextureIndex, getLeftStageIndex( curStageIndex ), false );
		notifyMenuState( rightStageMenu, RHS_MenuState.TextureIndex, getRightStageIndex( curStageIndex ), false );

		lockMenu.renderer.enabled = false;
		lockMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( "Aj_Btn_SelectBox_Lock" );
		nextButtonMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( "Aj_Btn_Next" );
		backButtonMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( "Aj_Btn_Back" );
		
		
		
		// Drops the last three characters of the current texture's name and looks up the language
		// picture under the remaining base name. Names shorter than three characters would throw.
		curStageMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( curStageMenu.renderer.material.mainTexture.name.Substring( 0, curStageMenu.renderer.material.mainTexture.name.Length-3 ) );
		stageInfoMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( stageInfoMenu.renderer.material.mainTexture.name.Substring( 0, stageInfoMenu.renderer.material.mainTexture.name.Length-3 ) );
		stageInfoMenu.transform.localPosition = mStage_TitleAY[ curStageIndex ];
		
		leftStageMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( leftStageMenu.renderer.material.mainTexture.name.Substring( 0, leftStageMenu.renderer.material.mainTexture.name.Length-3 ) );
		rightStageMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( rightStageMenu.renderer.material.mainTexture.name.Substring( 0, rightStageMenu.renderer.material.mainTexture.name.Length-3 ) );
	}
	/// <summary>
	/// Wraps below zero to the last stage: index 0 gives 4 when maxStageNum is 5.
	/// </summary>
	int getLeftStageIndex( int index )
	{
		int nextIndex = index - 1;
		if ( nextIndex < 0 )
			nextIndex = maxStageNum - 1;
		return nextIndex;
	}
	
	/// <summary>
	/// Wraps past the last stage to zero: index 4 gives 0.
	/// </summary>
	int getRightStageIndex( int index )
	{
		int nextIndex = index + 1;
		if ( nextIndex > (maxStageNum - 1) )
			nextIndex = 0;
		return nextIndex;
	}
	void checkPadInput()
	{
		if ( !uiCamera )
			return;
		
		if ( Input.GetMouseButtonDown( 0 ) )
		{
			Ray ray;
			RaycastHit hit;
			ray = uiCamera.camera.ScreenPointToRay( Input.mousePosition );
			if( Physics.Raycast( ray, out hit, float.PositiveInfinity ) )
			{
				GameObject hitMenu = hit.transform.gameObject;

				// Clicking Next acts like selecting the centre stage, so both paths go through the
				// same lock check.
				if ( hitMenu == nextButtonMenu )
				{
					onMenuSelect( curStageMenu );
				}
				else if ( hitMenu == backButtonMenu ) 
				{
					onMenuEsc();
				}
				else
				{
					// Any other hit object is passed on as well; onMenuSelect responds only to the
					// arrows and the centre stage and ignores everything else.
					onMenuSelect( hitMenu );
				}
			}
		}
	}
	
	void checkFifoMenu()
	{
		// Checks run in order and the first substring that matches wins, so a message containing
		// both "Left" and "Enter" only moves. Up behaves like Left and Down like Right.
		string menuMsg = RHS_GlobalProcess.GetFifoMsg( true );
		
		if ( menuMsg.IndexOf( "Left" ) >= 0 )
			onMenuSelect( leftArrowMenu );
		else if ( menuMsg.IndexOf( "Right" ) >= 0 )
			onMenuSelect( rightArrowMenu );
		else if ( menuMsg.IndexOf( "Up" ) >= 0 )
			onMenuSelect( leftArrowMenu );
		else if ( menuMsg.IndexOf( "Down" ) >= 0 )
			onMenuSelect( rightArrowMenu );
		else if ( menuMsg.IndexOf( "Back" ) >= 0 )
			onMenuEsc();
		else if ( menuMsg.IndexOf( "Enter" ) >= 0 )
				onMenuSelect( curStageMenu );
	}

	void notifyMenuState( GameObject hitMenu, RHS_MenuState state, int index, bool list )
	{
		// setTexture is sent only for TextureIndex and setMaterialList only when list is true;
		// setState is always sent. SendMessage by default logs an error if no receiver handles the
		// message.
		if ( state == RHS_MenuState.TextureIndex )
		{
			hitMenu.SendMessage( "setTexture", index );
		}
		if ( list )
		{
			hitMenu.SendMessage( "setMaterialList", list );
		}
		hitMenu.SendMessage( "setState", state );
	}
	
	void playMenuAnim( Transform menu, string animName, float speed, bool mid, WrapMode mode )
	{
		// A zero speed would make curAnimTime divide by zero, so the call returns without playing
		// anything.
		if ( speed == 0 )
			return;
		
		AnimationState animState = menu.animation[animName];
		if ( animState )
		{
			animState.speed			= speed;
			animState.wrapMode		= mode;
			// A negative speed plays the clip backwards from its end, which is how the fade-in
			// clip is reused as the exit fade.
			if ( speed < 0 )
				animState.time			= animState.length;
			else
				animState.time			= 0;

			float fSpeed			= Mathf.Abs(animState.speed);
			curAnimMenu				= menu;
			curAnimName				= animName;
			// Expected duration in seconds: for example, a 1.4 s clip at speed 0.7 gives 2.0 s.
			// Starting at the middle halves both the start time and this duration.
			curAnimTime				= animState.length / fSpeed;
			if ( mid )
			{
				animState.time = animState.length / 2;
				curAnimTime = curAnimTime / 2.0f;
			}

			menu.animation.Play( animName );
		}
		else
			Debug.Log( "Can not found anim: " + animName );
	}
	
	void updateUIAnim()
	{
		// Completion is detected by IsPlaying and not by curAnimTime.
		if ( !curAnimMenu.animation.IsPlaying( curAnimName ) )
		{
			curAnimName = string.Empty;
			curAnimTime = 0;
			curAnimMenu = null;
			// Clears input that queued up during the animation, so it does not trigger moves as
			// soon as input resumes.
			RHS_GlobalProcess.ClearFifoMessage();
		}
	}
	
	void onMenuSelect( GameObject menuObj )
	{
		if ( menuObj == leftArrowMenu )
		{
			onStageMove( true );
		}
		else if ( menuObj == rightArrowMenu )
		{
			onStageMove( false );
		}
		else if ( menuObj == curStageMenu )
		{
			// A level state of 1 blocks entering the stage unless mNotLuck is set. onStageMove
			// uses the same test to show the lock overlay.
			if ( RHS_GlobalProcess.GetLevelState( (curStageIndex + 1), 1 ) == 1 && false == MDefineCenter.Instance().mNotLuck)
				return;

			RHS_SoundProcess.PlaySound( "AJS002" );
			// Stored one-based: centre index 4 becomes stage 5.
			RHS_GlobalProcess.g_StageIndex = curStageIndex + 1;
			// Plays the fade in reverse; Update changes to RHS_LevelMenu only after this fade
			// ends.
			playMenuAnim( stageMenu, "SelectStage_Fade", -menuAnimSpeed, false, WrapMode.Once );
			nextSceneName = "RHS_LevelMenu";
		}
	}
	
	void onStageMove( bool left )
	{
		// Moves are accepted only once Time.time has reached lastMoveTime; each accepted move
		// pushes that point forward by moveDelayTime.
		if ( Time.time < lastMoveTime )
			return;
		lastMoveTime = Time.time + moveDelayTime;
		
		RHS_SoundProcess.PlaySound( "AJS003" );
		
		// The move sound plays before this check, but the carousel stays on its current stage.
		if ( RHS_GlobalProcess.g_ModuleVerson == 0 )	//무료 버전
			return;
		
		if ( left )
		{
			curStageIndex--;
			if ( curStageIndex < 0 )
				curStageIndex = maxStageNum - 1;
		}
		else
		{
			curStageIndex++;
			if ( curStageIndex > (maxStageNum - 1) )
				curStageIndex = 0;
		}
		
		// The order matters: the widgets receive their new texture index first, and the language
		// lookup below then reads the base name from the texture that results.
		notifyMenuState( curStageMenu, RHS_MenuState.TextureIndex, curStageIndex, false );
		notifyMenuState( stageInfoMenu, RHS_MenuState.TextureIndex, curStageIndex, false );
		notifyMenuState( leftStageMenu, RHS_MenuState.TextureIndex, getLeftStageIndex( curStageIndex ), false );
		notifyMenuState( rightStageMenu, RHS_MenuState.TextureIndex, getRightStageIndex( curStageIndex ), false );
		
		curStageMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( curStageMenu.renderer.material.mainTexture.name.Substring( 0, curStageMenu.renderer.material.mainTexture.name.Length-3 ) );
		stageInfoMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( stageInfoMenu.renderer.material.mainTexture.name.Substring( 0, stageInfoMenu.renderer.material.mainTexture.name.Length-3 ) );
		stageInfoMenu.transform.localPosition = mStage_TitleAY[ curStageIndex ];
		leftStageMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( leftStageMenu.renderer.material.mainTexture.name.Substring( 0, leftStageMenu.renderer.material.mainTexture.name.Length-3 ) );
		rightStageMenu.renderer.material.mainTexture = RHS_GUIProcess.GetLanguagePicture( rightStageMenu.renderer.material.mainTexture.name.Substring( 0, rightStageMenu.renderer.material.mainTexture.name.Length-3 ) );
		
		if ( MDefineCenter.Instance().mNotLuck )	//럭키버전
		{
			lockMenu.renderer.enabled = false;
		}
		else if ( RHS_GlobalProcess.GetLevelState( (curStageIndex+1), 1 ) == 1 )
		{
			lockMenu.renderer.enabled = true;
		}
		else
		{
			lockMenu.renderer.enabled = false;
		}
	}

	void onMenuEsc()
	{
		RHS_SoundProcess.PlaySound( "AJS004" );
		// The lock overlay is hidden before the exit fade so it does not stay on screen over the
		// reversed animation.
		lockMenu.renderer.enabled = false;
		playMenuAnim( stageMenu, "SelectStage_Fade", -menuAnimSpeed, false, WrapMode.Once );
		
		// The destination depends on both global mode flags; RHS_MainMenu is handled in Update by
		// ReturnMainMenu and not by ChangeLevel.
		if ( RHS_GlobalProcess.g_IsUseNetMode )
		{
			if ( RHS_GlobalProcess.g_IsSingleMode )
				nextSceneName = "RHS_ModeMenu";
			else
				nextSceneName = "RHS_NetMain";
		}
		else
		{
			nextSceneName = "RHS_MainMenu";
		}
	}
}
