/*
 * Syncs per-player pleasure, money, car count and a load-finished flag over a NetworkView. The
 * owner writes the values on each serialization. On other peers, a read value goes to the
 * multiplayer menu through RHS_ParkingProcess only when it changes, and the first time loadOver
 * arrives true, RHS_NetPlayerInit.initPlayer runs once for netPlayer.
 */
using UnityEngine;

public class RHS_NetSyncVal : MonoBehaviour 
{
	public bool init;
	public bool loadOver;
	
	public int curPleasure;
	public int curMoney;
	public int curCar;

	public NetworkPlayer netPlayer;
	
	public bool IsLoadOver()
	{
		return loadOver;
	}

	public int getPleasure()
	{
		return curPleasure;	
	}
	
	public int getMoney()
	{
		return curMoney;	
	}
	
	public int getCar()
	{
		return curCar;	
	}

	public void setLoadOver( NetworkPlayer player )	
	{
		loadOver = true;
		
		netPlayer = player;
	}
	
	/// <summary>
	/// Setters change values on the writing side without notifying the menu; remote peers are
	/// notified by the change checks.
	/// </summary>
	public void setPleasure( int val )
	{
		curPleasure = val;
	}
	
	public void setMoney( int val )
	{
		curMoney = val;
	}
	
	public void setCar( int val )
	{
		curCar = val;
	}

	private void notifyMoneyChange( int val )
	{
		if( curMoney != val )
		{
			curMoney = val;
			
			RHS_ParkingProcess.notifyMultiMenuMoney( curMoney, 0, false );
		}
	}

	private void notifyPleasureChange( int val )
	{
		if( curPleasure != val )
		{
			curPleasure = val;
			
			RHS_ParkingProcess.notifyMultiMenuPleasure( curPleasure, false );
		}
	}
	
	private void notifyCarChange( int val )
	{
		if( curCar != val )
		{
			curCar = val;
			
			RHS_ParkingProcess.notifyMultiMenuCar( curCar, 0, false );
		}
	}

	void OnSerializeNetworkView( BitStream stream, NetworkMessageInfo info )
	{
		bool isLoadOver = false;
		int pleasure = 0;
		int money = 0;
		int carCnt = 0;
		
		if( stream.isWriting )
		{
			isLoadOver = loadOver;
			pleasure = curPleasure;
			money = curMoney;
			carCnt = curCar;
			
			// Write and read order must match exactly: flag, pleasure, money, car count, then
			// netPlayer.
			stream.Serialize( ref isLoadOver );
			stream.Serialize( ref pleasure );
			stream.Serialize( ref money );
			stream.Serialize( ref carCnt );

			stream.Serialize( ref netPlayer );
		}
		else
		{
			stream.Serialize( ref isLoadOver );
			stream.Serialize( ref pleasure );
			stream.Serialize( ref money );
			stream.Serialize( ref carCnt );

			stream.Serialize( ref netPlayer );
			
			loadOver = isLoadOver;
			// init keeps player setup from repeating on later updates.
			if( loadOver && !init )
			{	// first player load level
				init = true;
				
				RHS_NetPlayerInit comp = GetComponent<RHS_NetPlayerInit>();
				comp.initPlayer( netPlayer );
			}
			
			notifyPleasureChange ( pleasure );
			notifyMoneyChange ( money );
			notifyCarChange ( carCnt );
		}
	}
}
