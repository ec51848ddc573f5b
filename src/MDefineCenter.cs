/*
 * Holds game-wide switches as a single instance that survives scene loads. On Awake it overrides
 * the resolution, quality and achievement values and copies the defaults into
 * RHS_OptionMenuProcess.
 */
using UnityEngine;

public class MDefineCenter : MonoBehaviour {
	//GUI
	public bool mShowTestText;
	public bool mShowFPS;
    
	public int  mDefultResolution;
    public int mDefultQuality = 1;

	//FUNCTION
	public bool mUseAchivement = true;

	//NetService
	public bool mSentLog;

    public bool mNotLuck;


    public bool mUseNorneZo;

    public bool mUseDyMsn;

	private static MDefineCenter sharedInstance;

    public static MDefineCenter Instance()
    {
        // Stays null until Awake has run on an object in the scene.
        return sharedInstance;
    }

    void Awake()
    {
        sharedInstance = this;
        DontDestroyOnLoad(this.gameObject);

        mDefultResolution = 1;

        mUseAchivement = false;

        mDefultQuality = 1;

        RHS_GlobalProcess.g_ModuleVerson = 0;

        RHS_OptionMenuProcess.defultResolution = mDefultResolution;
        RHS_OptionMenuProcess.defultQuality = mDefultQuality;
    }
}
