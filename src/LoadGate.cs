/*
 * Loads the current level prefab under objParent and runs the screenshot cover shown when a stage
 * starts, is won or is lost. In Update, holding the mouse button during a stage whose matching
 * GateControl isKanGuo value is nonzero captures the screen once for that stage, shows it on image
 * and raises Time.timeScale. StageOver later restores speed 1, clears the stage and reset flags
 * and hides the image 0.8 seconds on. When the level was entered from a reset, Start instead
 * speeds time up at once and spawns a load effect prefab. LoadObj also sets GameManager's next and
 * previous button flags from the level index.
 */
using System;
using UnityEngine;
using System.Collections;

public class LoadGate : MonoBehaviour
{

    public GameObject objParent;

    public UITexture image;

    /// <summary>
    /// One flag per stage, so a held button captures only once; StageOver does not clear these.
    /// </summary>
    public bool isCaptureStart;

    public bool isCaptureWin;
    public bool isCaptureLose;

    /// <summary>
    /// Update captures only while the matching flag is true; StageOver clears all three.
    /// </summary>
    public bool isStartStage;
    public bool isWinStage;
    public bool isLoseStage;

    public TweenPosition tweenMoBan;

    /// <summary>
    /// Set by LoadObj, which Start calls first; Update reads it every frame.
    /// </summary>
    private GateControl gateControl;
    // Use this for initialization
    void Start()
    {
        LoadObj();

        // A reset bypasses tap-to-capture, since the start check in Update excludes both reset
        // flags; a random LoadEffect_1 to LoadEffect_3 (reset) or LoadEffect_4 (ad reset) plays
        // instead.
        if (GateControl.isFromReset||GateControl.isFromResetAds)
        {
            Time.timeScale = GameManager.GetInstance().fastGameSpeed;
                
            string curName = string.Empty;

            if (GateControl.isFromReset)
            {
                int a = UnityEngine.Random.Range(1, 4);

                curName = "LoadEffect_" + a.ToString();
            }
            else
            {
                curName = "LoadEffect_4";
            }
            GameObject obj = Resources.Load(curName) as GameObject;

            GameObject obj2 = GameObject.Instantiate(obj) as GameObject;
            obj2.transform.parent = objParent.transform;
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gateControl.isKanGuoStart != 0)
        {
            if (isStartStage && Input.GetMouseButton(0) && !isCaptureStart &&!GateControl.isFromReset && !GateControl.isFromResetAds)
            {
                isCaptureStart = true;

                Time.timeScale = GameManager.GetInstance().fastGameSpeed;

                StartCoroutine("GetCapture");
            }
        }

        if (gateControl.isKanGuoWin != 0)
        {
            if (isWinStage && Input.GetMouseButton(0) && !isCaptureWin)
            {
                isCaptureWin = true;

                // Win and lose captures run five units faster than the start capture, e.g.
                // fastGameSpeed 3 gives a time scale of 8.
                Time.timeScale = GameManager.GetInstance().fastGameSpeed+5;
                StartCoroutine("GetCapture");
            }
        }

        if (gateControl.isKanGuoLose != 0)
        {
            if (isLoseStage && Input.GetMouseButton(0) && !isCaptureLose)
            {
                isCaptureLose = true;

                Time.timeScale = GameManager.GetInstance().fastGameSpeed + 5;
                StartCoroutine("GetCapture");
            }
        }
    }

    /// <summary>
    /// 关卡完成，显示加载屏幕
    /// </summary>
    public void StageOver()
    {
        // Normal speed comes first so the 0.8 s wait below counts in unscaled-equivalent seconds;
        // clearing the reset flags makes the next Start behave as a normal entry.
        Time.timeScale =1f;

        StartCoroutine(WaitToHideLoading(0.8f));

        isStartStage = false;
        isWinStage = false;
        isLoseStage = false;

        GateControl.isFromReset = false;
        GateControl.isFromResetAds = false;
    }

    IEnumerator WaitToHideLoading(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);


        image.gameObject.SetActive(false);
    }

    IEnumerator WaitToChangeNormalSpeed(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Time.timeScale = 1f;
    }

    public void LoadObj()
    {
        Util.DestoryChilds(objParent.transform);

        // Prefab names are one-based: curGateIndex 0 loads Gate_1.
        string curObjName = "Gate_" + (GameManager.GetInstance().curGateIndex + 1).ToString();
        GameObject obj = Resources.Load(curObjName) as GameObject;

        GameObject curGate = GameObject.Instantiate(obj) as GameObject;
        curGate.transform.parent = objParent.transform;
        curGate.transform.localPosition = Vector3.zero;
        curGate.transform.localScale = Vector3.one;
        gateControl = curGate.GetComponent<GateControl>();
        // ChildMenuControl reaches this object through gateControl.loadGate.
        gateControl.loadGate = this;
        //隐藏按钮
        GameManager.GetInstance().isNextBtnEnable = false;
        GameManager.GetInstance().isPreBtnEnable = false;
        int maxIndex = ReadGameConstantInfo.allDataList.Count;
        // Next is allowed only when the level is not past maxGateIndex and is not the last entry
        // of allDataList, e.g. with 26 entries index 25 gets no Next; Previous needs an index
        // above 0.
        if (GameManager.GetInstance().curGateIndex <= GameManager.GetInstance().maxGateIndex && GameManager.GetInstance().curGateIndex < maxIndex - 1)
        {
            GameManager.GetInstance().isNextBtnEnable = true;
        }
        if (GameManager.GetInstance().curGateIndex > 0)
        {
            GameManager.GetInstance().isPreBtnEnable = true;
        }
    }

    IEnumerator GetCapture()
    {
        // Waiting for the end of the frame lets ReadPixels read the fully rendered frame.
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
        // The earlier capture of this scene is freed before it is replaced.
        Destroy(image.mainTexture);
        image.mainTexture = tex;


        int ManualWidth = 750;
        int ManualHeight = 1334;
        int lastWidth = 0;
        int lastHeight = 0;
        // Fits the shot to a 750x1334 design size: screens taller than that ratio keep width 750
        // and scale height, e.g. 1125x2436 gives 750x1624; others keep height 1334 and scale
        // width, e.g. 1080x1920 gives 750x1334.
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
