/*
 * Drives the in-game multiplayer HUD: five-digit current and goal money counters, two-digit
 * current and goal car counters, and a pleasure bar with a mood icon. Awake caches each needed
 * child by hierarchy path along with every Transform underneath, then starts with the children
 * hidden. The setters split numbers into decimal digits and show each digit through a texture from
 * numTexture. The current-value setters can also replay their panel's clip through playMenuAnim.
 */
using UnityEngine;

public class RHS_MultiPlayMenuProcess : MonoBehaviour
{
	public Texture[] numTexture;
	public Texture[] iconTexture;
	public Texture[] barTexture;

	private float menuAnimSpeed = 0.7f;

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
	/// Local X of the pleasure bar's centre at zero fill and at full fill; their difference becomes
	/// halfLength.
	/// </summary>
	private float leftPos = -1.423734f;
	private float midPos = -1.074832f;
	private float startScale = 0.1101818f;
	private float halfLength;

	/// <summary>
	/// Every Transform under this object, its own included, collected once in initMenu; objects
	/// added later are not shown or hidden by setMultiPlayMenuActive.
	/// </summary>
	private Component[] objectList;

	void Awake()
	{
		initMenu();
		// With the values above this is 0.348902; nothing in initMenu depends on it.
		halfLength = midPos - leftPos;
	}

	void initMenu()
	{
		objectList = this.GetComponentsInChildren<Transform>();

		// Find returns null for a missing path, and reading .gameObject from it then throws, so
		// every named child must exist.
		moneyMenu = transform.Find( "Gameplay_Menu_B" );

		curMoney1 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberA_1" ).gameObject;
		curMoney2 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberA_2" ).gameObject;
		curMoney3 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberA_3" ).gameObject;
		curMoney4 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberA_4" ).gameObject;
		curMoney5 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberA_5" ).gameObject;
		
		goalMoney1 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberB_1" ).gameObject;
		goalMoney2 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberB_2" ).gameObject;
		goalMoney3 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberB_3" ).gameObject;
		goalMoney4 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberB_4" ).gameObject;
		goalMoney5 = transform.Find( "Gameplay_Menu_B/Aj_Tipicon_NumberB_5" ).gameObject;

		carMenu = transform.Find( "Gameplay_Menu_D" );

		curCar1 = transform.Find( "Gameplay_Menu_D/Aj_Caricon_NumberA_1" ).gameObject;
		curCar2 = transform.Find( "Gameplay_Menu_D/Aj_Caricon_NumberA_2" ).gameObject;
		
		goalCar1 = transform.Find( "Gameplay_Menu_D/Aj_Caricon_NumberB_1" ).gameObject;
		goalCar2 = transform.Find( "Gameplay_Menu_D/Aj_Caricon_NumberB_2" ).gameObject;

		pleasureMenu = transform.Find( "Gameplay_Menu_A" );

		pleasureIcon = transform.Find( "Gameplay_Menu_A/Aj_Statusicon" ).gameObject;
		pleasureBar = transform.Find( "Gameplay_Menu_A/Aj_Statusbar" ).gameObject;

		// Starts hidden; nothing shows until setMultiPlayMenuActive(true) is called.
		setMultiPlayMenuActive( false );
	}

	public void setCurMoneyMenu( int money, bool anim )
	{
		if( anim )
		{
			playMenuAnim( moneyMenu, "Gameplay_Menu_B", menuAnimSpeed, false, WrapMode.Once );
		}
		
		// Splits money into five decimal digits, e.g. 12345 gives 1, 2, 3, 4, 5 and 407 gives 0,
		// 0, 4, 0, 7. Each digit indexes numTexture, so money is expected in 0..99999; 100000 or
		// more makes the first index 10 or larger, and a negative value gives negative indices.
		int num1 = money / 10000;
		int num2 = ( money % 10000 ) / 1000;
		int num3 = ( ( money % 10000 ) % 1000 ) / 100;
		int num4 = ( ( ( money % 10000 ) % 1000 ) % 100 ) / 10;
		int num5 = ( ( ( ( money % 10000 ) % 1000 ) % 100 ) % 10 );
		
		curMoney1.renderer.material.mainTexture = numTexture[num1];
		curMoney2.renderer.material.mainTexture = numTexture[num2];
		curMoney3.renderer.material.mainTexture = numTexture[num3];
		curMoney4.renderer.material.mainTexture = numTexture[num4];
		curMoney5.renderer.material.mainTexture = numTexture[num5];
	}
	
