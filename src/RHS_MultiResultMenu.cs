/*
 * Fills the multiplayer result screen: a win or lose banner, four time digits, current and goal
 * car and money counters, a seven-digit score with up to five badges, and a pleasure bar with its
 * icon. Awake looks up each element as a direct child by name and hides every badge. Each setter
 * then writes digit textures taken from whiteTimeTexture or swaps a material, independently of the
 * others. The bar's end positions come from the inspector through leftPosX and midPosX.
 */
using UnityEngine;

public class RHS_MultiResultMenu : MonoBehaviour
{
	public Texture[] whiteTimeTexture;
	public Texture[] iconTexture;
	public Texture[] barTexture;

	/// <summary>
	/// Local X of the pleasure bar's centre at zero fill and at full fill, set in the inspector;
	/// Awake turns their difference into halfLengthX.
	/// </summary>
	public float leftPosX;
	public float midPosX;

	public Material winMaterial;
	public Material loseMaterial;
	
	private GameObject resultMenu;
	
	private GameObject timeMenu1;
	private GameObject timeMenu2;
	private GameObject timeMenu3;
	private GameObject timeMenu4;
	
	private GameObject pleasureIcon;
	private GameObject pleasureBar;

	/// <summary>
	/// Full-fill X scale of the pleasure bar; setCurPleasureMenu multiplies it by pleasure/100.
	/// </summary>
	private float startScale = 0.1101818f;
	private float halfLengthX;
	
	//Car Money Score Badge
	private GameObject curCar1, curCar2;
	private GameObject goalCar1, goalCar2;
	private GameObject curMoney1,curMoney2,curMoney3,curMoney4,curMoney5;
	private GameObject goalMoney1,goalMoney2,goalMoney3,goalMoney4,goalMoney5;
	private GameObject scoreMenu1,scoreMenu2,scoreMenu3,scoreMenu4,scoreMenu5,scoreMenu6,scoreMenu7;//1234567
	private GameObject badgeMenu1,badgeMenu2,badgeMenu3,badgeMenu4,badgeMenu5;

	void Awake()
	{
		initMenu();
		// Uses the inspector values, which Unity has already applied when Awake runs.
		halfLengthX = midPosX - leftPosX;
	}

	void initMenu()
	{
		// Names are looked up as direct children only; a missing one leaves Find returning null,
		// and reading .gameObject from it throws.
		resultMenu = transform.Find( "Finish_Btn_Result" ).gameObject;

		timeMenu1 = transform.Find( "Aj_Clockicon_01" ).gameObject;
		timeMenu2 = transform.Find( "Aj_Clockicon_02" ).gameObject;
		timeMenu3 = transform.Find( "Aj_Clockicon_03" ).gameObject;
		timeMenu4 = transform.Find( "Aj_Clockicon_04" ).gameObject;
		
		curCar1 = transform.Find( "Aj_Caricon_NumberA_1" ).gameObject;
		curCar2 = transform.Find( "Aj_Caricon_NumberA_2" ).gameObject;
		
		goalCar1 = transform.Find( "Aj_Caricon_NumberB_1" ).gameObject;
		goalCar2 = transform.Find( "Aj_Caricon_NumberB_2" ).gameObject;
		
		curMoney1 = transform.Find( "Aj_Tipicon_NumberA_1" ).gameObject;
		curMoney2 = transform.Find( "Aj_Tipicon_NumberA_2" ).gameObject;
		curMoney3 = transform.Find( "Aj_Tipicon_NumberA_3" ).gameObject;
		curMoney4 = transform.Find( "Aj_Tipicon_NumberA_4" ).gameObject;
		curMoney5 = transform.Find( "Aj_Tipicon_NumberA_5" ).gameObject;
		
		goalMoney1 = transform.Find( "Aj_Tipicon_NumberB_1" ).gameObject;
		goalMoney2 = transform.Find( "Aj_Tipicon_NumberB_2" ).gameObject;
		goalMoney3 = transform.Find( "Aj_Tipicon_NumberB_3" ).gameObject;
		goalMoney4 = transform.Find( "Aj_Tipicon_NumberB_4" ).gameObject;
		goalMoney5 = transform.Find( "Aj_Tipicon_NumberB_5" ).gameObject;
		
		scoreMenu1 = transform.Find( "TatolNumber_01" ).gameObject;
		scoreMenu2 = transform.Find( "TatolNumber_02" ).gameObject;
		scoreMenu3 = transform.Find( "TatolNumber_03" ).gameObject;
		scoreMenu4 = transform.Find( "TatolNumber_04" ).gameObject;
		scoreMenu5 = transform.Find( "TatolNumber_05" ).gameObject;
		scoreMenu6 = transform.Find( "TatolNumber_06" ).gameObject;
		scoreMenu7 = transform.Find( "TatolNumber_07" ).gameObject;
		
		badgeMenu1 = transform.Find( "Aj_Badge_01" ).gameObject;
		badgeMenu2 = transform.Find( "Aj_Badge_02" ).gameObject;
		badgeMenu3 = transform.Find( "Aj_Badge_03" ).gameObject;
		badgeMenu4 = transform.Find( "Aj_Badge_04" ).gameObject;
		badgeMenu5 = transform.Find( "Aj_Badge_05" ).gameObject;
		
		// Badges start hidden, and only setScoreMenu turns them on.
		badgeMenu1.renderer.enabled = false;
		badgeMenu2.renderer.enabled = false;
		badgeMenu3.renderer.enabled = false;
		badgeMenu4.renderer.enabled = false;
		badgeMenu5.renderer.enabled = false;
		
		pleasureIcon = transform.Find( "Aj_Statusicon" ).gameObject;
		pleasureBar = transform.Find( "Aj_Statusbar" ).gameObject;
	}

