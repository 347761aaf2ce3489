/*
 * Runs the level-select menu in timed phases: Start hides 26 level buttons, shows the unlocked
 * ones at 5 s, plays a sound at 10 s and ends the intro at 16 s, when isStartStage drops, the
 * cover screenshot hides and the chosen panel lights up. During the intro a screenshot cover and a
 * raised Time.timeScale shorten it, either at once when coming back from a game, in test mode or
 * with a logo capture, or on the first tap once the menu has been seen. After the intro,
 * ChooseGate moves the selection and ticks clocks, ClickStart or a second tap on a chosen button
 * loads LoveMachine, and ClickOnSLM and ClickSpace swap the start art for a credits prefab and
 * back.
 */
using System;
using UnityEngine;
using System.Collections;

public class MenuControl : MonoBehaviour
{
    /// <summary>
    /// Static so it carries across the scene load from ChildMenuControl.ClickBack; nothing here
    /// resets it.
    /// </summary>
    public static bool isBackFromGame = false;

    public MenuBtnControl[] menuBtnControls;

    public GameObject objSelect;

    public GameObject objStart;

    public GameObject objParentZhiZuoMingDan;
    private GameObject objZhiZuoMingDan;

    public UITexture image;

    private bool isCapture;

    /// <summary>
    /// True from Start until WaitToFinishStart; while true, choosing and starting levels are
    /// refused.
    /// </summary>
    public bool isStartStage;

    private bool isChanging;


    public GameObject noChooseObj;
    public GameObject chooseObj;
    public GameObject objJianZhuShan;

    public MenuStartPress startPress;

    private int curChooseIndex = 0;//当前选择的关卡下标（默认第一关）

    private bool isCaptureMenu;
    public int isKanGuoMenu;

    public MenuClockControl[] menuClockControls;

    public float waitTime = 25f;

    private string keyName_KanGuoMenu = "keyName_KanGuoMenu";



