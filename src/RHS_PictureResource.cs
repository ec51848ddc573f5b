/*
 * Component of the global picture prefab (RHS/Common/PictureResource) that InitGlobal creates: its
 * inspector array holds the shared pictures, found by texture name.
 */
using UnityEngine;

public class RHS_PictureResource : MonoBehaviour
{
	public static GameObject g_PictureResourceObj;
	public Texture2D[] m_Pictures;

	public Texture2D getTextureByName(string name)
	{
		foreach(Texture2D picture in m_Pictures)
		{
			if(picture && picture.name == name)
			{
				return picture;
			}
		}
		Debug.Log("Can not found picture: " + name);
		return null;
	}
}