	public void setTimeMenu( int time1, int time2, int time3, int time4 )
	{
		// Each argument is used directly as an index into whiteTimeTexture, so the caller passes
		// single digits it has already split out.
		timeMenu1.renderer.material.mainTexture = whiteTimeTexture[time1];
		timeMenu2.renderer.material.mainTexture = whiteTimeTexture[time2];
		timeMenu3.renderer.material.mainTexture = whiteTimeTexture[time3];
		timeMenu4.renderer.material.mainTexture = whiteTimeTexture[time4];
	}
	
	public void setCurMoneyMenu( int money )
	{
		// Five decimal digits, e.g. 3050 gives 0, 3, 0, 5, 0; whiteTimeTexture doubles as the
		// digit set here, so money is expected in 0..99999.
		int num1 = money / 10000;
		int num2 = ( money % 10000 ) / 1000;
		int num3 = ( ( money % 10000 ) % 1000 ) / 100;
		int num4 = ( ( ( money % 10000 ) % 1000 ) % 100 ) / 10;
		int num5 = ( ( ( ( money % 10000 ) % 1000 ) % 100 ) % 10 );
		
		curMoney1.renderer.material.mainTexture = whiteTimeTexture[num1];
		curMoney2.renderer.material.mainTexture = whiteTimeTexture[num2];
		curMoney3.renderer.material.mainTexture = whiteTimeTexture[num3];
		curMoney4.renderer.material.mainTexture = whiteTimeTexture[num4];
		curMoney5.renderer.material.mainTexture = whiteTimeTexture[num5];
	}
	
	public void setGoalMoneyMenu( int money )
	{
		// Same split as setCurMoneyMenu, written to the goal counter.
		int num1 = money / 10000;
		int num2 = ( money % 10000 ) / 1000;
		int num3 = ( ( money % 10000 ) % 1000 ) / 100;
		int num4 = ( ( ( money % 10000 ) % 1000 ) % 100 ) / 10;
		int num5 = ( ( ( ( money % 10000 ) % 1000 ) % 100 ) % 10 );
		
		goalMoney1.renderer.material.mainTexture = whiteTimeTexture[num1];
		goalMoney2.renderer.material.mainTexture = whiteTimeTexture[num2];
		goalMoney3.renderer.material.mainTexture = whiteTimeTexture[num3];
		goalMoney4.renderer.material.mainTexture = whiteTimeTexture[num4];
		goalMoney5.renderer.material.mainTexture = whiteTimeTexture[num5];
	}

