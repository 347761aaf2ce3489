/*
 * Controls one side's character on the board, either left or right depending on isLeft. Start
 * positions and mirrors angelaOffSet and removes the BoxCollider, then chained coroutines load the
 * character after 0.1 s and its two clouds after another 0.1 s. Both are chosen from
 * gateControl.color. Choose switches the Animator between moving and idle, and fades a trail
 * object, the cloud and a gray cloud in or out. SetHandDir fades the trail out, destroys it, and
 * re-creates it rotated for the new angelDir. Choose uses animator, objYun and objYunGray, which
 * these coroutines assign or replace.
 */
using UnityEngine;
using System.Collections;
using ExcelDataReader;

public class HandControl : MonoBehaviour {

    public BtnsControl btnControl;
    /// <summary>
    /// isLeft selects the mirrored layout, the "_z" or "_y" character prefab, and the trail
    /// rotation.
    /// </summary>
    public bool isLeft;
    public Animator animator;
    public GameObject objLiZi;

    /// <summary>
    /// objYun is the colored cloud and objYunGray the gray one; Choose fades them opposite to each
    /// other.
    /// </summary>
    private GameObject objYun;
    private GameObject objYunGray;

    /// <summary>
    /// angelDir is the direction the trail points. SetHandDir changes it, and SetLiZiDir applies
    /// it.
    /// </summary>
    public GameObject angelaOffSet;
    public MoveDir angelDir;

    //拖拽响应
    private bool isDraging = false;
    private MoveDir dragDir = MoveDir.NONE;

	void Start () 
    {
	    if(isLeft)
        {
            // The right side mirrors the X offset and turns 180° about Y, so the character faces
            // the other way.
            angelaOffSet.transform.localPosition = new Vector3(-1.900009f, 8.799997f,0.0f);
        }
        else
        {
            angelaOffSet.transform.localPosition = new Vector3(1.900009f, 8.799997f, 0.0f);
            angelaOffSet.transform.localEulerAngles = new Vector3(0.0f, -180.0f, 0.0f);
        }

        BoxCollider bc = gameObject.GetComponent<BoxCollider>();
        Destroy(bc);

        StartCoroutine(WaitToLoadAngela(0.1f));
	}
    IEnumerator WaitToLoadAngela(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        string tempName = string.Empty;

        string tempColor = btnControl.gateControl.color;

        // Several color codes share prefabs: "c", "ch" and "j" map to "c-ch-j", "hj" to "h", and
        // "l" and "z" to "l-z". For example, "ch" on the left loads "angela/angela_c-ch-j_z".
        if (tempColor.Equals("c") || tempColor.Equals("ch") || tempColor.Equals("j"))
        {
            tempColor = "c-ch-j";

        }
        else if (tempColor.Equals("hj"))
        {
            tempColor = "h";
        }
        else if (tempColor.Equals("l") || tempColor.Equals("z"))
        {
            tempColor = "l-z";
        }

        if (isLeft)
        {
            tempName = "angela_" + tempColor + "_z";

        }
        else
        {
            tempName = "angela_" + tempColor + "_y";
        }

        GameObject tempAngela = Resources.Load("angela/" + tempName) as GameObject;
        GameObject objAngela = GameObject.Instantiate(tempAngela) as GameObject;

        objAngela.transform.parent = angelaOffSet.transform;
        objAngela.transform.localPosition = Vector3.zero;
        objAngela.transform.localScale = Vector3.one;

        // The animator is taken from the newly loaded character, which is what Choose drives.
        animator = objAngela.GetComponent<Animator>();

        StartCoroutine(WaitToLoadYun(0.1f));
    }