    /// <summary>
    /// Checked first by each click handler here and by MenuBtnControl; nothing here changes it
    /// after Start.
    /// </summary>
    public bool isCanClick = true;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey(keyName_KanGuoMenu))
        {
            isKanGuoMenu = PlayerPrefs.GetInt(keyName_KanGuoMenu);
        }
        isStartStage = true;
        isCanClick = true;
        // Expects at least 26 entries in menuBtnControls.
        for (int i = 0; i < 26; i++)
        {
            menuBtnControls[i].gameObject.SetActive(false);
        }
        StartCoroutine(WaitToSetShow(5f));

        StartCoroutine(WaitToPlayLiangGe(10f));

        


        // Any of these three starts fast at once and turns off tap-to-capture in Update; a logo
        // screenshot is shown if one exists, otherwise a random LoadEffect_1 to LoadEffect_3 is
        // spawned under this object.
        if (isBackFromGame || GameManager.GetInstance().isTest||LogoControl.tex2D!=null)
        {
            Time.timeScale = GameManager.GetInstance().fastGameSpeed;

            if (LogoControl.tex2D != null)
            {
                SetCaptuerShow(LogoControl.tex2D);
            }
            else
            {
                int a = UnityEngine.Random.Range(1, 4);

                string curName = "LoadEffect_" + a.ToString();

                GameObject obj = Resources.Load(curName) as GameObject;

                GameObject obj2 = GameObject.Instantiate(obj) as GameObject;
                obj2.transform.parent = gameObject.transform;
                obj2.transform.localPosition = Vector3.zero;
                obj2.transform.localScale = Vector3.one;
            }
            

        }

        // The 16 seconds are scaled time, so a raised timeScale ends the intro sooner.
        StartCoroutine(WaitToFinishStart(16f));


        GameAudio.sharedInstance.Play("118");
    }

    IEnumerator WaitToPlayLiangGe(float waitTime)
    {

        yield return new WaitForSeconds(waitTime);

        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_316);

        StopCoroutine("WaitToPlayLiangGe");
    }

    /// <summary>
    /// 等待设置将选中关卡板子上升
    /// </summary>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator WaitToSetChoose(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SetChoosePanelShow(menuBtnControls[curChooseIndex], true);
    }

    /// <summary>
    /// 等待开始完成
    /// </summary> 
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator WaitToFinishStart(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Normal speed is restored before the selected panel is lit 0.2 s later.
        Time.timeScale = 1f;
        isStartStage = false;
        image.gameObject.SetActive(false);

        Destroy(image.mainTexture);

        StartCoroutine(WaitToSetChoose(0.2f));

        // Marking the menu as seen enables tap-to-capture on later visits.
        if (!PlayerPrefs.HasKey(keyName_KanGuoMenu))
        {
            PlayerPrefs.SetInt(keyName_KanGuoMenu, 1);
        }
    }

    void Update()
    {
        if (isBackFromGame || GameManager.GetInstance().isTest || LogoControl.tex2D != null)
        {
            return;
        }



        // Tap capture applies only during the intro of a menu that was seen before.
        if (!isStartStage||isKanGuoMenu==0)
        {
            return;
        }

        if (Input.GetMouseButton(0) && !isCaptureMenu)
        {
            isCaptureMenu = true;
            Time.timeScale = GameManager.GetInstance().fastGameSpeed;
            StartCoroutine("GetCapture");
        }
    }


    IEnumerator WaitToSetShow(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // maxGateIndex sets how many buttons show: 4095 shows 1, 0 shows 2, 1 to 24 show the index
        // plus 2 (e.g. 3 shows 5), 25 shows 26, and any other value is used as is; the last shown
        // button becomes the selection.
        int maxIndex = GameManager.GetInstance().maxGateIndex;

        if (maxIndex == 4095)
        {
            maxIndex = 1;
        }
        else if (maxIndex == 0)
        {
            maxIndex = 2;
        }
        else if (maxIndex < 25)
        {
            maxIndex += 2;
        }
        else if (maxIndex == 25)
        {
            maxIndex = 26;
        }
        for (int i = 0; i < maxIndex; i++)
        {
            menuBtnControls[i].gameObject.SetActive(true);
        }

        objSelect.transform.localPosition = menuBtnControls[maxIndex - 1].transform.localPosition;

        menuBtnControls[maxIndex - 1].isChoose = true;

        curChooseIndex = maxIndex - 1;
    }

    /// <summary>
    /// A chosen panel stops its alpha tween and sits at full alpha; an unchosen one resumes the
    /// tween.
    /// </summary>
    void SetChoosePanelShow(MenuBtnControl curControl, bool isChoose)
    {
        TweenAlpha tweenA = curControl.gameObject.GetComponent<TweenAlpha>();
        UIPanel panel = curControl.gameObject.GetComponent<UIPanel>();
        if (isChoose)
        {
            tweenA.enabled = false;
            panel.alpha = 1f;
        }
        else
        {
            tweenA.enabled = true;
        }
    }

    /// <summary>
    /// 选择关卡
    /// </summary>
    /// <param name="index">Index.</param>
    public void ChooseGate(int index)
    {
        if (!isCanClick)
        {
            return;
        }
        if (isStartStage)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }
        //所有关卡按钮下标位置变为不选择
        for (int i = 0; i < 26; i++)
        {
            menuBtnControls[i].isChoose = false;
        }
        //建筑山调用点击发光
        objJianZhuShan.BroadcastMessage("ClickShine", "aa");
        //设置当前点击的位置下标变为选择状态
        menuBtnControls[index].isChoose = true;

        // The old panel resumes its tween before curChooseIndex moves, so choosing the same index
        // again still ends with it lit.
        SetChoosePanelShow(menuBtnControls[curChooseIndex], false);
        curChooseIndex = index;
        SetChoosePanelShow(menuBtnControls[curChooseIndex], true);


        //设置当前选中的板子位置
        objSelect.transform.localPosition = menuBtnControls[index].transform.localPosition;

        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);

        //设置时钟
        if (index <= 5)
        {
            menuClockControls[0].ZhiZhengZhuan();
            menuClockControls[1].ZhiZhengZhuan();
        }
        else if (index >= 6 && index <= 12)
        {
            menuClockControls[0].ZhiZhengZhuan();
            menuClockControls[2].ZhiZhengZhuan();
        }
        else if (index >= 13 && index <= 19)
        {
            menuClockControls[3].ZhiZhengZhuan();
            menuClockControls[4].ZhiZhengZhuan();
        }
        else if (index >= 20)
        {
            menuClockControls[3].ZhiZhengZhuan();
            menuClockControls[5].ZhiZhengZhuan();
        }

    }

    /// <summary>
    /// 点击开始
    /// </summary>
    public void ClickStart()
    {
        if (!isCanClick)
        {
            return;
        }
        if (isStartStage)
        {
            return;
        }
        //建筑山调用点击发光
        objJianZhuShan.BroadcastMessage("ClickShine", "aa");
        // While the credits are open, Start closes them instead of entering a level.
        if (objZhiZuoMingDan != null)
        {
            //点击制作名单
            ClickSpace();
            return;
        }


        //找到已经选择的按钮
        MenuBtnControl curChoose = null;
        // Takes the first chosen button; ChooseGate leaves exactly one of the first 26 chosen.
        for (int i = 0; i < menuBtnControls.Length; i++)
        {
            MenuBtnControl curControls = menuBtnControls[i];
            if (curControls.isChoose)
            {
                curChoose = curControls;
                break;
            }
        }

        //进入游戏
        GameManager.GetInstance().curGateIndex = curChoose.curIndex;
        EnterGameScene();


        // The counters are reset for the new level while the scene load is still 0.8 s away.
        GameManager.GetInstance().resetTimes = 0;
        GameManager.GetInstance().resetTimesUtilPass = 0;
    }

    public void EnterGameScene()
    {
        // Shows the pressed start art, then loads LoveMachine 0.8 s later; ClickStart and
        // MenuBtnControl both enter through here.
        startPress.SetShow();
        StartCoroutine(WaitToEnterNextScence(0.8f));

        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_304);
    }

    IEnumerator WaitToEnterNextScence(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Util.LoadLevel("LoveMachine");
    }

    /// <summary>
    /// 点击制作名单
    /// </summary>
    public void ClickOnSLM()
    {
        if (!isCanClick)
        {
            return;
        }
        if (isStartStage)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }
        //建筑山调用点击发光
        objJianZhuShan.BroadcastMessage("ClickShine", "aa");



        // isChanging blocks a second open during the 0.4 s before the credits prefab exists, while
        // objZhiZuoMingDan is still null.
        if (isChanging)
        {
            return;
        }
        if (objZhiZuoMingDan != null)
        {
            //点击制作名单
            ClickSpace();
            return;
        }



        isChanging = true;

        // The start art fades out over 0.5 s while the credits prefab is spawned at 0.4 s.
        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(objStart, 0.5f);//执行动画
        tweenAlpha.from = 1f;//开始的值
        tweenAlpha.to = 0f;//结束的值

        StartCoroutine(WaitToLoadZhiZuoMingDan(0.4f));

        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);


        GameAudio.sharedInstance.Play("103");

        noChooseObj.SetActive(false);
        chooseObj.SetActive(true);
    }


    IEnumerator WaitToLoadZhiZuoMingDan(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject tempObj = Resources.Load("zhiZuoMingDan/zhiZuoMingDan") as GameObject;

        GameObject objZhiZuo = GameObject.Instantiate(tempObj) as GameObject;
        objZhiZuo.transform.parent = objParentZhiZuoMingDan.transform;
        objZhiZuo.transform.localPosition = Vector3.zero;
        objZhiZuo.transform.localScale = Vector3.one;
        objZhiZuoMingDan = objZhiZuo;

        isChanging = false;
    }

    /// <summary>
    /// 点击空白处播放按钮
    /// </summary>
    public void ClickSpace()
    {
        if (!isCanClick)
        {
            return;
        }
        if (isStartStage)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }
        //建筑山调用点击发光
        objJianZhuShan.BroadcastMessage("ClickShine", "aa");
        //自制选项为空的情况下
        if (objZhiZuoMingDan == null)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        noChooseObj.SetActive(true);
        chooseObj.SetActive(false);

        // The credits fade for 0.3 s but are destroyed after 0.2 s, after which the start art
        // fades back in over 0.5 s.
        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(objZhiZuoMingDan, 0.3f);//执行动画
        tweenAlpha.from = 1f;//开始的值
        tweenAlpha.to = 0f;//结束的值

        StartCoroutine(WaitToShowStart(0.2f));

        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_302);

        GameAudio.sharedInstance.Play("118");
    }

    IEnumerator WaitToShowStart(float waitTime)
    {

        yield return new WaitForSeconds(waitTime);

        // Once destroyed, Unity's equality reports objZhiZuoMingDan as null, which lets ClickOnSLM
        // open the credits again.
        Destroy(objZhiZuoMingDan);

        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(objStart, 0.5f);
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;
    }

    IEnumerator GetCapture()
    {
        yield return new WaitForEndOfFrame();

        int offsetX = 0;//截图的XY 偏移坐标  
        int offsetY = 0;//如果截图不全，请修改偏移值  
        int width = Screen.width; //截图宽度 高度  
        int height = Screen.height;
        Rect rect = new Rect(offsetX, offsetY, width, height);
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        //最后通过ReadPixels 方法读取屏幕图片像素信息并存储为2D图片  
        tex.ReadPixels(new Rect(0, 0, width, height), offsetX, offsetY, true);
        //然后将这些改变true的应用。  
        tex.Apply();
        //如果需要保存到系统相册什么地方   
        byte[] imagebytes = tex.EncodeToPNG();

        tex.Compress(false);
        // Shown through SetCaptuerShow, the same path Start uses for the logo screenshot.
        SetCaptuerShow(tex);
    }

    void SetCaptuerShow(Texture tex)
    {
        image.mainTexture = tex;


        int ManualWidth = 750;
        int ManualHeight = 1334;
        int lastWidth = 0;
        int lastHeight = 0;
        // Same fit to 750x1334 as in LoadGate: e.g. a 1125x2436 screen gives 750x1624, and a
        // 1080x1920 screen gives 750x1334.
        if (Convert.ToSingle(Screen.height) / Screen.width > Convert.ToSingle(ManualHeight) / ManualWidth)
        {
            lastHeight = Mathf.RoundToInt(Convert.ToSingle(ManualWidth) / Screen.width * Screen.height);
            lastWidth = Mathf.RoundToInt(Convert.ToSingle(ManualWidth) / Screen.width * Screen.width);
        }
        else
        {
            lastHeight = ManualHeight;
            lastWidth = Mathf.RoundToInt(Convert.ToSingle(ManualHeight) / Screen.height * Screen.width);
        }


        image.width = lastWidth;
        image.height = lastHeight;


        image.gameObject.SetActive(true);
    }
}
