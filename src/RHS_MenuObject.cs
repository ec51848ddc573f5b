/*
 * Switches a menu object's renderer visibility, materials and main texture by RHS_MenuState. A
 * flag set through setMaterialList picks whole material arrays over single materials, and
 * setTexture stores the index used by the TextureIndex state. Stage title pictures load from
 * Resources by names built from global stage and level indices.
 */
using UnityEngine;

public class RHS_MenuObject : MonoBehaviour {
	public Material materialActive;
	public Material materialDisActive;
	public Material materialDisEnable;
	public Material[] materialActiveList=null;
	public Material[] materialDisActiveList=null;
	public Material[] materialDisEnableList=null;
	public Texture[] textureList;
	public Texture[] mtextureListAy;
	private int textureIndex=0;
	private bool materialList=false;
	

	private void setMaterialList(bool list)
	{
		materialList=list;
	}
	private void setTexture(int index)
	{
		textureIndex=index;
	}
	private Texture2D GetPicture(string key)
	{
		// The as cast gives null when no Texture2D is found at that path.
		return Resources.Load("RHS/Language/"+key,typeof(Texture2D)) as Texture2D;
	}
	private void setState( RHS_MenuState state )
	{
		switch( state ){
		case RHS_MenuState.Render:
			renderer.enabled = true;	
		break;
		case RHS_MenuState.NoRender:
			renderer.enabled = false;
		break;
		case RHS_MenuState.Active:
			if(materialList)
			{
			renderer.materials=materialActiveList;
			}
			else
			{
				renderer.material=materialActive;
			}
		break;
		case RHS_MenuState.DisActive:
			if(materialList)
			{
			renderer.materials=materialDisActiveList;
			}
			else
			{
			renderer.material = materialDisActive;
			}
		break;
		case RHS_MenuState.DisEnable:
			if(materialList)
			{
				renderer.materials=materialDisEnableList;

			}
			else
			{
			renderer.material = materialDisEnable;
			}
		break;
		case RHS_MenuState.TextureIndex:
			// Uses the index last stored by setTexture, so that call must come first and the index
			// must lie within textureList.
			renderer.material.mainTexture=textureList[textureIndex];
		break;
		case RHS_MenuState.TextureIndex2:
			// Two digits each: stage 3, level 2 gives Stage_Tietal_03_02_cn.
			string path="Stage_Tietal_"+RHS_GlobalProcess.g_StageIndex.ToString("00")+"_"+RHS_GlobalProcess.g_LevelIndex.ToString("00")+"_cn";
			Debug.Log("aPath82="+path);
			this.renderer.material.mainTexture = GetPicture(path);
		break;
		}
	}
	private void setState( int iValue )
	{
		// The level is iValue plus one, so iValue 0 in stage 3 gives Stage_Tietal_03_01_cn.
		string path="Stage_Tietal_"+RHS_GlobalProcess.g_StageIndex.ToString("00")+"_"+(iValue+1).ToString("00")+"_cn";
		Debug.Log("aPath91="+path);
		Texture2D picture = GetPicture(path);
		// A missing picture keeps the current texture and only logs an error.
		if(picture!=null)this.renderer.material.mainTexture = picture;
		else Debug.LogError("缺圖");
	}
}
