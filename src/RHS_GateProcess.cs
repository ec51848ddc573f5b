/*
 * Swings an object between 0 and 90 degrees, about local Z when AxisX is set and about X
 * otherwise. curDirState cycles 0 (down), 1 (rising), 2 (up), 3 (lowering) and back to 0. The
 * start calls only switch direction, so a swing can reverse midway from the current angle.
 */
using UnityEngine;

public class RHS_GateProcess : MonoBehaviour {

	public bool AxisX;
	private int curDirState;
	
	private float curAngle;
	/// <summary>
	/// In degrees per second, so a full swing takes about one second.
	/// </summary>
	private float moveSpeed = 90;
	
	
	public void startUP()
	{
		if(curDirState == 0 || curDirState == 3)
		{
			curDirState = 1;
		}
	}
	
	public void startDown()
	{
		if(curDirState == 1 || curDirState == 2)
		{
			curDirState = 3;
		}
	}
	
	/// <summary>
	/// True only in the two resting states.
	/// </summary>
	public bool isMoveOver()
	{
		if(curDirState == 0 || curDirState == 2)
		{
			return true;
		}
		return false;
	}
	
	
	
	private void Update () 
	{
		
		if(curDirState == 1)
		{
			curAngle += Time.deltaTime * moveSpeed;
			if( curAngle > 90)
			{
				curAngle = 90;
				curDirState = 2;
			}
			if(AxisX)
			{
				transform.localRotation = Quaternion.Euler(new Vector3(0,0,curAngle)); 
			}
			else
			{
				transform.localRotation = Quaternion.Euler(new Vector3(curAngle,0,0)); 
			}
		}else if(curDirState == 3)
		{
			curAngle -= Time.deltaTime * moveSpeed;
			if( curAngle < 0)
			{
				curAngle = 0;
				curDirState = 0;
			}
			if(AxisX)
			{
				transform.localRotation = Quaternion.Euler(new Vector3(0,0,curAngle)); 
			}
			else
			{
				transform.localRotation = Quaternion.Euler(new Vector3(curAngle,0,0));
			}
		}
		
	}
	
}
