/*
 * Caches textures by key in a static table that is cleared on Awake. Language pictures get a "_cn"
 * suffix for languages 1 and 2. A texture that fails to load is stored as null and is not loaded
 * again.
 */
using UnityEngine;
using System.Collections;

public class RHS_GUIProcess : MonoBehaviour {

	private static Hashtable Pictures=new Hashtable();
	
	void Awake(){
		Pictures.Clear();
	}
	
	public static Texture2D GetPicture(string key)
	{		
		if(!Pictures.Contains(key))
			Pictures[key]=RHS_PictureResource.g_PictureResourceObj.GetComponent<RHS_PictureResource>().getTextureByName(key);
		return (Texture2D)Pictures[key];
	}
	
	public static Texture2D GetLanguagePicture(string key)
	{
		if (RHS_GlobalProcess.g_Language == 1)
			key = key + "_cn";
		else if (RHS_GlobalProcess.g_Language == 2)
			key = key + "_cn";
		
		if(!Pictures.Contains(key))
			Pictures[key]=(Texture2D)Resources.Load("RHS/Language/"+key);
		return (Texture2D)Pictures[key];
	}
	
}
