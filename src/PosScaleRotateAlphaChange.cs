/*
 * Animates a UI sprite with up to five independent random tween channels: position, scale,
 * rotation, alpha and color. Start records the starting local position, scale and sprite alpha,
 * then starts a coroutine for each enabled channel that waits that channel's wait time before the
 * first tween. Move, scale, rotate and alpha then ping-pong with no end. Each Set method
 * alternates between a go leg to a random target and a back leg to the starting value, and names
 * itself as the tween's finish callback, so the next leg starts when this one ends. Color runs a
 * single tween whose repetition is left to colorStyle.
 */
using UnityEngine;
using System.Collections;

public class PosScaleRotateAlphaChange : MonoBehaviour {

    //位移参数设置
    public bool isMove;
    public float moveWaitTime;
    /// <summary>
    /// These are half-widths of the random offset: each go leg picks X between -moveX and moveX and
    /// Y between -moveY and moveY.
    /// </summary>
    public float moveX;
    public float moveY;
    public float moveDurTimeMin;
    public float moveDurTimeMax;
    public float moveDelayMin;
    public float moveDelayMax;

    //缩放参数设置
    public bool isScale;
    public float scaleWaitTime;
    public float scaleX_Min;
    public float scaleX_Max;
    public float scaleY_Min;
    public float scaleY_Max;
    public float scaleDurTime_Min;
    public float scaleDurTime_Max;
    public float scaleDelay_Min;
    public float scaleDelay_Max;

    //旋转参数设置
    public bool isRotate;
    public float rotateWaitTime;
    public float rotateValue_Min;
    public float rotateValue_Max;
    public float rotateDurTime_Min;
    public float rotateDurTime_Max;
    public float rotateDelay_Min;
    public float rotateDelay_Max;

    //透明度参数设置
    public bool isAlpha;
    public float alphaWaitTime;
    public float alpha_Min;
    public float alpha_Max;
    public float alphaDurTime_Min;
    public float alphaDurTime_Max;
    public float alphaDelay_Min;
    public float alphaDelay_Max;

    //颜色参数设置
    public bool isColor;
    public float colorWaitTime;
    public Color color_Begin;
    public Color color_End;
    public float colorDur_Min;
    public float colorDur_Max;
    public float colorDelay_Min;
    public float colorDelay_Max;
    public UITweener.Style colorStyle;

    /// <summary>
    /// These baselines are captured in Start, and the back legs for position, scale and alpha
    /// return to them.
    /// </summary>
    private float originalAlpha;
    private Vector3 originalPos = Vector3.zero;
    private Vector3 originalScale = Vector3.one;

    //当前的参数
    private float curPosX;
    private float curPosY;
    private float curPosDur;
    private float curPosDelay;
    //在曲线结束的地方 调用回调函数判断 是否结束
    private bool isPosOver = true;


    /// <summary>
    /// As with the position fields, these random values are drawn only on go legs, so the back leg
    /// that follows reuses the same duration and delay.
    /// </summary>
    private float curScaleX;
    private float curScaleY;
    private float curScaleDurTime;
    private float curScaleDelayTime;
    /// <summary>
    /// True when the next SetScale call is a go leg, so the first leg always goes out to a random
    /// scale.
    /// </summary>
    private bool isScaleOver = true;

    private float curRotateValue;
    private float curRoateDurTime;
    private float curRotateDelay;
    private bool isRotateOver = true;

    private float curAlphavalue;
    private float curAlphaDur;
    private float curAlphaDelay;
    private bool isAlphaOver = true;

    private float curColorDur;
    private float curColorDelay;
    private bool isColorOver = true;

	void Start () {
        originalPos = gameObject.transform.localPosition;
        originalScale = gameObject.transform.localScale;

        UISprite originalSprite = gameObject.GetComponent<UISprite>();
        UI2DSprite originalSprite2D = gameObject.GetComponent<UI2DSprite>();
        // UISprite is checked first, so its alpha wins when both sprite types are present; with
        // neither, originalAlpha stays 0 and an error is logged.
        if (originalSprite != null)
        { 
            originalAlpha = originalSprite.alpha;
        }
        else if (originalSprite2D != null)
        { 
            originalAlpha = originalSprite2D.alpha;
        }
        else { 
            Debuger.LogError("没有精灵！！！！！！！！！！！！");
        }

        if (isMove)
        {
            StartCoroutine(WaitToRunMove(moveWaitTime));
        }

        if (isScale)
        {
            StartCoroutine(WaitToRunScale(scaleWaitTime));
        }

        if (isRotate)
        {
            StartCoroutine(WaitToRunRotate(rotateWaitTime));
        }

        if (isAlpha)
        {
            StartCoroutine(WaitToRunAlpha(alphaWaitTime));
        }

        if (isColor)
        {
            StartCoroutine(WaitToRunColor(colorWaitTime));
        }
	}

    /// <summary>
    /// Each WaitToRun coroutine only delays the first Set call of its channel; every later leg is
    /// chained by a tween finish callback.
    /// </summary>
    IEnumerator WaitToRunColor( float waitTime) { 
        yield return new WaitForSeconds( waitTime);
        SetColor();
    }

    IEnumerator WaitToRunAlpha(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        SetAlpha();
    }

    IEnumerator WaitToRunRotate(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SetRotate();
    }

    IEnumerator WaitToRunScale(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SetScale();    
    }