    IEnumerator WaitToLoadYun(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        string tempName = string.Empty;
        // Cloud prefabs use the raw color, except that "hj" becomes "h"; for example, "ch" loads
        // "yun/angela2_yun-ch" without the grouping used for the character.
        if (btnControl.gateControl.color == "hj")
        {
            tempName = "h";
        }
        else
        {
            tempName = btnControl.gateControl.color;
            }

        tempName = "angela2_yun-" + tempName;

        GameObject temAngela = Resources.Load("yun/" + tempName) as GameObject;
        objYun = GameObject.Instantiate(temAngela) as GameObject;
        objYun.transform.parent = transform;
        objYun.transform.localPosition = Vector3.zero;
        // The gray cloud below is scaled 1.7 against 1.5 for this one, and both have Z scale 0.
        objYun.transform.localScale = new Vector3(1.5f, 1.5f, 0.0f);

        if(!isLeft)
        {
            objYun.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
        }

        string aGrayName = string.Empty;
        if (btnControl.gateControl.color == "hj")
        {
            aGrayName = "h";
        }
        else
        {
            aGrayName = btnControl.gateControl.color;
        }

        // The gray variant adds "-an" and loads from the "yun/yun-an/" folder, with the same "hj"
        // to "h" rule.
        aGrayName = "angela2_yun-" + aGrayName + "-an";

        GameObject temAngela2 = Resources.Load("yun/yun-an/" + aGrayName) as GameObject;
        objYunGray = GameObject.Instantiate(temAngela2) as GameObject;
        objYunGray.transform.parent = transform;
        objYunGray.transform.localPosition = Vector3.zero;
        objYunGray.transform.localScale = new Vector3(1.7f, 1.7f, 0.0f);

        if (!isLeft)
        {
            objYunGray.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
        }
    }
	
	void Update () 
    {
        
    }

    void OnPress(bool isPress)
    {
    }
    void OnDrag(Vector2 delta)
    {
        //判断是否正在移动
        if (btnControl.gateControl.isCanClick == false)
        {
            return;
        }
    }

	//点击手事件
	public void ClickHand()
	{
	}
    
	/// <summary>
	/// Selecting sets isXingJin true and isDaiJi false, and deselecting does the reverse. Select is
	/// a no-op beyond the animator when a trail already exists. Otherwise it fades the trail and
	/// cloud in together.
	/// </summary>
	public void Choose(bool isChoose)//选中或者未选中
	{
		if(isChoose)//选中
		{
			animator.SetBool("isXingJin", true);//点击状态
			animator.SetBool("isDaiJi", false);//待机状态

            // With a trail present, the method returns before any cloud tweens, so repeated
            // selects only reset the animator.
            if(objLiZi != null)
            {
                return;
            }

			//出现心形
            GameObject objLiZiPrefeb = Resources.Load("weiji/ObjWeiBa") as GameObject;
            objLiZi = GameObject.Instantiate(objLiZiPrefeb) as GameObject;
            objLiZi.transform.parent = gameObject.transform;
            objLiZi.transform.localScale = Vector3.one;
            objLiZi.transform.localPosition = Vector3.zero;
           
            objLiZi.SetActive(true);

            SetLiZiDir();

            // Both fade-ins last 0.3 s and start after a 0.8 s delay.
            TweenAlpha tw = UITweener.Begin<TweenAlpha>(objLiZi, 0.3f);
            tw.from = 0.0f;
            tw.to = 1.0f;
            tw.delay = 0.8f;
			
			TweenAlpha tw2 = UITweener.Begin<TweenAlpha>(objYun, 0.3f);
            tw2.from = 0.0f;
            tw2.to = 1.0f;
            tw2.delay = 0.8f;

            // The gray cloud fades out only when its panel is exactly fully opaque.
            UIPanel up = objYunGray.GetComponent<UIPanel>();
            if(up.alpha == 1.0f)
            {
                TweenAlpha tw3 = UITweener.Begin<TweenAlpha>(objYunGray, 0.3f);
                tw3.from = 1.0f;
                tw3.to = 0.0f;
                tw3.delay = 0.8f;
            }
		}
		else
		{
			// Deselect fades the trail out and destroys it when finished. The colored cloud fades
			// out only if fully opaque, while the gray cloud always fades from 0 to 1.
			animator.SetBool("isXingJin", false);//false
			animator.SetBool("isDaiJi", true);//true

            //消失心形
            if(objLiZi != null)
            {
                TweenAlpha tw = UITweener.Begin<TweenAlpha>(objLiZi, 0.3f);
                tw.from = 1.0f;
                tw.to = 0.0f;
                tw.eventReceiver = this.gameObject;
                tw.callWhenFinished = "DispearToDestory";
            }

            //消失云
            UIPanel up = objYun.GetComponent<UIPanel>();
            if (up.alpha == 1.0f)
            {
                TweenAlpha tw2 = UITweener.Begin<TweenAlpha>(objYun, 0.3f);
                tw2.from = 1.0f;
                tw2.to = 0.0f;
            }

            TweenAlpha tw3 = UITweener.Begin<TweenAlpha>(objYunGray, 0.3f);
            tw3.from = 0.0f;
            tw3.to = 1.0f;
		}
	}

