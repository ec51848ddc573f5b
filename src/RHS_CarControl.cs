using UnityEngine;

/// <summary>
/// A car of the parking level. The controlled car (RHS_ParkingProcess.controlCar) moves its own
/// transform from the key flags: gas speeds it up, the brake stops it and then backs it, angleOff
/// steers in proportion to speed; callChangeView toggles the inside view, which hides the body.
/// The car's nose is its right (x) axis, as the bays' heading rule reads it. The bays tell it when
/// it stands in one, correctly headed or not.
/// </summary>
public class RHS_CarControl : MonoBehaviour
{
	private float maxSpeed = 8.0f;
	private float maxBackSpeed = 4.0f;
	private float accel = 4.0f;
	private float brake = 10.0f;
	private float turnSpeed = 60.0f;

	private float curSpeed;
	private bool isInsideView;
	private bool readyToPark;
	private bool parkError;

	void Update()
	{
		if(gameObject != RHS_ParkingProcess.controlCar || RHS_ParkingProcess.isGameOver)
		{
			// A car out of control stands still and shows its body.
			curSpeed = 0;
			if(isInsideView)
			{
				isInsideView = false;
				setBodyVisible(true);
			}
			return;
		}

		if(RHS_ParkingProcess.callChangeView)
		{
			RHS_ParkingProcess.callChangeView = false;
			isInsideView = !isInsideView;
			setBodyVisible(!isInsideView);
		}

		float dt = Time.deltaTime;
		if(RHS_ParkingProcess.speedKeyDown)
		{
			curSpeed = Mathf.MoveTowards(curSpeed, maxSpeed, (curSpeed < 0 ? brake : accel) * dt);
		}
		else if(RHS_ParkingProcess.breakKeyDown)
		{
			curSpeed = Mathf.MoveTowards(curSpeed, -maxBackSpeed, (curSpeed > 0 ? brake : accel) * dt);
		}
		else
		{
			curSpeed = Mathf.MoveTowards(curSpeed, 0, accel * dt);
		}
		transform.Rotate(0, RHS_ParkingProcess.angleOff * turnSpeed * (curSpeed / maxSpeed) * dt, 0);
		transform.position += transform.right * curSpeed * dt;
	}

	private void setBodyVisible(bool visible)
	{
		foreach(Renderer render in GetComponentsInChildren<Renderer>())
		{
			render.enabled = visible;
		}
	}

	/// <summary>
	/// 0 stopped, 1 forward, 2 backward.
	/// </summary>
	public int getCarSpeedState()
	{
		if(curSpeed > 0)
		{
			return 1;
		}
		if(curSpeed < 0)
		{
			return 2;
		}
		return 0;
	}

	public bool getBodyVisible()
	{
		return !isInsideView;
	}

	public void setParkError(bool error)
	{
		parkError = error;
	}

	public bool isParkError()
	{
		return parkError;
	}

	public void setReadyToPark(bool ready, float angle)
	{
		readyToPark = ready;
	}

	/// <summary>
	/// Parked: a bay holds it and it has stopped.
	/// </summary>
	public bool isParkOk()
	{
		return readyToPark && getCarSpeedState() == 0;
	}
}