    IEnumerator WaitToRunMove(float waitTime) { 
        yield return new WaitForSeconds( waitTime );
        SetPos();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetPos() { 
        // Example: with moveX = 10 and moveY = 5 the draw might give (7.3, -2.1). The go leg then
        // ends at the current position plus (7.3, -2.1, 0), and the back leg returns to
        // originalPos with the same duration and delay.
        if (isPosOver)
        {
            curPosX = Random.Range( -moveX , moveX );
            curPosY = Random.Range( -moveY, moveY );
            curPosDur = Random.Range( moveDurTimeMin, moveDurTimeMax );
            curPosDelay = Random.Range( moveDelayMin, moveDelayMax );
        }
  
        // UITweener.Begin gets or adds the TweenPosition component on this object and enables it;
        // the fields set below configure the leg it plays.
        TweenPosition tp = UITweener.Begin<TweenPosition>( gameObject , curPosDur);
        tp.from = gameObject.transform.localPosition;
        if (isPosOver)
        {
            tp.to = gameObject.transform.localPosition + new Vector3(curPosX, curPosY,0);
        }
        else
        {
            tp.to = originalPos;
        }

        tp.duration = curPosDur;
        tp.delay = curPosDelay;
        // When the tween finishes it calls SetPos by name on this object, which starts the
        // opposite leg and keeps the loop running.
        tp.eventReceiver = gameObject;
        tp.callWhenFinished="SetPos";
        // The flag is flipped after the tween is configured, so it describes the next call, not
        // the current one.
        isPosOver = !isPosOver;
    }

    void SetScale()
    {
        if (isScaleOver)
        {
            curScaleX = Random.Range(scaleX_Min , scaleX_Max);
            curScaleY = Random.Range(scaleY_Min , scaleY_Max );
            curScaleDurTime = Random.Range(scaleDurTime_Min, scaleDurTime_Max);
            curScaleDelayTime = Random.Range(scaleDelay_Min, scaleDelay_Max);
        }

        TweenScale ts = UITweener.Begin<TweenScale>( gameObject , curScaleDurTime );
        ts.from = gameObject.transform.localScale;
        if (isScaleOver)
        {
            // Scale targets are absolute, not relative to the current scale, and z is held at 1;
            // for example, ranges of 0.8 to 1.2 could give a go leg to (1.05, 0.9, 1).
            ts.to = new Vector3(curScaleX, curScaleY,1);
        }
        else
        {
            ts.to = originalScale;
        }
        
        ts.duration = curScaleDurTime;
        ts.delay = curScaleDelayTime;
        ts.eventReceiver = gameObject;
        ts.callWhenFinished="SetScale";
        isScaleOver = !isScaleOver;
    }

    void SetRotate()
    {
        if (isRotateOver)
        {
            curRotateValue = Random.Range(rotateValue_Min, rotateValue_Max);
            curRoateDurTime = Random.Range(rotateDurTime_Min, rotateDurTime_Max);
            curRotateDelay = Random.Range(rotateDelay_Min, rotateDelay_Max);
        }
 
        TweenRotation tr = UITweener.Begin<TweenRotation>( gameObject , curRoateDurTime );
        // The tween starts from the current Euler angles; the go leg targets only a z angle, and
        // the back leg returns all three axes to zero.
        tr.from = new Vector3(gameObject.transform.localEulerAngles.x , gameObject.transform.localEulerAngles.y ,gameObject.transform.localEulerAngles.z);
        if (isRotateOver)
        {
            tr.to = new Vector3(0,0,curRotateValue );
        }
        else {
            tr.to = new Vector3(0, 0, 0);
        }

        tr.duration = curRoateDurTime;
        tr.delay = curRotateDelay;
        tr.eventReceiver = gameObject;
        tr.callWhenFinished="SetRotate";
        isRotateOver = !isRotateOver;
    }

    void SetAlpha()
    {
        if (isAlphaOver)
        {
            curAlphavalue = Random.Range(alpha_Min, alpha_Max);
            curAlphaDur = Random.Range(alphaDurTime_Min, alphaDurTime_Max);
            curAlphaDelay = Random.Range(alphaDelay_Min, alphaDelay_Max);
        }

        TweenAlpha talpha = UITweener.Begin<TweenAlpha>( gameObject , curAlphaDur );

        // The from value is re-read from the sprite on every leg, with UISprite taking priority
        // over UI2DSprite; with neither, from is not set and an error is logged.
        UISprite originalSprite = gameObject.GetComponent<UISprite>();
        UI2DSprite originalSprite2D = gameObject.GetComponent<UI2DSprite>();

        if (originalSprite != null)
        { 
            talpha.from = originalSprite.alpha;
        }
        else if (originalSprite2D != null)
        { 
            talpha.from = originalSprite2D.alpha;
        }
        else { 
            Debuger.LogError("没有精灵！！！！！！！！！！！！");
        }

        if (isAlphaOver)
        {
            talpha.to = curAlphavalue;
        }
        else {
            // Back legs return to the alpha captured in Start, not to the alpha at the start of
            // this leg.
            talpha.to = originalAlpha;
        }
        talpha.duration = curAlphaDur;
        talpha.delay = curAlphaDelay;
        
        talpha.eventReceiver = gameObject;
        talpha.callWhenFinished="SetAlpha";
        isAlphaOver = !isAlphaOver;
    }

    void SetColor() {
        // Color draws its duration and delay on its single call; no finish callback is registered,
        // so no further SetColor calls follow.
        curColorDur = Random.Range( colorDur_Min , colorDur_Max );
        curColorDelay = Random.Range( colorDelay_Min , colorDelay_Max );

        TweenColor tc = UITweener.Begin<TweenColor>(gameObject , curColorDur );
        tc.from = color_Begin;
        tc.to = color_End;

        tc.duration = curColorDur;
        tc.delay = curColorDelay;
        // colorStyle decides whether this single tween plays once, loops, or ping-pongs between
        // color_Begin and color_End.
        tc.style = colorStyle;
    }
}