	/// <summary>
	/// Same bar layout as the in-game HUD but with inspector positions: the centre goes to midPosX
	/// - halfLengthX * (1 - pleasure/100), so 0 puts it at leftPosX and 100 at midPosX. At 0 only
	/// the icon changes; 1–30, 31–60 and above 60 pick the three bar and icon textures, and
	/// negative values fall in the first band.
	/// </summary>
	public void setCurPleasureMenu( int pleasure )
	{
		float scaleRate = pleasure / 100.0f;
		pleasureBar.transform.localScale = new Vector3( startScale * scaleRate, pleasureBar.transform.localScale.y, pleasureBar.transform.localScale.z );
		pleasureBar.transform.localPosition = new Vector3( midPosX - halfLengthX * ( 1.0f - scaleRate ), pleasureBar.transform.localPosition.y, pleasureBar.transform.localPosition.z );
		if( pleasure == 0 )
		{
			pleasureIcon.renderer.material.mainTexture = iconTexture[0];
		}
		else if( pleasure <= 30 )
		{
			pleasureIcon.renderer.material.mainTexture = iconTexture[1];
			pleasureBar.renderer.material.mainTexture = barTexture[0];
		}
		else if( pleasure <= 60 )
		{
			pleasureIcon.renderer.material.mainTexture = iconTexture[2];
			pleasureBar.renderer.material.mainTexture = barTexture[1];
		}
		else
		{
			pleasureIcon.renderer.material.mainTexture = iconTexture[3];
			pleasureBar.renderer.material.mainTexture = barTexture[2];
		}
	}
	
	public void setScoreMenu( int score )
	{
		// Seven decimal digits for 0..9999999, e.g. 1234567 gives 1 through 7 and 20500 gives 0,
		// 0, 2, 0, 5, 0, 0.
		int num1 = score / 1000000;
		int num2 = ( score % 1000000 ) / 100000;
		int num3 = ( ( score % 1000000 ) % 100000 ) / 10000;
		int num4 = ( ( ( score % 1000000 ) % 100000 ) % 10000 ) / 1000;
		int num5 = ( ( ( ( score % 1000000 ) % 100000 ) % 10000 ) % 1000 ) / 100;
		int num6 = ( ( ( ( ( score % 1000000 ) % 100000 ) % 10000 ) % 1000 ) % 100 ) / 10;
		int num7 = ( ( ( ( ( ( score % 1000000 ) % 100000 ) % 10000 ) % 1000 ) % 100 ) % 10 );
		
		scoreMenu1.renderer.material.mainTexture = whiteTimeTexture[num1];
		scoreMenu2.renderer.material.mainTexture = whiteTimeTexture[num2];
		scoreMenu3.renderer.material.mainTexture = whiteTimeTexture[num3];
		scoreMenu4.renderer.material.mainTexture = whiteTimeTexture[num4];
		scoreMenu5.renderer.material.mainTexture = whiteTimeTexture[num5];
		scoreMenu6.renderer.material.mainTexture = whiteTimeTexture[num6];
		scoreMenu7.renderer.material.mainTexture = whiteTimeTexture[num7];
		
		// Badges add up: below 15000 shows one, each further 5000 adds one, and 30000 or more
		// shows all five, e.g. 22000 shows three. Renderers are only switched on here, so after a
		// second call with a lower score the badges from the earlier call stay visible.
		if( score < 15000 )
		{
			badgeMenu1.renderer.enabled = true;
		}
		else if( score < 20000 )
		{
			badgeMenu1.renderer.enabled = true;
			badgeMenu2.renderer.enabled = true;
		}
		else if( score < 25000 )
		{
			badgeMenu1.renderer.enabled = true;
			badgeMenu2.renderer.enabled = true;
			badgeMenu3.renderer.enabled = true;
		}
		else if( score < 30000 )
		{
			badgeMenu1.renderer.enabled = true;
			badgeMenu2.renderer.enabled = true;
			badgeMenu3.renderer.enabled = true;
			badgeMenu4.renderer.enabled = true;
		}
		else
		{
			badgeMenu1.renderer.enabled = true;
			badgeMenu2.renderer.enabled = true;
			badgeMenu3.renderer.enabled = true;
			badgeMenu4.renderer.enabled = true;
			badgeMenu5.renderer.enabled = true;
		}

		
	}
	
	public void setWinMenu( bool win )
	{
		if( win )
		{
			// Replaces the whole material rather than its texture, so the banner takes every
			// setting of winMaterial or loseMaterial.
			resultMenu.renderer.material = winMaterial;
		}
		else
		{
			resultMenu.renderer.material = loseMaterial;
		}
	}
	
	public void setCurCarMenu( int car )
	{
		// Two digits for 0..99, e.g. 8 shows 0 and 8.
		int num1 = car / 10;
		int num2 = car % 10;
		
		curCar1.renderer.material.mainTexture = whiteTimeTexture[num1];
		curCar2.renderer.material.mainTexture = whiteTimeTexture[num2];
	}
	
	public void setGoalCarMenu( int num )
	{
		int num1 = num / 10;
		int num2 = num % 10;
		
		goalCar1.renderer.material.mainTexture = whiteTimeTexture[num1];
		goalCar2.renderer.material.mainTexture = whiteTimeTexture[num2];
	}
}
