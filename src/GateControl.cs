/*
 * Runs one puzzle level on a 46 by 43 integer grid, where two extendable arms push hearts, gears
 * and bubbles one cell at a time. Each arm is a node list ending in its hand. InitData fills the
 * grid from the level data, and DrawInit binds scene objects to nodes. HandMove changes grid cells
 * and node lists together, then starts tweens whose finish callback, MoveObjFinish, makes things
 * fall and checks for a loss. Update polls for the win, two touching hearts at rest, and delayed
 * coroutines play the win or loss, save per-level records to PlayerPrefs and reopen input.
 * HandMove with stepNum 0 runs the same rules on copies made by SetCopyData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Cell codes below are the values stored in gridArrray; 0 is an empty cell, and many checks
/// compare against 0 directly instead of SPACE.
/// </summary>
public class GateControl : MonoBehaviour {

	public LoadGate loadGate;
	public string color;
	/// <summary>
	/// Selects which arm HandMove drives, for real and simulated moves alike; only ChooseLeft and
	/// ChooseRight change it, and they act only in the playing phase.
	/// </summary>
	public ChooseState chooseDirValue = ChooseState.LEFT;
	
	/// <summary>
	/// Size of one cell in local units: CalculatePosByArray scales cell offsets by it and every
	/// move shifts by it. HandMove derives its edge limit by exact comparison with 75, 68.2, 62.5
	/// or 57.7, and any other value leaves that limit at 0.
	/// </summary>
	public float ArmWidth = 68f;

	public const int SPACE = 0;
	public const int ARM = 1;
	public const int HAND = 2;
	public const int HEART = 3;
	public const int THORN = 7;
	public const int BUBBLE = 8;
	public const int GEAR = 9;
	public const int OBSTACLE = 10;
	/// <summary>
	/// Cap on the node count of one arm list, hand included; an extension is refused once the list
	/// holds 13 nodes, so an arm has at most 12 segments behind its hand.
	/// </summary>
	private const int ArmMaxLen = 13;
	

	private GameObject objArm;
	private GameObject objArmBent;					
	private GameObject objArmStart;					
	private GameObject objArmStartBent;

	public HandControl handControlLeft;
	
	public HandControl handControlRight;

	public GameObject objHeart_1;

	public GameObject objHeart_2;

	private GameObject objObstacle;		

	/// <summary>
	/// Scene gears tagged with level coordinates; DrawInit finds the entry for each GEAR cell by
	/// comparing posX and posY with the cell index minus offset.
	/// </summary>
	public List<PostionStruct> objGearList;

	public List<PostionStruct> objBubbleList;

	public GameObject objParent;

	public GameObject objYeKongParent;

	public GameObject objZhenTiJianZhuParent;
	
	private GameObject btnPreLesson;
	
	private GameObject btnNextLesson;
	
	public GameObject gridNet;

	/// <summary>
	/// Indexed [x, y] with x from 0 to 45 and y from 0 to 42; y grows downward, so moving UP
	/// decreases y.
	/// </summary>
	public int[,] gridArrray = new int[46,43];

	/// <summary>
	/// SetCopyData refreshes this from gridArrray before each simulated move.
	/// </summary>
	private int[,] tempTestGridArrray = new int[46,43];			// 用于临时记录

	public MoveDir leftStartDir;								// 2方手的初始方向
	
	public MoveDir rightStartDir;	

	/// <summary>
	/// Ordered from the arm's base to its tip; the last node is the hand, and HandMove keeps it
	/// last by removing and re-adding it around each new segment.
	/// </summary>
	public List<NodeStruct> leftArmList;

	public List<NodeStruct> rightArmList;
	
	/// <summary>
	/// Heart nodes in DrawInit's scan order; CheckIsWin reads entries 0 and 1, and MoveObj moves
	/// entries in place.
	/// </summary>
	private List<NodeStruct> starList;

	private List<NodeStruct> gearList;

	private List<NodeStruct> bubbleList;

	/// <summary>
	/// Simulation copies filled by SetCopyData with the same coordinates and directions but null
	/// objects, so simulated moves touch no scene object.
	/// </summary>
	private List<NodeStruct> tempLeftArmList = new List<NodeStruct>();		

	private List<NodeStruct> tempRightArmList = new List<NodeStruct>();				

	private List<NodeStruct> tempStarList = new List<NodeStruct>();		

	private List<NodeStruct> tempGearList = new List<NodeStruct>();

	private List<NodeStruct> tempBubbleList = new List<NodeStruct>();

	public List<Vector2> orderPointList = new List<Vector2>();								// 全局坐标位置列表

	/// <summary>
	/// Set only by WaitToCheckFail; HandMove refuses every move once this or isWin is true.
	/// </summary>
	private bool isLose = false;

	private bool isWin = false;

	/// <summary>
	/// Raised when a heart starts falling and cleared when a WaitToCheckFail coroutine runs;
	/// CheckIsWin reports no win while it is set, and MoveObjFinish reads it to tell whether
	/// anything fell.
	/// </summary>
	public bool isStarMoving = false;

	private int starNum = 0;
	
	private int angelNum = 0;

	/// <summary>
	/// Added to level coordinates to get grid indices, so a level coordinate of -13 maps to index
	/// 0.
	/// </summary>
	private int offset = 13; 

	/// <summary>
	/// Input gate: cleared when a move tween starts, on a win and on a loss, and set again when a
	/// tween finishes or a stage sequence ends; HandReset does nothing while it is false.
	/// </summary>
	public bool isCanClick = false;

	/// <summary>
	/// Retraction in HandMove and pushes in MoveObj both write this one field: a faded segment for
	/// DestroyArmObj or a pushed bubble for the burst broadcast in MoveObjFinish.
	/// </summary>
	private GameObject waitToDestoryObj;													// 等待被销毁的手臂

	public TimeEyeControl timeEyeControl;

	public ChooseAngelaBtnControl chooseAngelaBtnControl;

	/// <summary>
	/// Being static, it keeps its value across the scene reload started by HandReset, which lets
	/// the next Start skip the delayed voice cues.
	/// </summary>
	public static bool isFromReset = false;													// 是否是重置，reset的时候不播任何音效

	public static bool isFromResetAds = false;

	/// <summary>
	/// Set by a real push when a bubble is driven onto a thorn; its cell is then not written, and
	/// MoveObjFinish broadcasts ClickShine to it once and clears the flag.
	/// </summary>
	private bool isBubbleBomb = false;

	/// <summary>
	/// Present only when a hint object was loaded for this level; CaculateScore then scales the
	/// score by the hint's part count and current part index.
	/// </summary>
	private TiShiData tiShiData;

	/// <summary>
	/// Set from testMoveNum when the level is won, then used for the step record and the score.
	/// </summary>
	public int passCurSteps = 0;															// 相关数据

	/// <summary>
	/// Seconds since input was first enabled, counted by PassGameTime once per second until the win
	/// cancels the timer.
	/// </summary>
	public int passCurTime = 0;							

	/// <summary>
	/// Best step and time records for this level, loaded from PlayerPrefs in InitData and lowered
	/// by DoWinStep_1.
	/// </summary>
	public int passMinSteps = 0;														

	public int passMinTime = 0;														

	public int bestScore = 0;

	public int curScore = 0;



	/// <summary>
	/// PlayerPrefs keys built in InitData from the 1-based level number, so each level keeps its
	/// own records.
	/// </summary>
	private string keyName_Step;													
	
	private string keyName_Time;													
	
	private string keyName_ResetTimeUtilPass;													
	
	private string keyName_BestScore;												

	public bool isPopUpFromReset = false;								// 重置页面弹出的引导界面yindao用于标识，是通过点击重置弹出的还是死亡弹出的



	/// <summary>
	/// Seconds between ClickShine broadcasts in WaitToSendMesCycle.
	/// </summary>
	private float shineTimeLen = 2.1f;

	public static JieDuan curJieDuan = JieDuan.ShengLi;

	/// <summary>
	/// While true, a win leaves the step and time records untouched; InitData sets it false.
	/// </summary>
	public bool isPassByGuide = false;



	/// <summary>
	/// 4095 marks that no reset count is stored; CaculateScore treats it as 0 resets.
	/// </summary>
	public int passResetTime = 4095;

	
	/// <summary>
	/// Per-level flags read from PlayerPrefs in InitData; each key is written as 1 when the start,
	/// win or loss sequence finishes.
	/// </summary>
	public int isKanGuoStart = 0;

	public int isKanGuoWin = 0;

	public int isKanGuoLose = 0;

	private string keyName_KanGuoStart;													
	private string keyName_KanGuoWin;													
	private string keyName_KanGuoLose;		

	/// <summary>
	/// Counts hand tweens started by real moves, that is MoveObj calls with isAngel true;
	/// DoWinStep_1 copies it into passCurSteps.
	/// </summary>
	private int testMoveNum = 0;



	/// <summary>
	/// InitData must run here first, because starList is null until it creates it and Update reads
	/// it every other frame.
	/// </summary>
	void Start () {

		loadGate.isStartStage = true;

		InitData();

		// Input stays locked until startWaitTime has passed; that coroutine also creates the time
		// eye that HandMove and the loss checks read.
		StartCoroutine(WaitToOnEnableClick(GameManager.GetInstance().startWaitTime));

		objParent.name = "KongZhi";
		// The back-button component added to objParent gets a reference to this controller.
		BgSmallBtnControl backBtnControl = objParent.AddComponent<BgSmallBtnControl>();
		backBtnControl.gateControl = this;

		// The short delay defers loading the heart effects until after this first frame's setup.
		StartCoroutine(WaitToLoadXingYueZhuan(0.01f));

		// Level index 0 gets a GuideControl and resets the first-guide flag in GameManager.
		if (GameManager.GetInstance().curGateIndex == 0) {
			GameManager.GetInstance ().isGuideFirstFinish = 0;
			GuideControl guideControl = this.gameObject.AddComponent<GuideControl>();
			guideControl.gatecontrol = this;
		}

		playBgm ();


		// HandReset sets isFromReset, so the voice cues at 7 and 10 seconds play only when the
		// level is entered afresh.
		if (!isFromReset) {
			StartCoroutine (WaitToPlaySoundLiangGe (7.0f));
			StartCoroutine(WaitToPlaySoundXingYue(10.0f));
		}
	}

	/// <summary>
	/// Plays one sound effect after the delay; WaitToPlaySoundXingYue below works the same way.
	/// </summary>
	private IEnumerator WaitToPlaySoundLiangGe(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_316);
		StopCoroutine ("WaitToPlaySoundLiangGe");
	}

	private IEnumerator WaitToPlaySoundXingYue(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_315);
		StopCoroutine ("WaitToPlaySoundXingYue");
	}

	/// <summary>
	/// Runs once after the start delay: it ends the start stage, opens input, starts the timer,
	/// creates the time eye and the arm choice button, and enters the playing phase.
	/// </summary>
	private IEnumerator WaitToOnEnableClick(float waitTime) {
		yield return new WaitForSeconds (waitTime);

		loadGate.StageOver ();

		// Marks that the start sequence of this level has been seen.
		PlayerPrefs.SetInt(keyName_KanGuoStart,1);

		isCanClick = true;
		Debug.Log ("可以点击了！！！！！！");

		// A zero start time means the first tick is not delayed, then passCurTime rises once per
		// second.
		InvokeRepeating ("PassGameTime", 0f, 1f);

		// 加载时间眼皮
		GameObject tempObj = Resources.Load("timeEye/ObjTimeEye") as GameObject;
		GameObject objTimeEye = Instantiate(tempObj) as GameObject;
		// The time eye is placed under the parent of the first heart, at its origin.
		objTimeEye.transform.parent =  this.objHeart_1.transform.parent.transform;
		objTimeEye.transform.localPosition = Vector3.zero;
		objTimeEye.transform.localScale = Vector3.one;
		timeEyeControl = objTimeEye.GetComponent<TimeEyeControl>();

		// 加载选择按钮
		GameObject tempObjChoose = Resources.Load("chooseBtn/ObjChooseBtn") as GameObject;
		GameObject objChooseBtn = Instantiate(tempObjChoose) as GameObject;
		objChooseBtn.transform.parent = objParent.transform;
		// Subtracting objParent's own local position cancels its offset so the button sits where
		// objParent's parent places its origin.
		objChooseBtn.transform.localPosition = new Vector3(- objParent.transform.localPosition.x,- objParent.transform.localPosition.y,0);
		objChooseBtn.transform.localScale = Vector3.one;
		chooseAngelaBtnControl = objChooseBtn.GetComponent<ChooseAngelaBtnControl>();
		chooseAngelaBtnControl.gateControl = this;

		// The phase must be YouXiZhong before ChooseLeft, which ignores calls in any other phase;
		// play therefore starts with the left arm selected.
		GameManager.GetInstance ().jieDuanBig = JieDuan.YouXiZhong;
		ChooseLeft ();


		StopCoroutine ("WaitToOnEnableClick");

		// A level hint loads only for levels other than index 0 and only when GameManager asks for
		// it, which also clears the request.
		if (GameManager.GetInstance ().curGateIndex != 0 && GameManager.GetInstance ().isLoadGuide) {
			GameManager.GetInstance ().isLoadGuide = false;
			// The prefab name uses the 1-based level number; level index 2 loads
			// yindao/TiShis/TiShi_3.
			string yinDaoStr = "yindao/TiShis/TiShi_" + (GameManager.GetInstance ().curGateIndex +1 ).ToString ();
			GameObject tempYinDaoDataObj = Resources.Load(yinDaoStr) as GameObject;
			GameObject yinDaoDataObj = Instantiate(tempYinDaoDataObj) as GameObject;
			yinDaoDataObj.transform.parent = objParent.transform;
			yinDaoDataObj.transform.localPosition = Vector3.zero;
			yinDaoDataObj.transform.localScale = Vector3.one;
			
			tiShiData = yinDaoDataObj.GetComponent<TiShiData>();
		}
	}

	// 开始计时
	private void PassGameTime() {
		passCurTime ++;
	}

	// 加载星月爱情转特效
	private IEnumerator WaitToLoadXingYueZhuan(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		{
			// Prefab names end with the level colour; colour h loads winEffect/xingZhuan-h here
			// and winEffect/yueZhuan-h below, each placed on the child named offset of one heart.
			string tempStr = "xingZhuan-" + this.color;
			GameObject tempFanXing = Resources.Load("winEffect/"+tempStr) as GameObject;
			GameObject fanXing = Instantiate(tempFanXing) as GameObject;
			fanXing.transform.parent = objHeart_1.transform.FindChild("offset");
			fanXing.transform.localPosition = Vector3.zero;
			fanXing.transform.localScale = Vector3.one;
		}

		{
			string tempStr = "yueZhuan-" + this.color;
			GameObject tempFanXing = Resources.Load("winEffect/"+tempStr) as GameObject;
			GameObject fanXing = Instantiate(tempFanXing) as GameObject;
			fanXing.transform.parent = objHeart_2.transform.FindChild("offset");
			fanXing.transform.localPosition = Vector3.zero;
			fanXing.transform.localScale = Vector3.one;
		}
		

		StopCoroutine ("WaitToLoadXingYueZhuan");
	}
	
	// 播放BGM
	private void playBgm() {
		
		// Maps the level colour to a track. Colour ch picks one of three, because integer
		// Random.Range excludes its upper bound 3; a colour not listed plays nothing.
		if (this.color == "c") {
			GameAudio.sharedInstance.Play("004");
		}else if (this.color == "ch") {
			string mStr = string.Empty;
			int curRandom = UnityEngine.Random.Range(0,3);
			if (curRandom == 0) {
				mStr = "004";
			}else if (curRandom == 1) {
				mStr = "090";
			}else if (curRandom == 2) {
				mStr = "115";
			}
			GameAudio.sharedInstance.Play(mStr);
		}else if (this.color == "h") {
			GameAudio.sharedInstance.Play("115");
		}else if (this.color == "j") {
			GameAudio.sharedInstance.Play("090");
		}else if (this.color == "l") {
			GameAudio.sharedInstance.Play("118");
		}else if (this.color == "v") {
			GameAudio.sharedInstance.Play("095");
		}else if (this.color == "z") {
			GameAudio.sharedInstance.Play("009");
		}else if (this.color == "hj") {
			GameAudio.sharedInstance.Play("103");
		}
	}

	/// <summary>
	/// The short-circuit order matters: the count check keeps CheckIsWin from indexing an empty
	/// list, and the isWin guard starts the win sequence once even though CheckIsWin keeps
	/// returning true.
	/// </summary>
	void Update () {

		// 判断是否胜利
		if (Time.frameCount % 2 == 0 
		 && starList.Count > 0 
		 && CheckIsWin () 
		 && !isWin) {
			// isWin is set before DoWinStep_1 so the next poll cannot start a second sequence.
			isWin = true;
			DoWinStep_1();
			isCanClick = false;
		}

	}
	
	// 当胜利的时候
	private void DoWinStep_1 () {

		// ShengLiQian makes MoveObjFinish ignore finished tweens and blocks the loss checks while
		// the win lead-in plays.
		GameManager.GetInstance ().jieDuanBig = JieDuan.ShengLiQian;

		StartCoroutine (WaitToDoWinStep_2 (4.0f));

		if (timeEyeControl != null) {
			timeEyeControl.ChangeToDisapear ();
		}
		if (chooseAngelaBtnControl != null) {
			chooseAngelaBtnControl.ChangeToDisapear ();
		}
		
		GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_313);

		// Queued steps are dropped so no further moves run during the win.
		BgSmallBtnControl.GetInstance ().DestoryAllSteps ();

		// 处理成功数据
		CancelInvoke ("PassGameTime");
		if (!isPassByGuide) {
			this.passCurSteps = testMoveNum;
			// A record is written when it improves or when no key exists yet; a first win in 14
			// steps stores 14 even though passMinSteps starts at 0.
			if (passCurSteps < passMinSteps || !PlayerPrefs.HasKey (keyName_Step)) {
				passMinSteps = passCurSteps;
				PlayerPrefs.SetInt(keyName_Step,passMinSteps);
			}
			
			if (passCurTime <  passMinTime || !PlayerPrefs.HasKey (keyName_Time)) {
				this.passMinTime = this.passCurTime;
				PlayerPrefs.SetInt(keyName_Time,passMinTime);
			}
		}
	}

	/// <summary>
	/// Enters the ShengLi phase, starts the win stage, records progress and computes the score;
	/// WaitToDoWinOver later reopens input.
	/// </summary>
	private IEnumerator WaitToDoWinStep_2(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		GameManager.GetInstance ().jieDuanBig = JieDuan.ShengLi;

		this.loadGate.isWinStage = true;

		StartCoroutine(WaitToDoWinOver(18f));

		GameAudio.sharedInstance.Play ("014");

		// Levels up to index 25 update progress when this level is at or beyond the stored
		// maximum, or when the maximum still holds the 4095 marker. The resets counted until this
		// pass are then stored, copied into passResetTime for the score and zeroed.
		if (GameManager.GetInstance ().curGateIndex <= 25) {
			if (GameManager.GetInstance ().curGateIndex >= GameManager.GetInstance ().maxGateIndex || GameManager.GetInstance ().maxGateIndex == 4095) {
				GameManager.GetInstance ().maxGateIndex = GameManager.GetInstance ().curGateIndex;
				PlayerPrefs.SetInt ("LoveMachine_Max", GameManager.GetInstance ().curGateIndex);

				PlayerPrefs.SetInt (keyName_ResetTimeUtilPass, GameManager.GetInstance ().resetTimesUtilPass);
				this.passResetTime = GameManager.GetInstance ().resetTimesUtilPass;
				GameManager.GetInstance ().resetTimesUtilPass = 0;
			}
		}

		// 计算分数最高分数
		curScore = this.CaculateScore ();
		// Only a higher score replaces the stored best score.
		if (curScore > bestScore) {
			bestScore = curScore;
			PlayerPrefs.SetInt(keyName_BestScore,bestScore);
		}


		// Level 0 shows no score panel; other levels show it 16 seconds later, 20 seconds after
		// the win was detected.
		if (GameManager.GetInstance ().curGateIndex != 0) {
			StartCoroutine(WaitToLoadWinScore(16.0f));
		}
	}

	private IEnumerator WaitToLoadWinScore(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		{
			GameObject tempFanXing = Resources.Load("captureScreen/ObjShareScoreLabels_Win") as GameObject;
			GameObject fanXing = Instantiate(tempFanXing) as GameObject;
			fanXing.transform.parent = this.gameObject.transform.parent.transform;
			fanXing.transform.localPosition = Vector3.zero;
			fanXing.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Places the winEffect/fanxing prefab under objYeKongParent after the delay.
	/// </summary>
	private IEnumerator WaitToDoWinEffect(float waitTime) {
		yield return new WaitForSeconds (waitTime);

		GameObject tempFanXing = Resources.Load("winEffect/fanxing") as GameObject;
		GameObject fanXing = Instantiate(tempFanXing) as GameObject;
		fanXing.transform.parent = objYeKongParent.transform;
		fanXing.transform.localPosition = Vector3.zero;
		fanXing.transform.localScale = Vector3.one;
	}

	
	// 胜利结束了
	private IEnumerator WaitToDoWinOver(float waitTime) {
		yield return new WaitForSeconds (waitTime);

		// The next-level button is enabled only below level index 25.
		if (GameManager.GetInstance ().curGateIndex < 25) {
			GameManager.GetInstance ().isNextBtnEnable = true;
		}


		// Input reopens and the win stage ends 18 seconds after the ShengLi phase began.
		isCanClick = true;
		
		this.loadGate.StageOver ();

		PlayerPrefs.SetInt(keyName_KanGuoWin,1);
	}

	// 分数计算方法
	private int CaculateScore() {
		int tempScore = 0;

		// values is this level's reference step count from the time eye, and the reference time is
		// twice that in seconds; both serve as divisors below, so a zero entry would throw.
		int values = this.timeEyeControl.moveStepNums[GameManager.GetInstance ().curGateIndex];
		int minTime = values * 2;

		int passYiBuSetp = values - this.passCurSteps;
		int passYiQieTime = minTime - this.passCurTime;

		// Each step under the reference adds 1000/values points and each step over removes as
		// many, using integer division; with values 10 and 12 steps, 1000 + (-2) * 100 = 800.
		// Negative results are raised to 0.
		int buShuScore = 1000 + passYiBuSetp * (1000/values);
		buShuScore = Mathf.Max (0, buShuScore);
		// Time uses the same rule with a base of 200; with minTime 20 and 25 seconds, 200 + (-5) *
		// 10 = 150, for a total of 950.
		int timeScore = 200 + passYiQieTime * ( 200 / minTime );
		timeScore = Mathf.Max (0, timeScore);
		tempScore = buShuScore + timeScore;

		if (tempScore <= 0) {
			return 0;
		}else {
			// The 4095 marker means no stored reset count and counts as 0 resets.
			if (this.passResetTime == 4095) {
				this.passResetTime = 0;
			}

			// Each reset costs one percent: with 3 resets, 950 * 0.97 = 921.5, truncated to 921.
			tempScore = (int)((100 -this.passResetTime)/100.0f * tempScore);

			if (tiShiData != null) {
				// With a hint loaded, the score keeps the share (guidePartNum - curPartIndex - 1)
				// / guidePartNum; for 4 parts at index 1 that is 2/4, so 921 becomes 460.
				int yinDaoRae = tiShiData.guidePartNum - tiShiData.curPartIndex - 1;
				float yinDaoFen_Bi = (float)(yinDaoRae)/ ((float)(tiShiData.guidePartNum));
				tempScore = (int)((float)(tempScore) * yinDaoFen_Bi);
			}

			// More than 100 resets, or a part index at or past guidePartNum, makes the factor
			// negative, so the result is raised to 0.
			if (tempScore < 0) {
				tempScore = 0;
			}

			return tempScore;
		}
	}

	// 当失败的时候
	public void DoLose() {

		this.loadGate.isLoseStage = true;

		this.isCanClick = false;

		// Input reopens and the loss stage ends 18 seconds later.
		StartCoroutine(WaitToFinishStageLose(18f));
		
		GameManager.GetInstance ().jieDuanBig = JieDuan.ShiBai;

		GameAudio.sharedInstance.Play("012");

		GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_314);

		if (timeEyeControl != null) {
			timeEyeControl.ChangeToDisapear();
		}

		if (chooseAngelaBtnControl != null) {
			chooseAngelaBtnControl.ChangeToDisapear ();
		}

		// 清除保留的步数list
		BgSmallBtnControl.GetInstance ().DestoryAllSteps ();

	}

	// 当失败的时候 2
	private IEnumerator WaitToFinishStageLose(float waitTime) {
		yield return new WaitForSeconds (waitTime);

		this.isCanClick = true;

		this.loadGate.StageOver ();

		PlayerPrefs.SetInt(keyName_KanGuoLose,1);

		Debug.Log ("失败效果结束了，可以点击了");
		// Each finished loss counts as a reset; once resetTimes reaches this level's threshold the
		// guide choice popup opens, marked as coming from a loss.
		GameManager.GetInstance ().resetTimes ++;
		if (GameManager.GetInstance ().resetTimes >= GameManager.GetInstance ().resetTimeThresholdList[GameManager.GetInstance ().curGateIndex]) {
			LoadChooseGuidePopUp ();
			this.isPopUpFromReset = false;
		}
	}

	// 加载可以出现引导界面的弹窗
	private void LoadChooseGuidePopUp() {
		string fenLeiStr = string.Empty;
		// Level index 1 uses its own kts prefab. Otherwise colours c and ch share one prefab, j
		// and hj share another, and any other colour names its own; colour v loads
		// yindao/TiShiPopUp/hts/ObjPopUpGuide-hts-v.
		if (GameManager.GetInstance ().curGateIndex == 1) {
			fenLeiStr = "ObjPopUpGuide-kts-c";
		}else {
			if (this.color == "c" || this.color == "ch") {
				fenLeiStr = "hts/ObjPopUpGuide-hts-c-ch";
			}
			else if(this.color == "j" || this.color == "hj") {
				fenLeiStr = "hts/ObjPopUpGuide-hts-j-hj";
			}else {
				fenLeiStr = "hts/ObjPopUpGuide-hts-"+this.color;
			}
		}

		GameObject tempPopUp = Resources.Load("yindao/TiShiPopUp/"+fenLeiStr) as GameObject;
		GameObject popUp = Instantiate(tempPopUp) as GameObject;
		popUp.transform.parent = this.gameObject.transform.parent.transform; 
		popUp.transform.localPosition = Vector3.zero;
		popUp.transform.localScale = Vector3.one;
	}

	// 加载无广告的界面
	public void LoadNoAdsPopUp (TiShiChoosePopUpConrol tiShiChoose,TiShiJiXuPopUpControl tiShiJiXu) {
		string fenLeiStr = string.Empty;
		if (this.color == "c" || this.color == "ch") {
			fenLeiStr = "wts/ObjPopUpGuide-wts-c-ch";
		}
		else if(this.color == "j" || this.color == "hj") {
			fenLeiStr = "wts/ObjPopUpGuide-wts-j-hj";
		}else {
			fenLeiStr = "wts/ObjPopUpGuide-wts-"+this.color;
		}
		
		GameObject tempPopUp = Resources.Load("yindao/TiShiPopUp/"+fenLeiStr) as GameObject;
		GameObject popUp = Instantiate(tempPopUp) as GameObject;
		popUp.transform.parent = this.gameObject.transform.parent.transform; 
		popUp.transform.localPosition = Vector3.zero;
		popUp.transform.localScale = Vector3.one;

		TiShiNoAdsPopUpControl noAdsP = popUp.GetComponent<TiShiNoAdsPopUpControl>();
		noAdsP.tiShiChooseControl = tiShiChoose;
		noAdsP.tiShiJiXuControl = tiShiJiXu;
	}

	// 用于reset的时候销毁手臂
	private void DestroyForReset() {
		if (leftArmList != null) {
			for (int i = 0; i < leftArmList.Count; i ++) {
				Destroy(leftArmList[i].obj);
			}
		}

		if (rightArmList != null) {
			for (int i = 0; i < rightArmList.Count; i ++) {
				Destroy(rightArmList[i].obj);
			}
		}
	}

	// 初始化数据
	private void InitData () {
		DestroyForReset ();

		leftArmList = new List<NodeStruct> ();
		rightArmList = new List<NodeStruct> ();
		starList = new List<NodeStruct> ();
		gearList = new List<NodeStruct> ();
		bubbleList = new List<NodeStruct>();

		isLose = false;
		isWin = false;
		isStarMoving = false;
		isBubbleBomb = false;
		testMoveNum = 0;

		starNum = 0;
		angelNum = 0;
		tiShiData = null;

		// 相关数据的初始化
		this.isPassByGuide = false;
		this.passCurSteps = 0;
		this.passCurTime = 0;
		this.passResetTime = 4095;
		curScore = 0;


		// 设置全局坐标
		for (int i = 0; i < 46; i++) {
			for (int j = 0; j < 43; j ++) {
				gridArrray[i,j] = SPACE;
			}
		}
		
		// Level data uses coordinates around zero; adding offset turns (-2, 5) into cell [11, 18].
		// Values other than the six listed are ignored, and a coordinate below -13 or past the
		// array bounds throws.
		List<DataStruct> dataList = ReadGameConstantInfo.allDataList [GameManager.GetInstance ().curGateIndex];
		for (int i = 0; i < dataList.Count; i++) {
			DataStruct dataStruct = dataList [i];
			if (dataStruct.value == OBSTACLE) {
				gridArrray[dataStruct.x + offset, dataStruct.y+ offset] = OBSTACLE;
			}else if (dataStruct.value == THORN) {
				gridArrray[dataStruct.x+ offset, dataStruct.y+ offset] = THORN;
			}else if (dataStruct.value == HEART){
				gridArrray[dataStruct.x+ offset, dataStruct.y+ offset] = HEART;
			}else if (dataStruct.value == HAND){
				gridArrray[dataStruct.x+ offset, dataStruct.y+ offset] =HAND;
			}else if (dataStruct.value == GEAR){
				gridArrray[dataStruct.x+ offset, dataStruct.y+ offset] = GEAR;
			}else if (dataStruct.value == BUBBLE){
				gridArrray[dataStruct.x+ offset, dataStruct.y+ offset] = BUBBLE;
			}
		}
		
		// DrawInit reads the grid just filled, so this order is required.
		DrawInit ();


		// 初始化数据
		keyName_Step = "MIN_STEP_" + (GameManager.GetInstance ().curGateIndex + 1).ToString();												//	最小步数key
		keyName_Time = "MIN_TIME_" + (GameManager.GetInstance ().curGateIndex + 1).ToString();
		keyName_ResetTimeUtilPass = "RESET_TIME_PASS_" + (GameManager.GetInstance ().curGateIndex + 1).ToString();
		keyName_BestScore = "BESTSCORE_" + (GameManager.GetInstance ().curGateIndex + 1).ToString();
		
		// A missing key leaves the field as it is; in a freshly loaded scene passMinSteps,
		// passMinTime and bestScore start at 0.
		if (PlayerPrefs.HasKey (keyName_Step)) {
			passMinSteps = PlayerPrefs.GetInt (keyName_Step);
		}
		
		if (PlayerPrefs.HasKey (keyName_Time)) {
			passMinTime = PlayerPrefs.GetInt (keyName_Time);
		}

		// passResetTime was set to the 4095 marker above and is replaced only when a value is
		// stored.
		if (PlayerPrefs.HasKey (keyName_ResetTimeUtilPass)) {
			passResetTime = PlayerPrefs.GetInt (keyName_ResetTimeUtilPass);
		}

		if (PlayerPrefs.HasKey (keyName_BestScore)) {
			bestScore = PlayerPrefs.GetInt (keyName_BestScore);
		}


		keyName_KanGuoStart = "keyName_KanGuoStart_" + (GameManager.GetInstance ().curGateIndex + 1).ToString();
		keyName_KanGuoWin = "keyName_KanGuoWin" + (GameManager.GetInstance ().curGateIndex + 1).ToString();
		keyName_KanGuoLose = "keyName_KanGuoLose" + (GameManager.GetInstance ().curGateIndex + 1).ToString();

		if (PlayerPrefs.HasKey (keyName_KanGuoStart)) {
			isKanGuoStart = PlayerPrefs.GetInt (keyName_KanGuoStart);
		}

		if (PlayerPrefs.HasKey (keyName_KanGuoWin)) {
			isKanGuoWin = PlayerPrefs.GetInt (keyName_KanGuoWin);
		}

		if (PlayerPrefs.HasKey (keyName_KanGuoLose)) {
			isKanGuoLose = PlayerPrefs.GetInt (keyName_KanGuoLose);
		}

	}
	
	// 绘制
	private void DrawInit () {
		// x is scanned in the outer loop and y in the inner one, so the first heart met gets
		// objHeart_1 and any later one objHeart_2. Likewise the first hand becomes the left arm
		// and any later hand the right arm. Obstacles and thorns get no nodes and live only in the
		// grid.
		for (int i = 0; i < 46; i ++) {
			for (int j = 0; j < 43; j ++) {
				GameObject goj = null;
				if (gridArrray[i,j] == OBSTACLE) {
					continue;
				}
				else if (gridArrray[i,j] == THORN) {
					continue;
				}
				else if (gridArrray[i,j] == HEART) {
					// 心
					if (starNum == 0) {
						goj = objHeart_1;
						starNum++;
					}else {
						goj = objHeart_2;
					}

					// Hearts are only activated and keep their scene position, while hands are
					// moved to their cell.
					goj.SetActive (true);
					
					NodeStruct nodeStruct = new NodeStruct();
					nodeStruct.x = i;
					nodeStruct.y = j;
					nodeStruct.dir = MoveDir.UP;
					nodeStruct.obj = goj;
					starList.Add (nodeStruct);
				}
				else if (gridArrray[i,j] == HAND) {
					// 手
					NodeStruct nodeStruct = new NodeStruct();
					nodeStruct.x = i;
					nodeStruct.y = j;
					
					if (angelNum == 0) {
						goj = handControlLeft.gameObject;
						angelNum ++;
						// Each hand node starts with the direction set for that hand in the
						// inspector.
						nodeStruct.dir = leftStartDir;
						nodeStruct.obj = goj;
						leftArmList.Add (nodeStruct);
					}else {
						goj = handControlRight.gameObject;
						nodeStruct.dir = rightStartDir;
						nodeStruct.obj = goj;
						rightArmList.Add (nodeStruct);
					}

					goj.SetActive (true);

					goj.transform.localPosition = CalculatePosByArray (i, j);
				}
				else if (gridArrray[i,j] == GEAR) {
					// Each GEAR cell needs an entry in objGearList with matching level
					// coordinates, otherwise pp stays null and the next line throws; bubbles below
					// follow the same rule with objBubbleList.
					PostionStruct pp = null;
					for (int k = 0; k < objGearList.Count; k++) {
						if (objGearList[k].posX == (i - offset) && objGearList[k].posY == (j - offset)) {
							pp = objGearList[k];
							break;
						}
					}

					goj = pp.gameObject;

					goj.SetActive (true);

					NodeStruct nodeStruct = new NodeStruct();
					nodeStruct.x = i;
					nodeStruct.y = j;
					nodeStruct.dir = MoveDir.UP;
					nodeStruct.obj = goj;
					gearList.Add (nodeStruct);
				}
				else if (gridArrray[i,j] == BUBBLE) {
					PostionStruct pp = null;
					for (int k = 0; k < objBubbleList.Count; k++) {
						if (objBubbleList[k].posX == (i - offset) && objBubbleList[k].posY == (j - offset)) {
							pp = objBubbleList[k];
							break;
						}
					}

					goj = pp.gameObject;

					goj.SetActive (true);

					NodeStruct nodeStruct = new NodeStruct();
					nodeStruct.x = i;
					nodeStruct.y = j;
					nodeStruct.dir = MoveDir.UP;
					nodeStruct.obj = goj;
					bubbleList.Add (nodeStruct);
				}
			}			
		}
	}
	
	// 根据数组计算出位置
	public Vector3 CalculatePosByArray(int i, int j) {
		// Cell [22, 21] maps to the origin, with x growing right and y growing down; both branches
		// reduce to (ArmWidth * (i - 22), ArmWidth * (21 - j)). With ArmWidth 68, cell [24, 19]
		// gives (136, 136).
		float posX = 0;
		float posY = 0;

		// 计算出位置
		if (i >= 22) {
			posX = ArmWidth * (i-22);
		}else {
			posX = -ArmWidth * (22-i);
		}

		if (j >= 21) {
			posY = - ArmWidth * (j - 21);
		}else {
			posY =  ArmWidth * (21 - j);
		}
		
		Vector3 vector = new Vector3(posX,posY,0);
		return vector;
	}
	
	// 手臂转向
	private void SetObjDir (GameObject obj, MoveDir dir) {

		// Simulated nodes carry null objects, so this makes the call do nothing for them.
		if (obj == null) {
			return;
		}
		// Horizontal moves flip the hand 180 degrees about Y: the left hand is unrotated when
		// facing right and the right hand is unrotated when facing left. Vertical moves keep the
		// rotation and only tell HandControl the new direction.
		if (dir == MoveDir.LEFT) {
			HandControl hand = obj.GetComponent<HandControl>();
			if (hand.isLeft) {
				obj.transform.localEulerAngles = new Vector3(0,180,0);
			}else {
				obj.transform.localEulerAngles = new Vector3(0,0,0);;
			}
			hand.SetHandDir (dir);
		}else if (dir == MoveDir.RIGHT) {
			HandControl hand = obj.GetComponent<HandControl>();
			if (hand.isLeft) {
				obj.transform.localEulerAngles = new Vector3(0,0,0);
			}else {
				obj.transform.localEulerAngles = new Vector3(0,180,0);
			}
			hand.SetHandDir (dir);
		}else if (dir == MoveDir.UP) {
			HandControl hand = obj.GetComponent<HandControl>();
			hand.SetHandDir (dir);
		}
		else if (dir == MoveDir.DOWN) {
			HandControl hand = obj.GetComponent<HandControl>();
			hand.SetHandDir (dir);
		}
	}

	// 移动物体 x,y表示转开始时的index 
	private void MoveObj (int nodeType ,int x, int y, MoveDir dir, bool isBomb, int stepNum) {
		// The caller has already rejected OBSTACLE, THORN, ARM and HAND cells, so nodeType is
		// HEART, GEAR or BUBBLE here and a list is always picked; stepNum 0 selects the simulation
		// list and grid.
		NodeStruct pp = null;
		List<NodeStruct> tempList = null;
		// 计算新坐标位置
		if (nodeType == HEART) {
			if (stepNum != 0) {
				tempList = starList;
			}else {
				tempList = tempStarList;
			}

		}else if (nodeType == GEAR) {
			if (stepNum != 0) {
				tempList = gearList;
			}else {
				tempList = tempGearList;
			}
		}else if (nodeType == BUBBLE) {
			if (stepNum != 0) {
				tempList = bubbleList;
			}else {
				tempList = tempBubbleList;
			}
		}

		// The pushed node is found by its current cell; NodeStruct is a class, since it is
		// assigned null, so the changes below update the list entry itself.
		for (int i = 0; i < tempList.Count; i ++) {
			if (tempList[i].x == x && tempList[i].y == y) {
				pp = tempList[i];
				break;
			}
		}

		Vector3 move = Vector3.zero;
		// Moving UP decreases y and DOWN increases it, matching CalculatePosByArray's downward y.
		if (dir == MoveDir.UP) {
			pp.y --;
			move = new Vector3(0,ArmWidth,0);
		}else if (dir == MoveDir.DOWN) {
			pp.y ++;
			move = new Vector3(0,-ArmWidth,0);
		}else if (dir == MoveDir.LEFT) {
			pp.x --;
			move = new Vector3(-ArmWidth,0,0);
		}else if (dir == MoveDir.RIGHT) {
			pp.x ++;
			move = new Vector3(ArmWidth,0,0);
		}

		// Only the new cell is written here; HandMove overwrites the old one with HAND right
		// after. A bursting bubble leaves the THORN code in its target cell, although its node
		// still moves there.
		if (stepNum != 0) {
			this.isBubbleBomb = isBomb;
			// The pushed object's tween also calls MoveObjFinish, which reaches a bursting bubble
			// through waitToDestoryObj.
			this.waitToDestoryObj = pp.obj;
			this.MoveObj(pp.obj, move, false);
			if (isBubbleBomb) {
			}else {
				gridArrray[pp.x,pp.y] = nodeType;
			}
		}else {
			tempTestGridArrray[pp.x, pp.y] = nodeType;
		}
	}
	
	// 计算新增的心向下移动
	private void CheckStarDown () {
		// 星星移动
		for (int i = 0; i < starList.Count; i ++) {
			NodeStruct nodeStruct = starList[i];

			// A heart falls while the cell below is SPACE or THORN, clearing each cell it leaves,
			// and stops at row 35. A heart at y 20 with empty cells at 21 and 22 and an obstacle
			// at 23 ends at y 22 with moveNum 2.
			int moveNum = 0;
			if (nodeStruct.y >= 35) {
				return;
			}
			while (gridArrray[nodeStruct.x, nodeStruct.y + 1] == SPACE || gridArrray[nodeStruct.x, nodeStruct.y + 1] == THORN) {
				gridArrray[nodeStruct.x, nodeStruct.y] = SPACE;
				moveNum ++;
				nodeStruct.y ++;
				if (nodeStruct.y >= 35) {
					break;
				}
			}
			
			if (moveNum == 0) {
				// 没有运动过
				continue;
			}

			// A heart landing on a thorn leaves the THORN code in place, so WaitToCheckFail can
			// detect it.
			if (gridArrray[nodeStruct.x, nodeStruct.y] == SPACE) {
				gridArrray[nodeStruct.x, nodeStruct.y] = HEART;
			}

			Vector3 to = nodeStruct.obj.transform.localPosition + new Vector3(0,-moveNum * ArmWidth, 0);
			float tweenTarTime = 0;
			// Time per cell falls with distance: one cell takes 0.5 s, two to five take 0.3 s each
			// (four cells, 1.2 s) and more take 0.1 s each (eight cells, 0.8 s).
			if (moveNum == 1) {
				tweenTarTime = 0.5f;
			}else if (moveNum <= 5) {
				tweenTarTime = 0.3f; 
			}else {
				tweenTarTime = 0.1f;
			}

			TweenPosition tp = UITweener.Begin<TweenPosition>(nodeStruct.obj, tweenTarTime * moveNum);
			
			tp.animationCurve = this.loadGate.tweenMoBan.animationCurve;
			tp.from = nodeStruct.obj.transform.localPosition;
			tp.to = to;

			// Each falling heart raises isStarMoving and schedules its own check for when its
			// tween ends.
			this.isStarMoving = true;
			StartCoroutine(WaitToCheckFail(tweenTarTime * moveNum));
		}


		// 齿轮移动
		for (int i = 0; i < gearList.Count; i ++) {
			NodeStruct nodeStruct = gearList[i];
			
			int moveNum = 0;
			if (nodeStruct.y >= 35) {
				return;
			}
			while (gridArrray[nodeStruct.x, nodeStruct.y + 1] == SPACE || gridArrray[nodeStruct.x, nodeStruct.y + 1] == THORN) {
				gridArrray[nodeStruct.x, nodeStruct.y] = SPACE;
				moveNum ++;
				nodeStruct.y ++;
				if (nodeStruct.y >= 35) {
					break;
				}
			}
			
			if (moveNum == 0) {
				// 没有运动过
				continue;
			}

			gridArrray[nodeStruct.x, nodeStruct.y] = GEAR;
			
			Vector3 to = nodeStruct.obj.transform.localPosition + new Vector3(0,-moveNum * ArmWidth, 0);
			float tweenTarTime = 0;
			if (moveNum == 1) {
				tweenTarTime = 0.5f;
			}else if (moveNum <= 5) {
				tweenTarTime = 0.3f; 
			}else {
				tweenTarTime = 0.1f;
			}
			
			TweenPosition tp = UITweener.Begin<TweenPosition>(nodeStruct.obj, tweenTarTime * moveNum);
			
			tp.animationCurve = this.loadGate.tweenMoBan.animationCurve;
			tp.from = nodeStruct.obj.transform.localPosition;
			tp.to = to;
		}
	}

	// 移动完成后并且下降完成后 检查
	private IEnumerator WaitToCheckFail(float waitTime) {
		yield return new WaitForSeconds (waitTime);

		// The flag is shared by both hearts, so the first check to run clears it.
		this.isStarMoving = false;

		// 移动完成后发现有一个桔子是失败的那么就失败
		int i = 0;
		// A heart on or below row 35, or resting on a thorn cell, loses the level.
		while (i < starList.Count) {
			NodeStruct curStar = starList[i];
			if ( curStar.y >= 35 || (gridArrray [curStar.x, curStar.y] == THORN)) {
				isLose = true;
				break;
			}
			i ++;
		}


		// Each falling heart runs this check; only the first to find the loss plays it.
		if (isLose && GameManager.GetInstance ().jieDuanBig != JieDuan.ShiBai) {
			DoLose();
		}


		// The out-of-steps check runs 1.5 s later, so a win detected in the meantime moves the
		// phase to ShengLiQian and suppresses it.
		StartCoroutine(WaitToCheckNoMoveFail(1.5f));
	}

	// 检查是否早就没法动弹了
	private IEnumerator WaitToCheckNoMoveFail(float waitTime) {
		yield return new WaitForSeconds (waitTime);

		// Loses only when no steps remain and neither a win nor a loss is already under way.
		if (timeEyeControl.curHaveStepNum == 0 && GameManager.GetInstance ().jieDuanBig != JieDuan.ShengLiQian && GameManager.GetInstance ().jieDuanBig != JieDuan.ShengLi && GameManager.GetInstance ().jieDuanBig != JieDuan.ShiBai) {
			DoLose();
		}
	}

	/// <summary>
	/// Needs two hearts in starList, since it reads entries 0 and 1. They must share a column one
	/// row apart or a row one column apart, no heart may be falling, and each must rest on a
	/// non-empty cell. Hearts at [20, 30] and [21, 30] with obstacles at [20, 31] and [21, 31] win.
	/// </summary>
	private bool CheckIsWin () {
		bool isNextTo = false;

		if (starList[0].x == starList[1].x) {
			if (Mathf.Abs(starList[0].y - starList[1].y) == 1) {
				isNextTo = true;
			}
		}
		else if (starList[0].y == starList[1].y) {
			if (Mathf.Abs(starList[0].x - starList[1].x) == 1) {
				isNextTo = true;
			}
		}

		if (isNextTo
		 && !this.isStarMoving 
		 && gridArrray[starList[0].x,starList[0].y+1] != 0 
		 && gridArrray[starList[1].x,starList[1].y+1] != 0) {
			return true;
		}

		return false;
	}

	// 移动某个物体
	private void MoveObj (GameObject obj, Vector3 toPos, bool isAngel) {

		if (obj == null) {
			return;
		}

		isCanClick = false;

		float thane = 0.5f;																			// "执行动画时间"
		float delea = 0.5f;																			// "延迟执行时间"
		// While queued steps replay, every step after the first starts without the 0.5 s delay;
		// the duration stays 0.5 s either way.
		if (BgSmallBtnControl.GetInstance ().isBeginMove) {
			thane = 0.5f;
			if (!BgSmallBtnControl.GetInstance().isFirstStep) {
				delea = 0.0f;
			}
		}

		// If an earlier tween exists on this object, the object first jumps to that tween's end
		// point, so a new move starts from its proper cell and not from partway.
		TweenPosition tpp = obj.GetComponent<TweenPosition> ();
		if (tpp != null) {
			obj.transform.localPosition = tpp.to;
		}
		TweenPosition tp = UITweener.Begin<TweenPosition>(obj, thane);
		
		tp.from = obj.transform.localPosition;
		tp.to = tp.from + toPos;
		tp.delay = delea;
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "MoveObjFinish";

		// isAngel marks the hand's own move: it counts the step and takes one step off the counter
		// 0.1 s before the tween ends, 0.9 s after the call with the delay or 0.4 s without it.
		if (isAngel) {
			testMoveNum = testMoveNum + 1;
			Debug.Log ("你已经走了**************\u3000" + testMoveNum.ToString () + " 步了！");

			StartCoroutine(WaitToReduceSteps(delea + thane - 0.1f));
			if (BgSmallBtnControl.GetInstance().isBeginMove) {
				if (BgSmallBtnControl.GetInstance().isFirstStep) {
					// The first replayed step starts the repeating ClickShine broadcast; a move
					// made directly broadcasts it once.
					StartCoroutine (WaitToSendMesCycle (0f));
					GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_311);
				}else {

				}
			}else {
				objZhenTiJianZhuParent.BroadcastMessage("ClickShine","aa");
				GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_310);
			}
		}else {
			if (BgSmallBtnControl.GetInstance().isBeginMove) {
				if (BgSmallBtnControl.GetInstance().isFirstStep) {
					GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_312);
				}else {

				}
			}else {
				GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_312);
			}
		}
	}

	// 减少相应的步数
	private IEnumerator WaitToReduceSteps(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		// Takes one step off the time eye's counter, which HandMove and the loss checks read as
		// curHaveStepNum.
		timeEyeControl.StepShow (-1);
	}
	
	// 发送消息
	private IEnumerator WaitToSendMes(float waitTime) {
		yield return new WaitForSeconds (waitTime);
	}
	
	/// <summary>
	/// Rebroadcasts ClickShine every shineTimeLen seconds, 2.1 by default, by starting a new copy
	/// of itself. The chain ends once a win or loss phase begins, or once the step queue is empty
	/// and input is open again.
	/// </summary>
	private IEnumerator WaitToSendMesCycle(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		
		if (GameManager.GetInstance ().jieDuanBig == JieDuan.ShengLiQian ||GameManager.GetInstance ().jieDuanBig == JieDuan.ShengLi || GameManager.GetInstance ().jieDuanBig == JieDuan.ShiBai) {
			StopCoroutine ("WaitToSendMesCycle");
		}else {
			
			if (BgSmallBtnControl.GetInstance ().objStepList.Count == 0 && isCanClick == true) {
				StopCoroutine ("WaitToSendMesCycle");
			}else {
				// 发送消息
				objZhenTiJianZhuParent.BroadcastMessage("ClickShine","aa");
				
				StartCoroutine(WaitToSendMesCycle(shineTimeLen));
			}
		}
	}
	
	// MoveObj 结束触发
	private void MoveObjFinish () {

		// Ignored during pre-win so input stays locked and no fall or loss is triggered while the
		// win sequence plays, and after a loss, so the hand and push tweens of one move lose once.
		if (GameManager.GetInstance().jieDuanBig == JieDuan.ShengLiQian || GameManager.GetInstance().jieDuanBig == JieDuan.ShiBai) {
			return;
		}

		// Runs once per finished position tween, so a push, which tweens both the hand and the
		// pushed object, comes through here twice.
		isCanClick = true;

		CheckStarDown ();

		// If no heart is falling and no steps remain, the player cannot move and loses at once;
		// when a heart falls, the loss checks wait for the fall instead.
		if (!this.isStarMoving) {
			// 没有移动过了！！！

			if (timeEyeControl.curHaveStepNum == 0) {
				// 失去了移动的机会！！！
				DoLose();
			}
			
		}

		// The burst is signalled only after the push tween ends, and the flag is cleared so it
		// fires once.
		if (this.isBubbleBomb) {
			this.isBubbleBomb = false;
			waitToDestoryObj.BroadcastMessage("ClickShine","aa");
		}
	}

	// 手臂缩回完成后，删除手臂的实体
	private void DestroyArmObj () {
		// Destroys whatever waitToDestoryObj holds when the fade ends.
		Destroy(waitToDestoryObj);
	}

	// 控制手的移动
	public bool HandMove(MoveDir moveDir, int stepNum = 1) {
		// stepNum 如果为0则表示为假设的情况，没有动画

		if (isLose || isWin) {
			return false;
		}

		bool isLeftHand = false;
		if (chooseDirValue == ChooseState.LEFT) {
			isLeftHand = true;
		}
		
		// Real moves edit gridArrray and the live lists; simulated ones edit the copies made by
		// SetCopyData.
		int[,] tempGridArrray = null;
		if (stepNum != 0) {
			tempGridArrray = gridArrray;			// 表示真正操作
		}else {
			tempGridArrray = tempTestGridArrray;	// 表示测试
		}

		// time eye
		if (timeEyeControl != null && timeEyeControl.curHaveStepNum == 0) {
			return false;
		}

		List<NodeStruct> list = null;
		if (isLeftHand) {
			if (stepNum != 0 ) {
				list = leftArmList;
			}else {
				list = tempLeftArmList;
			}
		}else {
			if (stepNum != 0) {
				list = rightArmList;
			}else {
				list = tempRightArmList;
			}
		}


		// Sets how long a removed segment takes to fade, halved while queued steps replay.
		float tweenTarTime = 0.8f;
		if (BgSmallBtnControl.GetInstance().isBeginMove) {
			tweenTarTime = 0.4f;
		}
		
		// 计算界限数
		int jiange = 0;
		// Each edge lies half of jiange away from the centre cell [22, 21], rounded down. With
		// ArmWidth 68.2, jiange 11 gives 5, so the hand stops at x 17 and 27, at y 26 going down
		// and at y 14 going up (two rows further). ArmWidth 75 reuses the OBSTACLE constant as 10.
		if (ArmWidth == 75) {
			jiange = OBSTACLE;
		}else if (ArmWidth == 68.2f) {
			jiange = 11;
		}else if (ArmWidth == 62.5f) {
			jiange = 12;
		}else if (ArmWidth == 57.7f) {
			jiange = 13;
		}


		// The hand is the last node of the selected arm.
		NodeStruct handNode = list [list.Count - 1];
		
		switch (moveDir) {
			case MoveDir.UP:
				if (handNode.dir == MoveDir.DOWN && list.Count > 1) {		// 收缩
					
					// Moving against the hand's facing pulls it back one cell onto the last
					// segment: the hand's cell is cleared, the hand takes that segment's
					// direction, and the segment leaves the list and, in a real move, fades and is
					// destroyed.
					tempGridArrray[handNode.x, handNode.y] = SPACE;
					
					NodeStruct preNode = list [list.Count - 2];
					
					MoveObj(handNode.obj, new Vector3(0,ArmWidth,0), true);

					SetObjDir (handNode.obj, MoveDir.UP);

					handNode.dir = preNode.dir;
					
					handNode.y --;
					
					// DestroyArmObj, called when the fade ends, destroys the segment stored here.
					if (stepNum != 0) {
						waitToDestoryObj = preNode.obj;
						TweenAlpha ta = UITweener.Begin<TweenAlpha>(preNode.obj, tweenTarTime);
						ta.from = 1;
						ta.to = 0;
						ta.eventReceiver = this.gameObject;
						ta.callWhenFinished = "DestroyArmObj";
					}

					list.Remove(preNode);

					if (stepNum != 0) {
						if (isLeftHand) {
							handControlLeft.animator.SetBool("isXingJin",false);
							handControlLeft.animator.SetTrigger("KongTui");
						}else {
							handControlRight.animator.SetBool("isXingJin",false);
							handControlRight.animator.SetTrigger("KongTui");
						}
					}


				}else {

					// Extension is refused in this order: the arm already has 13 nodes, the hand
					// is on the edge row, or the next cell holds an obstacle, thorn, arm or hand.
					if (list.Count >= ArmMaxLen) {
						Debug.Log ("已达最大长度");
						return false;
					}
					
					if (handNode.y == (21-jiange/2-2)) {
						Debug.Log ("到边界了！！！！");
						return false;
					}
					
					if (tempGridArrray[handNode.x, handNode.y-1] == OBSTACLE
					    || tempGridArrray[handNode.x, handNode.y-1] == THORN
					    || tempGridArrray[handNode.x, handNode.y-1] == ARM
					    || tempGridArrray[handNode.x, handNode.y-1] == HAND
					    ) {
						Debug.Log ("空手被挡住了!");
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("KongTui");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("KongTui");
							}
						}
						return false;
					}
					
					// Any other non-empty cell holds a heart, gear or bubble to push. It moves
					// only if the cell beyond is empty, except that a bubble may also move onto a
					// thorn, which bursts it.
					if (tempGridArrray[handNode.x, handNode.y-1] != 0) {
						// 被动物体同样需要移动
						bool isBomb = false;
						if (tempGridArrray[handNode.x, handNode.y-1] == BUBBLE) {
							if (tempGridArrray[handNode.x, handNode.y-2] == THORN) {
								isBomb = true;
							}else if (tempGridArrray[handNode.x, handNode.y-2] != 0) {
								Debug.Log ("被两个东西挡住了！");
								return false;
							}
						}else {
							if (tempGridArrray[handNode.x, handNode.y-2] != 0) {
								Debug.Log ("被两个东西挡住了！");
								return false;
							}
						}

						// The pushed object moves before the hand, so its cell is already vacated
						// when the hand claims it.
						MoveObj(tempGridArrray[handNode.x, handNode.y-1], handNode.x, handNode.y-1, MoveDir.UP, isBomb, stepNum);

						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("TuiDong");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("TuiDong");
							}
						}
					}else {
						// 就是个空气啦
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("KongTui");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("KongTui");
							}
						}
					}
					
					MoveObj(handNode.obj, new Vector3(0,ArmWidth,0), true);
					
					SetObjDir (handNode.obj, MoveDir.UP);

					// Only real moves create a segment object; simulated segments keep null. The
					// segment fills the cell the hand leaves: straight when the hand's old facing
					// is vertical, bent otherwise, and the Start variant when the list held only
					// the hand.
					GameObject newGameObj = null;
					if (stepNum != 0) {
						GameObject tempObj = null;
						if (handNode.dir == MoveDir.UP || handNode.dir == MoveDir.DOWN) {
							if (list.Count == 1) {
								tempObj = Resources.Load("weiji/objArmStart") as GameObject;
							}else {
								tempObj = Resources.Load("weiji/objArm") as GameObject;
							}
						}else if (handNode.dir == MoveDir.LEFT || handNode.dir == MoveDir.RIGHT) {
							if (list.Count == 1) {
								tempObj = Resources.Load("weiji/objArmStartBent") as GameObject;
							}else {
								tempObj = Resources.Load("weiji/objArmBent") as GameObject;
							}
						}

						newGameObj = Instantiate (tempObj) as GameObject;
						newGameObj.SetActive (true);
						newGameObj.transform.parent = objParent.transform;
						newGameObj.transform.localScale = Vector3.one;
						newGameObj.transform.localPosition = CalculatePosByArray (handNode.x, handNode.y);
						
						// The segment is rotated from the hand's old facing, before that facing is
						// updated below.
						if (handNode.dir == MoveDir.UP) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
						} else if (handNode.dir == MoveDir.DOWN) {
							newGameObj.transform.localEulerAngles = new Vector3 (180, 0, 0);
						} else if (handNode.dir == MoveDir.LEFT) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
						} else if (handNode.dir == MoveDir.RIGHT) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 180, 0);
						}
					}
					
					NodeStruct newNode = new NodeStruct ();
					
					newNode.x = handNode.x;
					newNode.y = handNode.y;
					newNode.dir = handNode.dir;
					newNode.obj = newGameObj;
					
					// Removing and re-adding the hand keeps it last, with the new segment just
					// before it.
					list.Remove (handNode);
					list.Add (newNode);
					list.Add (handNode);
					
					handNode.y -= 1;
					handNode.dir = MoveDir.UP;
					
					// The new hand cell becomes HAND, overwriting a pushed object's old code, and
					// the cell left behind becomes ARM.
					tempGridArrray[handNode.x, handNode.y] = HAND;
					tempGridArrray[handNode.x, handNode.y + 1] = ARM;
					
				}
				break;
			case MoveDir.DOWN:
				handNode = list [list.Count - 1];
				// Mirrors the UP case: retraction applies when the hand faces UP, and extension
				// moves along +y.
				if (handNode.dir == MoveDir.UP && list.Count > 1) {				// 收缩
					
					tempGridArrray[handNode.x, handNode.y] = SPACE;
					
					NodeStruct preNode = list [list.Count - 2];
					
					MoveObj(handNode.obj, new Vector3(0,-ArmWidth,0), true);
					
					SetObjDir (handNode.obj, MoveDir.DOWN);
					
					handNode.dir = preNode.dir;
					
					if (stepNum != 0) {
						waitToDestoryObj = preNode.obj;
						TweenAlpha ta = UITweener.Begin<TweenAlpha>(preNode.obj, tweenTarTime);
						ta.from = 1;
						ta.to = 0;
						ta.eventReceiver = this.gameObject;
						ta.callWhenFinished = "DestroyArmObj";
					}
					
					list.Remove(preNode);
					
					handNode.y ++;
					
					if (stepNum != 0) {
						if (isLeftHand) {
							handControlLeft.animator.SetBool("isXingJin",false);
							handControlLeft.animator.SetTrigger("KongTui");
						}else {
							handControlRight.animator.SetBool("isXingJin", false);
							handControlRight.animator.SetTrigger("KongTui");
						}
					}
				}else {

					if (list.Count >= ArmMaxLen) {
						Debug.Log ("已达最大长度");
						return false;
					}
					
					// Going down, the edge row is 21 plus half of jiange, rounded down.
					if (handNode.y == (21 +jiange/2)) {
						Debug.Log ("到边界了！！！！");
						return false;
					}
					
					if (tempGridArrray[handNode.x, handNode.y+1] == OBSTACLE
					    || tempGridArrray[handNode.x, handNode.y+1] == THORN
					    || tempGridArrray[handNode.x, handNode.y+1] == ARM
					    || tempGridArrray[handNode.x, handNode.y+1] == HAND
					    ) {
						Debug.Log ("空手被挡住了!");
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("KongTui");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("KongTui");
							}
						}
						return false;
					}
					
					if (tempGridArrray[handNode.x, handNode.y+1] != 0) {
						// 被动物体同样需要移动
						bool isBomb = false;
						if (tempGridArrray[handNode.x, handNode.y+1] == BUBBLE) {
							if (tempGridArrray[handNode.x, handNode.y+2] == THORN) {
								isBomb = true;
							}else if (tempGridArrray[handNode.x, handNode.y+2] != 0){
								Debug.Log ("被两个东西挡住了！");
								return false;
							}
						}else {
							if (tempGridArrray[handNode.x, handNode.y+2] != 0) {
								Debug.Log ("被两个东西挡住了！");
								return false;
							}
						}
						
						MoveObj(tempGridArrray[handNode.x, handNode.y+1], handNode.x, handNode.y+1, MoveDir.DOWN, isBomb, stepNum);
						
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("TuiDong");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("TuiDong");
							}
						}
					}else {
						// 就是个空气啦
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("KongTui");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("KongTui");
							}
						}
					}
					
					MoveObj(handNode.obj, new Vector3(0,-ArmWidth,0), true);
					
					SetObjDir (handNode.obj, MoveDir.DOWN);

					GameObject newGameObj = null;
					if (stepNum != 0) {
						GameObject tempObj = null;
						if (handNode.dir == MoveDir.UP || handNode.dir == MoveDir.DOWN) {
							if (list.Count == 1) {
								tempObj = Resources.Load("weiji/objArmStart") as GameObject;
							}else {
								tempObj = Resources.Load("weiji/objArm") as GameObject;
							}
						}else if (handNode.dir == MoveDir.LEFT || handNode.dir == MoveDir.RIGHT) {
							if (list.Count == 1) {
								tempObj = Resources.Load("weiji/objArmStartBent") as GameObject;
							}else {
								tempObj = Resources.Load("weiji/objArmBent") as GameObject;
							}
						}
						newGameObj = Instantiate (tempObj) as GameObject;
						newGameObj.SetActive (true);
						newGameObj.transform.parent = objParent.transform;
						newGameObj.transform.localScale = Vector3.one;
						newGameObj.transform.localPosition = CalculatePosByArray (handNode.x, handNode.y);
						
						// Segments laid while moving down use their own rotations for each old
						// facing of the hand.
						if (handNode.dir == MoveDir.UP) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
						}
						
						if (handNode.dir == MoveDir.DOWN) {
							newGameObj.transform.localEulerAngles = new Vector3 (180, 0, 0);
						}else if (handNode.dir == MoveDir.LEFT) {
							newGameObj.transform.localEulerAngles = new Vector3 (180, 0, 0);
						} else if (handNode.dir == MoveDir.RIGHT) {
							newGameObj.transform.localEulerAngles = new Vector3 (180, 180, 0);
						}
					}
					
					NodeStruct newNode = new NodeStruct ();
					
					newNode.x = handNode.x;
					newNode.y = handNode.y;
					newNode.dir = handNode.dir;
					newNode.obj = newGameObj;
					
					list.Remove (handNode);
					list.Add (newNode);
					list.Add (handNode);
					
					handNode.y += 1;
					handNode.dir = MoveDir.DOWN;
					
					tempGridArrray[handNode.x, handNode.y] = HAND;
					tempGridArrray[handNode.x, handNode.y-1] = ARM;
					
					
				}
				
				break;
			
			case MoveDir.LEFT:
				handNode = list [list.Count - 1];
				// Mirrors the vertical cases along x: retraction applies when the hand faces
				// RIGHT.
				if (handNode.dir == MoveDir.RIGHT && list.Count > 1) {			// 收缩

					tempGridArrray[handNode.x, handNode.y] = SPACE;
					
					NodeStruct preNode = list [list.Count - 2];
					
					MoveObj(handNode.obj, new Vector3(-ArmWidth,0,0), true);

					
					SetObjDir (handNode.obj, MoveDir.LEFT);
					
					handNode.dir = preNode.dir;
					
					if (stepNum != 0) {
						waitToDestoryObj = preNode.obj;
						TweenAlpha ta = UITweener.Begin<TweenAlpha>(preNode.obj, tweenTarTime);
						ta.from = 1;
						ta.to = 0;
						ta.eventReceiver = this.gameObject;
						ta.callWhenFinished = "DestroyArmObj";
					}
					
					list.Remove(preNode);
					
					handNode.x --;
					
					if (stepNum != 0) {
						if (isLeftHand) {
							handControlLeft.animator.SetBool("isXingJin",false);
							handControlLeft.animator.SetTrigger("KongTui");
						}else {
							handControlRight.animator.SetBool("isXingJin",false);
							handControlRight.animator.SetTrigger("KongTui");
						}
					}
				}else {

					if (list.Count >= ArmMaxLen) {
						Debug.Log ("已达最大长度");
						return false;
					}
					
					// Going left, the edge column is 22 minus half of jiange, rounded down.
					if (handNode.x == (22- jiange/2)) {
						Debug.Log ("到边界了！！！！");
						return false;
					}
					
					if (tempGridArrray[handNode.x - 1, handNode.y] == OBSTACLE
					    || tempGridArrray[handNode.x - 1, handNode.y] == THORN
					    || tempGridArrray[handNode.x - 1, handNode.y] == ARM
					    || tempGridArrray[handNode.x - 1, handNode.y] == HAND
					    ) {
						Debug.Log ("空手被挡住了!");
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("KongTui");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("KongTui");
							}
						}
						return false;
					}
					
					if (tempGridArrray[handNode.x - 1, handNode.y] != 0) {
						// 被动物体同样需要移动
						bool isBomb = false;
						if (tempGridArrray[handNode.x - 1, handNode.y] == BUBBLE) {
							if (tempGridArrray[handNode.x - 2, handNode.y] == THORN) {
								isBomb = true;
							}else if (tempGridArrray[handNode.x - 2, handNode.y] != 0){
								Debug.Log ("被两个东西挡住了！");
								return false;
							}
						}else {
							if (tempGridArrray[handNode.x - 2, handNode.y] != 0) {
								Debug.Log ("被两个东西挡住了！");
								return false;
							}
						}
						
						MoveObj(tempGridArrray[handNode.x - 1, handNode.y], handNode.x - 1, handNode.y, MoveDir.LEFT, isBomb,stepNum);
						
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("TuiDong");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("TuiDong");
							}
						}
					}else {
						// 就是个空气啦
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("KongTui");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("KongTui");
							}
						}
					}
					
					MoveObj(handNode.obj, new Vector3(-ArmWidth,0,0), true);

					SetObjDir (handNode.obj, MoveDir.LEFT);

					GameObject newGameObj = null;
					if (stepNum != 0) {
						GameObject tempObj = null;
						// For horizontal moves the prefabs swap roles: a segment is bent when the
						// hand's old facing was vertical and straight when it was horizontal.
						if (handNode.dir == MoveDir.UP || handNode.dir == MoveDir.DOWN) {
							if (list.Count == 1) {
								tempObj = Resources.Load("weiji/objArmStartBent") as GameObject;
							}else {
								tempObj = Resources.Load("weiji/objArmBent") as GameObject;
							}
						}else if (handNode.dir == MoveDir.LEFT || handNode.dir == MoveDir.RIGHT) {
							if (list.Count == 1) {
								tempObj = Resources.Load("weiji/objArmStart") as GameObject;
							}else {
								tempObj = Resources.Load("weiji/objArm") as GameObject;
							}
						}

						newGameObj = Instantiate (tempObj) as GameObject;
						newGameObj.SetActive (true);
						newGameObj.transform.parent = objParent.transform;
						newGameObj.transform.localScale = Vector3.one;
						newGameObj.transform.localPosition = CalculatePosByArray (handNode.x, handNode.y);
						
						if (handNode.dir == MoveDir.UP) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 180, -90);
						} else if (handNode.dir == MoveDir.DOWN) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, 90);
						} else if (handNode.dir == MoveDir.LEFT) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, 90);
						} else if (handNode.dir == MoveDir.RIGHT) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, -90);
						}
					}
					NodeStruct newNode = new NodeStruct ();
					
					newNode.x = handNode.x;
					newNode.y = handNode.y;
					newNode.dir = handNode.dir;
					newNode.obj = newGameObj;
					
					list.Remove (handNode);
					list.Add (newNode);
					list.Add (handNode);
					
					handNode.x -= 1;
					handNode.dir = MoveDir.LEFT;

					tempGridArrray[handNode.x, handNode.y] = HAND;
					tempGridArrray[handNode.x + 1, handNode.y] = ARM;
				}
				break;
			
			case MoveDir.RIGHT:
				handNode = list [list.Count - 1];
				// Retraction applies when the hand faces LEFT; otherwise the arm extends along +x.
				if (handNode.dir == MoveDir.LEFT && list.Count > 1) {		// 收缩
					
					tempGridArrray[handNode.x, handNode.y] = SPACE;
					
					NodeStruct preNode = list [list.Count - 2];
					
					MoveObj(handNode.obj, new Vector3(ArmWidth,0,0), true);

					SetObjDir (handNode.obj, MoveDir.RIGHT);
					
					handNode.dir = preNode.dir;
					
					if (stepNum != 0) {
						waitToDestoryObj = preNode.obj;
						TweenAlpha ta = UITweener.Begin<TweenAlpha>(preNode.obj, tweenTarTime);
						ta.from = 1;
						ta.to = 0;
						ta.eventReceiver = this.gameObject;
						ta.callWhenFinished = "DestroyArmObj";
					}
					
					list.Remove(preNode);
					
					handNode.x ++;
					
					if (stepNum != 0) {
						if (isLeftHand) {
							handControlLeft.animator.SetBool("isXingJin",false);
							handControlLeft.animator.SetTrigger("KongTui");
						}else {
							handControlRight.animator.SetBool("isXingJin", false);
							handControlRight.animator.SetTrigger("KongTui");
						}
					}
				}else {

					if (list.Count >= ArmMaxLen) {
						Debug.Log ("已达最大长度");
						return false;
					}
					
					// Going right, the edge column is 22 plus half of jiange, rounded down.
					if (handNode.x == (22+jiange / 2)) {
						Debug.Log ("到边界了！！！！");
						return false;
					}
					
					if (tempGridArrray[handNode.x + 1, handNode.y] == OBSTACLE
					    || tempGridArrray[handNode.x + 1, handNode.y] == THORN
					    || tempGridArrray[handNode.x + 1, handNode.y] == ARM
					    || tempGridArrray[handNode.x + 1, handNode.y] == HAND
					    ) {
						Debug.Log ("空手被挡住了!");
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("KongTui");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("KongTui");
							}
						}
						return false;
					}
					
					if (tempGridArrray[handNode.x + 1, handNode.y] != 0) {
						// 被动物体同样需要移动
						bool isBomb = false;
						if (tempGridArrray[handNode.x + 1, handNode.y] == BUBBLE) {
							if (tempGridArrray[handNode.x + 2, handNode.y] == THORN) {
								isBomb = true;
							}else if (tempGridArrray[handNode.x + 2, handNode.y] != 0){
								Debug.Log ("被两个东西挡住了！");
								return false;
							}
						}else {
							if (tempGridArrray[handNode.x + 2, handNode.y] != 0) {
								Debug.Log ("被两个东西挡住了！");
								return false;
							}
						}
						
						MoveObj(tempGridArrray[handNode.x + 1, handNode.y], handNode.x + 1, handNode.y, MoveDir.RIGHT, isBomb, stepNum);
						
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("TuiDong");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("TuiDong");
							}
						}
					}else {
						// 就是个空气啦
						if (stepNum != 0) {
							if (isLeftHand) {
								handControlLeft.animator.SetBool("isXingJin",false);
								handControlLeft.animator.SetTrigger("KongTui");
							}else {
								handControlRight.animator.SetBool("isXingJin",false);
								handControlRight.animator.SetTrigger("KongTui");
							}
						}
					}
					
					MoveObj(handNode.obj, new Vector3(ArmWidth,0,0), true);
					
					SetObjDir (handNode.obj, MoveDir.RIGHT);
					
					GameObject newGameObj = null;
					if (stepNum != 0) {
						GameObject tempObj = null;
						// As for LEFT, a vertical old facing gives a bent segment and a horizontal
						// one a straight segment.
						if (handNode.dir == MoveDir.UP || handNode.dir == MoveDir.DOWN) {
							tempObj = objArmBent;
							if (list.Count == 1) {
								tempObj = Resources.Load("weiji/objArmStartBent") as GameObject;
							}else {
								tempObj = Resources.Load("weiji/objArmBent") as GameObject;
							}
						}else if (handNode.dir == MoveDir.LEFT || handNode.dir == MoveDir.RIGHT) {
							if (list.Count == 1) {
								tempObj = Resources.Load("weiji/objArmStart") as GameObject;
							}else {
								tempObj = Resources.Load("weiji/objArm") as GameObject;
							}
						}
						newGameObj = Instantiate (tempObj) as GameObject;
						newGameObj.SetActive (true);
						newGameObj.transform.parent = objParent.transform;
						newGameObj.transform.localScale = Vector3.one;
						newGameObj.transform.localPosition = CalculatePosByArray (handNode.x, handNode.y);
						
						if (handNode.dir == MoveDir.UP) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, -90);
						} else if (handNode.dir == MoveDir.DOWN) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 180, 90);
						} else if (handNode.dir == MoveDir.LEFT) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, 90);
						} else if (handNode.dir == MoveDir.RIGHT) {
							newGameObj.transform.localEulerAngles = new Vector3 (0, 0, -90);
						}
					}
					
					NodeStruct newNode = new NodeStruct ();
					
					newNode.x = handNode.x;
					newNode.y = handNode.y;
					newNode.dir = handNode.dir;
					newNode.obj = newGameObj;
					
					list.Remove (handNode);
					list.Add (newNode);
					list.Add (handNode);
					
					handNode.x += 1;
					handNode.dir = MoveDir.RIGHT;
					
					tempGridArrray[handNode.x, handNode.y] = HAND;
					tempGridArrray[handNode.x - 1, handNode.y] = ARM;
				}
				break;
			default:
				break;
		}

		return true;
	}

	// 设置副本数据
	public void SetCopyData () {
		// Call this before each HandMove(dir, 0): it copies the grid and every node list so a
		// simulated move runs on copies, and copied nodes get null objects so nothing in the scene
		// moves. Each call restarts the simulation from the live state.
		for (int i = 0; i < 46; i ++) {
			for (int j = 0; j < 43; j ++) {
				int type = gridArrray[i,j];

				tempTestGridArrray[i,j] = type;
			}
		}
		
		tempLeftArmList.Clear ();
		for (int i = 0; i < leftArmList.Count; i ++) {
			NodeStruct nodeStruct = leftArmList[i];
			NodeStruct newNode = new NodeStruct();

			newNode.x = nodeStruct.x;
			newNode.y = nodeStruct.y;
			newNode.dir = nodeStruct.dir;

			newNode.obj = null;
			tempLeftArmList.Add(newNode);
		}
		
		tempRightArmList.Clear();
		for (int i = 0; i < rightArmList.Count; i ++) {
			NodeStruct nodeStruct = rightArmList[i];
			NodeStruct newNode = new NodeStruct();
			
			newNode.x = nodeStruct.x;
			newNode.y = nodeStruct.y;
			newNode.dir = nodeStruct.dir;
			
			newNode.obj = null;
			tempRightArmList.Add(newNode);
		}
		
		tempStarList.Clear();
		for (int i = 0; i < starList.Count; i ++) {
			NodeStruct nodeStruct = starList[i];
			NodeStruct newNode = new NodeStruct();
			
			newNode.x = nodeStruct.x;
			newNode.y = nodeStruct.y;
			newNode.dir = nodeStruct.dir;
			
			newNode.obj = null;
			tempStarList.Add(newNode);
		}

		tempGearList.Clear();
		for (int i = 0; i < gearList.Count; i ++) {
			NodeStruct nodeStruct = gearList[i];
			NodeStruct newNode = new NodeStruct();
			
			newNode.x = nodeStruct.x;
			newNode.y = nodeStruct.y;
			newNode.dir = nodeStruct.dir;
			
			newNode.obj = null;
			tempGearList.Add(newNode);
		}

		tempBubbleList.Clear();
		for (int i = 0; i < bubbleList.Count; i ++) {
			NodeStruct nodeStruct = bubbleList[i];
			NodeStruct newNode = new NodeStruct();
			
			newNode.x = nodeStruct.x;
			newNode.y = nodeStruct.y;
			newNode.dir = nodeStruct.dir;
			
			newNode.obj = null;
			tempBubbleList.Add(newNode);
		}
	}

	// 重置
	public void HandReset() {

		// Ignored while input is locked, such as during a tween or a stage sequence.
		if (!isCanClick) {
			return;
		}
		// Resets made after the win do not count toward the level's reset totals.
		if (GameManager.GetInstance ().jieDuanBig != JieDuan.ShengLi) {
			GameManager.GetInstance ().resetTimesUtilPass ++;
			GameManager.GetInstance ().resetTimes ++;
		}

		// Reaching this level's threshold opens the guide choice popup, marked as coming from a
		// reset, except on level index 0; otherwise the scene reloads and isFromReset is set.
		if (GameManager.GetInstance ().resetTimes >= GameManager.GetInstance ().resetTimeThresholdList[GameManager.GetInstance ().curGateIndex]
			&& GameManager.GetInstance ().curGateIndex != 0) {
			LoadChooseGuidePopUp ();
			this.isPopUpFromReset = true;
		}else {
			Util.LoadLevel ("LoveMachine");
			isFromReset = true;
		}
	}

	public void ShowGridNet () {
		// Toggles the grid overlay on and off.
		if (NGUITools.GetActive (gridNet)) {
			gridNet.SetActive(false);
		}else {
			gridNet.SetActive(true);
		}
	}

	public void HandPreNextBtn (bool isNext)
	{
		int len = ReadGameConstantInfo.allDataList.Count;
		// Next always raises the index, while previous stops at 0. Each reloads the scene and
		// clears resetTimes, and resetTimesUtilPass is cleared even when nothing loads.
		if (isNext) {
			GameManager.GetInstance ().curGateIndex ++;
			Util.LoadLevel ("LoveMachine");
			GameManager.GetInstance ().resetTimes = 0;
		}else if (GameManager.GetInstance ().curGateIndex > 0) {
			GameManager.GetInstance ().curGateIndex --;
			Util.LoadLevel ("LoveMachine");
			GameManager.GetInstance ().resetTimes = 0;
		}
	
		GameManager.GetInstance ().resetTimesUtilPass = 0;
	}

	// 选择相应的手
	public void ChooseLeft () {
		// Selection changes only in the playing phase, so it is locked during the start, win and
		// loss sequences.
		if (GameManager.GetInstance ().jieDuanBig != JieDuan.YouXiZhong) {
			return;
		}
		// HandMove reads this to pick the arm for real and simulated moves alike.
		chooseDirValue = ChooseState.LEFT;
		handControlLeft.Choose(true);
		handControlRight.Choose(false);
	}

	public void ChooseRight () {
		if (GameManager.GetInstance ().jieDuanBig != JieDuan.YouXiZhong) {
			return;
		}
		chooseDirValue = ChooseState.RIGHT;
		handControlLeft.Choose(false);
		handControlRight.Choose(true);
	}
}
