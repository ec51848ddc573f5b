/*
 * Names each network-instantiated player object and enables its RHS_NetSyncVal component only on
 * copies owned by other peers; the object named with the local user name registers itself through
 * RHS_NetGameProcess.InitSelf in Start.
 */
using UnityEngine;

public class RHS_NetPlayerInit : MonoBehaviour {

    void OnNetworkInstantiate(NetworkMessageInfo info) 
    {
        Debug.Log("New object instantiated by " + info.sender);
		MonoBehaviour networkObj = this.GetComponent("RHS_NetSyncVal") as MonoBehaviour;
		if(networkView.isMine)
		{
			name = RHS_NetProcess.GetUserName();
			networkObj.enabled = false;
		}
		else
		{
			networkObj.enabled = true;
		}
    }
	
	public void initPlayer(NetworkPlayer player)
	{
		name = RHS_NetProcess.GetNetPlayerName(player);
	}
	
	void Start()
	{
		if(name == RHS_NetProcess.GetUserName())
		{
			RHS_NetGameProcess.InitSelf(this.gameObject);
		}
	}
}
