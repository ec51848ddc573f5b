/*
 * Keeps a marker over the static target after each frame's movement. It copies the target's
 * rotation and bobs 0 to 0.3 units above it, one full up-and-down cycle taking 1.2 seconds. While
 * the controlled car's body is hidden, it is moved to y = -100, out of view.
 */
using UnityEngine;

public class RHS_ArrowProcess : MonoBehaviour 
{
    public static Transform target = null;

    void LateUpdate()
    {
        if (RHS_ParkingProcess.isGamePause && RHS_GlobalProcess.g_IsSingleMode == true)
            return;
        if (RHS_ParkingProcess.isGameOver)
        {
            return;
        }

        if (!target)
        {
            return;
        }

        if (RHS_ParkingProcess.controlCar != null && RHS_ParkingProcess.controlCar.GetComponent<RHS_CarControl>().getBodyVisible())
        {
            transform.localRotation = target.rotation;
            transform.position = new Vector3(target.position.x, Mathf.PingPong(Time.time * 0.5F, 0.3f) + target.position.y, target.position.z);
        }
        else
        {
            transform.position = new Vector3(0, -100, 0);
        }
    }
}