    /// <summary>
    /// The finish callback named by the deselect trail tween.
    /// </summary>
    void DispearToDestory()
    {
        Destroy(objLiZi);
    }

    /// <summary>
    /// UP turns the trail +90° about Z and DOWN turns it −90°. LEFT and RIGHT both use 0°, and the
    /// right side adds 180° about Y. Any other direction leaves the rotation as instantiated.
    /// </summary>
    private void SetLiZiDir()
    {
        if(angelDir == MoveDir.UP)
        {
            if(isLeft)
            {
                objLiZi.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
            }
            else
            {
                objLiZi.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 90.0f);
            }
        }
        else if(angelDir == MoveDir.DOWN)
        {
            if (isLeft)
            {
                objLiZi.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
            }
            else
            {
                objLiZi.transform.localEulerAngles = new Vector3(0.0f, 180.0f, -90.0f);
            }
        }
        else if(angelDir == MoveDir.LEFT)
        {
            if (isLeft)
            {
                objLiZi.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
            }
            else
            {
                objLiZi.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
            }
        }
        else if (angelDir == MoveDir.RIGHT)
        {
            if (isLeft)
            {
                objLiZi.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
            }
            else
            {
                objLiZi.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
            }
        }
    }

    /// <summary>
    /// Acts only when the direction changes. The current trail fades out over 0.1 s, then
    /// DispearToDestoryAndCreate replaces it.
    /// </summary>
    public void SetHandDir(MoveDir dir)
    {
        if(angelDir != dir)
        {
            angelDir = dir;

            TweenAlpha tw = UITweener.Begin<TweenAlpha>(objLiZi, 0.1f);
            tw.from = 1.0f;
            tw.to = 0.0f;
            tw.eventReceiver = this.gameObject;
            tw.callWhenFinished = "DispearToDestoryAndCreate";
        }
    }

    void DispearToDestoryAndCreate()
    {
        Destroy(objLiZi);

        //等一段时间，再生成，等待objLiZi真正销毁
        StartCoroutine(WaitToCreateLiZiObj(0.05f));
    }

    /// <summary>
    /// Re-creates the trail pointing along angelDir. Unlike Choose, it fades in over 0.1 s without
    /// the 0.8 s delay.
    /// </summary>
    IEnumerator WaitToCreateLiZiObj(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GameObject objLiziPrefeb = Resources.Load("weiji/ObjWeiBa") as GameObject;
        objLiZi = GameObject.Instantiate(objLiziPrefeb) as GameObject;
        objLiZi.transform.parent = gameObject.transform;
        objLiZi.transform.localScale = Vector3.one;
        objLiZi.transform.localPosition = Vector3.zero;

        objLiZi.SetActive(true);

        SetLiZiDir();

        TweenAlpha tw = UITweener.Begin<TweenAlpha>(objLiZi, 0.1f);
        tw.from = 0.0f;
        tw.to = 1.0f;
    }
}
