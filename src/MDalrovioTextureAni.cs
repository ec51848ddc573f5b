/*
 * Runs a flip-book animation on a renderer. Play stores a sequence of indices into mPicAy, and
 * Update swaps the material's main texture through them at a fixed rate, stopping after the last
 * one. Callbacks set by SetTexttureEven are keyed by texture index, not by step, and run whenever
 * Update or either SetTexture shows that texture.
 */
using UnityEngine;
using System.Collections;

public class MDalrovioTextureAni : MonoBehaviour {
	
	public delegate void Even();
	public Even[] mTextEvenAy;
	public Texture[]	mPicAy;
	
	private float 	mWaitTime;
	private float 	mFrameTime;
	private bool	mRuning;
	private Material 	mMaterial;
	private int		mTextureIndex;
	private int[] mPlayPicAY;
	
	// Use this for initialization
	void Start () {
		mMaterial = transform.renderer.material;
	}
	
	// Update is called once per frame
	void Update () {
		if(mRuning)
		{
			mWaitTime += Time.deltaTime;	
			if(mWaitTime >= mFrameTime)
			{
				mMaterial.mainTexture = mPicAy[mPlayPicAY[mTextureIndex]];	
				if(mTextEvenAy != null && mTextEvenAy[mPlayPicAY[mTextureIndex]] != null)
				{
					mTextEvenAy[mPlayPicAY[mTextureIndex]]();
				}
				mWaitTime = 0;
				mTextureIndex ++;	
				if(mTextureIndex >= mPlayPicAY.Length)
				{
					mRuning = false;
				}
			}
		}
	}
	
	public void SetTexttureEven( params Even[] iEvenAy)
	{
		mTextEvenAy = new Even[iEvenAy.Length];
		for(int i=0;i<iEvenAy.Length;i++)
		{
			if(iEvenAy[i] != null)
			{
				// Adding to the empty slot just stores the delegate, and a null argument leaves
				// its slot empty.
				mTextEvenAy[i] += iEvenAy[i];	
			}
		}
	}
	
	public void Play(float iSpeed, params int[] iPic)
	{
		mFrameTime = 1/iSpeed;
		// The timer starts already full, so the first frame appears on the next Update; for
		// example, Play(10, 0,1,2,3) shows four textures 0.1 s apart.
		mWaitTime = mFrameTime;
		int picLength = iPic.Length;
		mPlayPicAY = new int[iPic.Length];
		for(int i=0;i<mPlayPicAY.Length;i++)
		{
			mPlayPicAY[i] = iPic[i];	
		}
		
		
		
		mTextureIndex = 0;
		mRuning = true;
	}
	
	public void SetTexture(int iIndex)
	{
		mMaterial.mainTexture = mPicAy[iIndex];	
		if(mTextEvenAy != null && mTextEvenAy[iIndex] != null)
		{
			mTextEvenAy[iIndex]();
		}
	}
	
	public IEnumerator SetTexture(int iIndex, float iWaitTime)
	{
		yield return new WaitForSeconds(iWaitTime);
		mMaterial.mainTexture = mPicAy[iIndex];	
		if(mTextEvenAy != null && mTextEvenAy[iIndex] != null)
		{
			mTextEvenAy[iIndex]();
		}
	}
	
	public void SetAlpha(byte iAlpha)
	{
		mMaterial.color = new Color32(255,255,255,iAlpha);	
	}
	
	void OnDestory()
	{
		mTextEvenAy = null;
	}
	
}
