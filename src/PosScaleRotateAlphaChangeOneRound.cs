/*
 * Plays one triggered round of random position, scale, rotation, alpha and color tweens on a
 * sprite. Nothing starts in Start. ClickShine calls Run, which captures the current alpha, local
 * position and scale as return values, draws the initial targets and starts a delay coroutine for
 * each enabled channel. Each Set method then alternates go and back legs, each with its own random
 * duration and delay ranges, and names itself as the tween's finish callback. Scale stops after
 * one go and one back leg. The other channels keep alternating unless their back-leg minimum delay
 * is at least waitTimeMax, in which case they play the go leg only. DestoryTweens removes the
 * tween components these channels use.
 */
using UnityEngine;
using System.Collections;
using System;

public class PosScaleRotateAlphaChangeOneRound : MonoBehaviour {
    //是否改变一次 位置 改变几次 都有可能 最后都会回到一开始
    //比如 左右围绕中心 如果某一个值大于999则切换器结束
    //是否不循环换值 每次换值 都往前走
    //位移参数设置
    public bool isMove;
    /// <summary>
    /// When true, every SetPos call draws a new offset; when false, the offset drawn in Run is
    /// reused on every go leg.
    /// </summary>
    public bool isMoveChange;
    public float moveWaitTime;
    /// <summary>
    /// Offsets come from these explicit ranges, so they can be one-sided: for example, 5 to 20 on X
    /// only ever moves right.
    /// </summary>
    public float moveX_Min;
    public float moveX_Max;
    public float moveY_Min;
    public float moveY_Max;
    public float moveDurTime_Go_Min;
    public float moveDurTime_Go_Max;
    public float moveDurTime_Back_Min;
    public float moveDurTime_Back_Max;
    public float moveDelay_Go_Min;
    public float moveDelay_Go_Max;
    public float moveDelay_Back_Min;
    public float moveDelay_Back_Max;
    /// <summary>
    /// The curve is given to the tween only when it has at least one key; an empty curve leaves the
    /// tween's own curve in place.
    /// </summary>
    public AnimationCurve moveAnCurve;

    private float curPosX;
    private float curPosY;

    //缩放参数设置
    public bool isScale;
    public bool isScaleChange;
    public float scaleWaitTime;
    public float scaleX_Min;
    public float scaleX_Max;
    public float scaleY_Min;
    public float scaleY_Max;
    public float scaleDurTime_Go_Min;
    public float scaleDurTime_Go_Max;
    public float scaleDurTime_Back_Min;
    public float scaleDurTime_Back_Max;
    public float scaleDelay_Go_Min;
    public float scaleDelay_Go_Max;
    public float scaleDelay_Back_Min;
    public float scaleDelay_Back_Max;
    public AnimationCurve scaleAnCurve;

    private float curScaleX;
    private float curScaleY;

    //旋转参数设置
    public bool isRotate;
    public bool isRotateChange;
    public float rotateWaitTime;
    public float rotateValue_Min;
    public float rotateValue_Max;
    public float rotateDurTime_Go_Min;
    public float rotateDurTime_Go_Max;
    public float rotateDurTime_Back_Min;
    public float rotateDurTime_Back_Max;
    public float rotateDelay_Go_Min;
    public float rotateDelay_Go_Max;
    public float rotateDelay_Back_Min;
    public float rotateDelay_Back_Max;
    public AnimationCurve rotateAnCurve;

    private float curRotateValue;

    //透明度参数设置
    public bool isAlpha;
    public bool isAlphaChange;
    public float alphaWaitTime;
    public float alpha_Min;
    public float alpha_Max;
    public float alphaDurTime_Go_Min;
    public float alphaDurTime_Go_Max;
    public float alphaDurTime_Back_Min;
    public float alphaDurTime_Back_Max;
    public float alphaDelay_Go_Min;
    public float alphaDelay_Go_Max;
    public float alphaDelay_Back_Min;
    public float alphaDelay_Back_Max;
    public AnimationCurve alphaAnCurve;

