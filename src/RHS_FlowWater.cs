/*
 * Scrolls the renderer's main texture vertically at scrollSpeed per second, wrapping back to zero
 * past one.
 */
using UnityEngine;

public class RHS_FlowWater : MonoBehaviour {

	float curY = 0.0f;
	public float scrollSpeed = 0.8f;	
	
	private void Update ()
	{
		curY += Time.deltaTime*scrollSpeed;
		if(curY > 1.0f)
		{
			curY = 0.0f;
		}
		renderer.material.mainTextureOffset=new Vector2(0,curY);
	}
	
}
