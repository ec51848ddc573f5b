/*
 * The picture behind each story, keyed as RHS_StoryTextData.g_StoryMap is: the stage names of
 * RHS_GlobalProcess and StageEnding. Each is the texture "RHS/Story/<key>".
 */
using UnityEngine;
using System.Collections;

public class RHS_StoryPicData : MonoBehaviour
{
	public static Hashtable g_StoryPicMap = new Hashtable();

	/// <summary>
	/// Called after RHS_StoryTextData.InitStoryText, so g_StoryMap already holds every story key.
	/// </summary>
	public static void InitStoryPic()
	{
		g_StoryPicMap.Clear();
		foreach(string key in RHS_StoryTextData.g_StoryMap.Keys)
		{
			g_StoryPicMap[key] = (Texture2D)Resources.Load("RHS/Story/" + key, typeof(Texture2D));
		}
	}
}