    private float curAlphavalue;

    //颜色参数设置
    public bool isColor;
    public float colorWaitTime;
    public Color color_Begin;
    public Color color_End;
    public float colorDur_Go_Min;
    public float colorDur_Go_Max;
    public float colorDur_Back_Min;
    public float colorDur_Back_Max;
    public float colorDelay_Go_Min;
    public float colorDelay_Go_Max;
    public float colorDelay_Back_Min;
    public float colorDelay_Back_Max;
    public AnimationCurve colorAnCurve;

    private float originalAlpha;
    private Vector3 originalPos = Vector3.zero;
    private Vector3 originalScale = Vector3.one;

    /// <summary>
    /// This is the threshold for the back-leg minimum delays. A channel whose Delay_Back_Min is 999
    /// or more never registers its finish callback, so it plays a single go leg and stays at the
    /// target. For example, rotateDelay_Back_Min = 1000 rotates once to curRotateValue and stops
    /// there.
    /// </summary>
    private float waitTimeMax = 999f;

    //当前的参数
    private float curPosDur;
    private float curPosDelay;
    //在曲线结束的地方 调用回调函数判断 是否结束
    private bool isPosOver = true;

    private float curScaleDurTime;
    private float curScaleDelayTime;
    private bool isScaleOver = true;
    /// <summary>
    /// Counts SetScale calls within a round; the second call, the back leg, resets it to 0 and ends
    /// the scale cycle.
    /// </summary>
    private int scaleTime = 0;

    private float curRoateDurTime;
    private float curRotateDelay;
    private bool isRotateOver = true;

    private float curAlphaDur;
    private float curAlphaDelay;
    private bool isAlphaOver = true;

    private float curColorDur;
    private float curColorDelay;
    private bool isColorOver = true;

	/// <summary>
	/// Nothing is started here; animation begins only when Run is reached through ClickShine.
	/// </summary>
	void Start () { 
	    
	}

    /// <summary>
    /// Each coroutine only delays the first Set call of its channel; later legs are chained by
    /// finish callbacks.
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
        //如果可以只改变一次就在外部赋值、
        //这样调用这个程序的地方 就可以控制以后是否持续改变了
        //用这个方法比让方法返回一个bool值更方便 灵活。
        if (isMoveChange)
        {
            curPosX = UnityEngine.Random.Range(moveX_Min, moveX_Max);
            curPosY = UnityEngine.Random.Range(moveY_Min, moveY_Max);
        }
        // Go and back legs draw duration and delay from separate ranges, so a quick 0.2 s go
        // followed by a slow 1.5 s return is possible.
        if (isPosOver)
        {
            curPosDelay = UnityEngine.Random.Range(moveDelay_Go_Min, moveDelay_Go_Max);
            curPosDur = UnityEngine.Random.Range(moveDurTime_Go_Min, moveDurTime_Go_Max);
        }
        else {
            curPosDelay = UnityEngine.Random.Range(moveDelay_Back_Min, moveDelay_Back_Max);
            curPosDur = UnityEngine.Random.Range(moveDurTime_Back_Min, moveDurTime_Back_Max);
        }

        // UITweener.Begin gets or adds the TweenPosition component on this object and enables it
        // with the new duration.
        TweenPosition tp = UITweener.Begin<TweenPosition>(gameObject, curPosDur);
        tp.from = gameObject.transform.localPosition;
        if (isPosOver)
        {
            // The offset is added to the current position, and the return leg goes to originalPos,
            // the position at click time.
            tp.to = gameObject.transform.localPosition + new Vector3(curPosX, curPosY, 0);
        }
        else
        {
            tp.to = originalPos;
        }

        tp.duration = curPosDur;
        tp.delay = curPosDelay;
        if (moveAnCurve.length > 0)
        {
            tp.animationCurve = moveAnCurve;
        }
        