	public void setGoalMoneyMenu( int money )
	{
		int num1 = money / 10000;
		int num2 = ( money % 10000 ) / 1000;
		int num3 = ( ( money % 10000 ) % 1000 ) / 100;
		int num4 = ( ( ( money % 10000 ) % 1000 ) % 100 ) / 10;
		int num5 = ( ( ( ( money % 10000 ) % 1000 ) % 100 ) % 10 );
		
		goalMoney1.renderer.material.mainTexture = numTexture[num1];
		goalMoney2.renderer.material.mainTexture = numTexture[num2];
		goalMoney3.renderer.material.mainTexture = numTexture[num3];
		goalMoney4.renderer.material.mainTexture = numTexture[num4];
		goalMoney5.renderer.material.mainTexture = numTexture[num5];
	}
	
	public void setCurCarMenu( int num, bool anim )
	{
		if( anim )
		{
			playMenuAnim( carMenu, "Gameplay_Menu_D", menuAnimSpeed, false, WrapMode.Once );
		}
		
		// Two digits for 0..99, e.g. 7 shows 0 and 7 and 42 shows 4 and 2.
		int num1 = num / 10;
		int num2 = num % 10;
		
		curCar1.renderer.material.mainTexture = numTexture[num1];
		curCar2.renderer.material.mainTexture = numTexture[num2];
	}
	
	public void setGoalCarMenu( int num )
	{
		int num1 = num / 10;
		int num2 = num % 10;
		
		goalCar1.renderer.material.mainTexture = numTexture[num1];
		goalCar2.renderer.material.mainTexture = numTexture[num2];
	}

	public void setCurPleasureMenu( int pleasure, bool anim )
	{
		if( anim )
		{
			playMenuAnim( pleasureMenu, "Gameplay_Menu_A", menuAnimSpeed, false, WrapMode.Once );
		}

		// Width scales with pleasure/100 while the centre slides from midPos toward leftPos: at
		// 100 it sits at midPos, at 50 at midPos - 0.174451 = -1.249283, at 0 at leftPos. Values
		// over 100 stretch the bar past full size.
		float scaleRate = pleasure / 100.0f;
		pleasureBar.transform.localScale = new Vector3( startScale * scaleRate, pleasureBar.transform.localScale.y, pleasureBar.transform.localScale.z );
		pleasureBar.transform.localPosition = new Vector3( midPos - halfLength * ( 1.0f - scaleRate ), pleasureBar.transform.localPosition.y, pleasureBar.transform.localPosition.z );
		// Zero only swaps the icon and keeps the previous bar texture, as the bar has no width
		// then. The bands are 1–30, 31–60 and above 60; a negative value is not 0 and lands in the
		// first band.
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

	public void setMultiPlayMenuActive( bool active )
	{
		foreach( Transform obj in objectList )
		{
			obj.gameObject.active = active;
		}

		// objectList includes this object, so the loop switched it off too; turning it back on
		// leaves only the children hidden.
		if( !active )
		{
			this.gameObject.active = true;
		}
	}

	/// <summary>
	/// Speed 0 does nothing, a negative speed starts at the clip's end so it runs backwards, and
	/// mid starts halfway whatever the direction. A clip missing from the Animation is only logged.
	/// </summary>
	private void playMenuAnim( Transform menu, string animName, float speed, bool mid, WrapMode mode )
	{
		if( speed == 0.0f )
		{
			return;
		}

		AnimationState state = menu.animation[animName];
		if( state )
		{
			state.speed = speed;
			state.wrapMode = mode;
			if( speed < 0.0f )
			{
				state.time = state.length;
			}
			else
			{
				state.time = 0.0f;
			}

			if( mid )
			{
				state.time = state.length / 2.0f;
			}

			menu.animation.Play( animName );
		}
		else
		{
			Debug.Log( "Can not found anim: " + animName );
		}
	}
}
