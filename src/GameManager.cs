/*
 * Holds game-wide state and saved settings: the maximum and current gate, sound on or off, and the
 * first-guide flag. Start keeps the object across scene loads, stops the screen from sleeping and
 * loads each value from PlayerPrefs when its key exists.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public const string MAX_KEY="LoveMachine_Max";
	public const string SOUND_OPEN = "SoundOpenOrNot";
	public const string GUIDE_FIRST="GuideFirst";
	
	private static GameManager _gMgr=null;
	public static GameManager GetInstance(){
		// Looks the object up by name on every call and creates one named GameManager if none
		// exists, so the next call finds that one.
		GameObject gObj=GameObject.Find("GameManager");
		if(gObj!=null){
			_gMgr=gObj.GetComponent<GameManager>();
		}else{
			GameObject tempObj=new GameObject("GameManager");
			_gMgr=tempObj.AddComponent<GameManager>();
		}
		
		return _gMgr;
	}
	
	public JieDuan jieDuanBig;

	public int maxGateIndex=4095;
	public int curGateIndex;

	public int isSoundOpen=1;
	public int isGuideFirstFinish=0;

	public bool isPreBtnEnable;
	public bool isNextBtnEnable;
	public bool isTest;

	public float fastGameSpeed=10f;


	public int[] resetTimeThresholdList;
	public int resetTimes;
	public bool isLoadGuide;
	public int resetTimesUtilPass;
	public float startWaitTime=18;

	void Start () {
		DontDestroyOnLoad (this.gameObject);
		// If a maximum gate was saved, the current gate starts at it; otherwise both keep their
		// defaults.
		maxGateIndex=4095;
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		if (PlayerPrefs.HasKey (MAX_KEY)) {
			maxGateIndex=PlayerPrefs.GetInt(MAX_KEY);
			curGateIndex=maxGateIndex;
		}
		if(PlayerPrefs.HasKey(SOUND_OPEN)){
			isSoundOpen=PlayerPrefs.GetInt (SOUND_OPEN);
		}
		// A stored 0 mutes the music, the one-shot audio source and the sound effects at start.
		if(isSoundOpen==0){
			GameAudio.sharedInstance.bgm_cur.mute=true;
			GameAudioPlayOnShot.sharedInstance.curAudio.mute=true;
			GameAudioYinXiao.sharedInstance.Mute(true);
		}
		if(PlayerPrefs.HasKey(GUIDE_FIRST)){
			isGuideFirstFinish=PlayerPrefs.GetInt (GUIDE_FIRST);
		}
	}
}