        // When moveDelay_Back_Min is below 999, the leg chains back into SetPos and the flag
        // flips. Otherwise the flag stays true, no callback is set, and this go leg is the last
        // one.
        if (moveDelay_Back_Min < waitTimeMax )
        { 
            tp.eventReceiver = gameObject;
            tp.callWhenFinished="SetPos";
            isPosOver = !isPosOver;
        }
    }

    void SetScale()
    {
        // Incremented first, so it is 1 on the go leg and 2 on the back leg of a round.
        scaleTime++;

        if (isScaleChange)
        {
            curScaleX = UnityEngine.Random.Range(scaleX_Min, scaleX_Max);
            curScaleY = UnityEngine.Random.Range(scaleY_Min, scaleY_Max);
        }
        if (isScaleOver)
        {
            curScaleDurTime = UnityEngine.Random.Range(scaleDurTime_Go_Min, scaleDurTime_Go_Max);
            curScaleDelayTime = UnityEngine.Random.Range(scaleDelay_Go_Min, scaleDelay_Go_Max);
        }
        else {
            curScaleDurTime = UnityEngine.Random.Range(scaleDurTime_Back_Min, scaleDurTime_Back_Max);
            curScaleDelayTime = UnityEngine.Random.Range(scaleDelay_Back_Min, scaleDelay_Back_Max);
        }

        TweenScale ts = UITweener.Begin<TweenScale>( gameObject , curScaleDurTime );
        ts.from = gameObject.transform.localScale;
        if (isScaleOver)
        {
            ts.to = new Vector3(curScaleX, curScaleY,1);
        }
        else
        {
            ts.to = originalScale;
        }

        ts.duration = curScaleDurTime;
        ts.delay = curScaleDelayTime;
        if (scaleAnCurve.length > 0)
        { 
            ts.animationCurve = scaleAnCurve;
        }

        // Trace with isScaleOver starting true. Call 1 goes to (curScaleX, curScaleY, 1), flips
        // the flag to false and assigns the callback. Call 2 returns to originalScale, flips the
        // flag back to true, resets scaleTime and returns before assigning the callback, so the
        // next Run starts again with a go leg.
        if (scaleDelay_Back_Min < waitTimeMax )
        {
            isScaleOver = !isScaleOver;

            if (scaleTime == 2)
            {
                scaleTime = 0;
                return;
            }

            ts.eventReceiver = gameObject;
            ts.callWhenFinished = "SetScale";
  
        }
    }

    void SetRotate()
    {
        // Without isRotateChange, the angle drawn in Run is reused on every go leg.
        if (isRotateChange)
        {
            curRotateValue = UnityEngine.Random.Range(rotateValue_Min, rotateValue_Max);
        }
        if (isRotateOver)
        {
            curRoateDurTime = UnityEngine.Random.Range(rotateDurTime_Go_Min, rotateDurTime_Go_Max);
            curRotateDelay = UnityEngine.Random.Range(rotateDelay_Go_Min, rotateDelay_Go_Max);
        }
        else {
            curRoateDurTime = UnityEngine.Random.Range(rotateDurTime_Back_Min, rotateDurTime_Back_Max);
            curRotateDelay = UnityEngine.Random.Range(rotateDelay_Back_Min, rotateDelay_Back_Max);
        }


        TweenRotation tr = UITweener.Begin<TweenRotation>( gameObject , curRoateDurTime );
        tr.from = new Vector3(gameObject.transform.localEulerAngles.x , gameObject.transform.localEulerAngles.y ,gameObject.transform.localEulerAngles.z);
        if (isRotateOver)
        {
            // Only z is animated: x and y are held at their current Euler values, while z goes to
            // curRotateValue on go legs and to 0 on back legs.
            tr.to = new Vector3(gameObject.transform.localEulerAngles.x , gameObject.transform.localEulerAngles.y ,curRotateValue );
        }
        else {
            tr.to = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, 0);
        }

        tr.duration = curRoateDurTime;
        tr.delay = curRotateDelay;
        if (rotateAnCurve.length > 0)
        { 
            tr.animationCurve = rotateAnCurve;
        }
        if (rotateDelay_Back_Min < waitTimeMax )
        { 
            tr.eventReceiver = gameObject;
            tr.callWhenFinished="SetRotate";
            isRotateOver = !isRotateOver;
        }
    }

    void SetAlpha()
    {
        if (isAlphaChange)
        {
            curAlphavalue = UnityEngine.Random.Range(alpha_Min, alpha_Max);
        }
        if (isAlphaOver)
        {
            curAlphaDur = UnityEngine.Random.Range(alphaDurTime_Go_Min, alphaDurTime_Go_Max);
            curAlphaDelay = UnityEngine.Random.Range(alphaDelay_Go_Min, alphaDelay_Go_Max);
        }
        else
        {
            curAlphaDur = UnityEngine.Random.Range(alphaDurTime_Back_Min, alphaDurTime_Back_Max);
            curAlphaDelay = UnityEngine.Random.Range(alphaDelay_Back_Min, alphaDelay_Back_Max);
        }

        TweenAlpha talpha = UITweener.Begin<TweenAlpha>( gameObject , curAlphaDur );

        UISprite originalSprite = gameObject.GetComponent<UISprite>();
        UI2DSprite originalSprite2D = gameObject.GetComponent<UI2DSprite>();
        // A SpriteRenderer is also accepted here, read through its color's alpha, after UISprite
        // and UI2DSprite.
        SpriteRenderer originalSprite2D_Static = gameObject.GetComponent<SpriteRenderer>();

        if (originalSprite != null)
        { 
            talpha.from = originalSprite.alpha;
        }
        else if (originalSprite2D != null)
        { 
            talpha.from = originalSprite2D.alpha;
        }
        else if (originalSprite2D_Static != null)
        {
            talpha.from = originalSprite2D_Static.color.a;
        }
        else { 
            // With none of the three sprite types present, from is not set and only this error is
            // logged.
            Debuger.LogError("没有精灵！！！！！！！！！！！！");
        }

        if (isAlphaOver)
        {
            talpha.to = curAlphavalue;
        }
        else {
            // Back legs return to the alpha captured by Run at the moment it was called.
            talpha.to = originalAlpha;
        }
        talpha.duration = curAlphaDur;
        talpha.delay = curAlphaDelay;
        if (alphaAnCurve.length > 0)
        { 
           talpha.animationCurve = alphaAnCurve; 
        }

        if (alphaDelay_Back_Min < waitTimeMax )
        { 
            talpha.eventReceiver = gameObject;
            talpha.callWhenFinished="SetAlpha";
            isAlphaOver = !isAlphaOver;
        }
    }

    void SetColor() {
        // Color alternates direction rather than target: go legs tween from color_Begin to
        // color_End and back legs do the reverse, each drawing from its own duration and delay
        // ranges.
        if (isColorOver)
        {
            curColorDur = UnityEngine.Random.Range(colorDur_Go_Min, colorDur_Go_Max);
            curColorDelay = UnityEngine.Random.Range(colorDelay_Go_Min, colorDelay_Go_Max);
        }
        else
        {
            curColorDur = UnityEngine.Random.Range(colorDur_Back_Min, colorDur_Back_Max);
            curColorDelay = UnityEngine.Random.Range(colorDelay_Back_Min, colorDelay_Back_Max);
        }

        TweenColor tc = UITweener.Begin<TweenColor>(gameObject , curColorDur );
        if (isColorOver)
        {
            tc.from = color_Begin;
            tc.to = color_End;
        }
        else { 
            tc.from = color_End;
            tc.to = color_Begin;
        }
        tc.duration = curColorDur;
        tc.delay = curColorDelay;
        if (colorAnCurve.length > 0)
        { 
           tc.animationCurve = colorAnCurve; 
        }

        // Uses the same 999 threshold as the other channels, checked here on colorDelay_Back_Min.
        if (colorDelay_Back_Min < waitTimeMax )
        {
            tc.eventReceiver = gameObject;
            tc.callWhenFinished="SetColor";
            isColorOver = !isColorOver;
        }
    }

    /// <summary>
    /// Destroys every TweenPosition, TweenScale, TweenRotation, TweenAlpha and TweenColor component
    /// on this object; Unity completes each Destroy at the end of the frame. Once those tweens are
    /// gone, they fire no more finish callbacks into the Set methods.
    /// </summary>
    public void DestoryTweens() { 
        TweenPosition[] tps = gameObject.GetComponents<TweenPosition>();
        for( int i=0;i<tps.Length;i++)
        { 
            Destroy( tps[i] );
        }

        TweenScale[] tss = gameObject.GetComponents<TweenScale>();
        for( int i=0;i<tss.Length;i++)
        { 
            Destroy( tss[i] );
        }

        TweenRotation[] trs = gameObject.GetComponents<TweenRotation>();
        for( int i=0;i<trs.Length;i++)
        { 
            Destroy( trs[i] );
        }

        TweenAlpha[] tas = gameObject.GetComponents<TweenAlpha>();
        for( int i=0;i<tas.Length;i++)
        { 
            Destroy( tas[i] );
        }

        TweenColor[] tcs = gameObject.GetComponents<TweenColor>();
        for (int i = 0; i < tcs.Length; i++)
        {
            Destroy(tcs[i]);
        }
    }

    /// <summary>
    /// Ignores its argument and starts a round through Run.
    /// </summary>
    void ClickShine(string param) {
        Run();
    }

    /// <summary>
    /// Return values are captured before any channel starts, so back legs go to the state at the
    /// moment of this call.
    /// </summary>
    void Run() { 
    
    
        UISprite originalSprite = gameObject.GetComponent<UISprite>();
        UI2DSprite originalSprite2D = gameObject.GetComponent<UI2DSprite>();
        SpriteRenderer originalSprite2D_Static = gameObject.GetComponent<SpriteRenderer>();
        // The order of preference is UISprite, then UI2DSprite, then SpriteRenderer; with none of
        // them, originalAlpha keeps its previous value (0 on the first call) and an error is
        // logged.
        if (originalSprite != null)
        { 
            originalAlpha = originalSprite.alpha;
        }
        else if (originalSprite2D != null)
        { 
            originalAlpha = originalSprite2D.alpha;
        }
        else if (originalSprite2D_Static != null)
        {
            originalAlpha = originalSprite2D_Static.color.a;
        }
        else { 
            Debuger.LogError("没有精灵！！！！！！！！！！！！");
        }
        // The position and scale at click time too, for the move and scale return legs.
        originalPos = gameObject.transform.localPosition;
        originalScale = gameObject.transform.localScale;

        if (isMove)
        {
            // The targets are drawn right after StartCoroutine, but the coroutine reaches SetPos
            // only after its WaitForSeconds yield, so the first go leg uses these values.
            StartCoroutine(WaitToRunMove(moveWaitTime));
            curPosX = UnityEngine.Random.Range(moveX_Min, moveX_Max);
            curPosY = UnityEngine.Random.Range(moveY_Min, moveY_Max);
        }

        if (isScale)
        {
            StartCoroutine(WaitToRunScale(scaleWaitTime));
            curScaleX = UnityEngine.Random.Range(scaleX_Min, scaleX_Max);
            curScaleY = UnityEngine.Random.Range(scaleY_Min, scaleY_Max);
        }

        if (isRotate)
        {
            StartCoroutine(WaitToRunRotate(rotateWaitTime));
            curRotateValue = UnityEngine.Random.Range(rotateValue_Min, rotateValue_Max);
        }

        if (isAlpha)
        {
            StartCoroutine(WaitToRunAlpha(alphaWaitTime));
            curAlphavalue = UnityEngine.Random.Range(alpha_Min, alpha_Max);
        }

        if (isColor)
        {
            // Color needs no target draw because it tweens between the fixed color_Begin and
            // color_End.
            StartCoroutine(WaitToRunColor(colorWaitTime));
        }
    }
}
