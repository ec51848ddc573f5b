/*
 * Component of the global effect prefab (RHS/Common/EffectResource) that InitGlobal creates: its
 * inspector array holds the effect prefabs, found by name.
 */
using UnityEngine;

public class RHS_EffectResource : MonoBehaviour
{
	public static GameObject g_EffectResourceObj;
	public GameObject[] m_Effects;

	public GameObject getEffectByName(string name)
	{
		foreach(GameObject effect in m_Effects)
		{
			if(effect && effect.name == name)
			{
				return effect;
			}
		}
		Debug.Log("Can not found effect: " + name);
		return null;
	}
}
