/*
 * A 3D text (TextMesh) whose colour is set from 0xRRGGBB: the colour of its renderer's material.
 */
using UnityEngine;

public class M3DTEXT : MonoBehaviour
{
	public void SetTextColor(uint rgb)
	{
		renderer.material.color = new Color(((rgb >> 16) & 0xFF) / 255.0f, ((rgb >> 8) & 0xFF) / 255.0f, (rgb & 0xFF) / 255.0f, 1.0f);
	}
}
