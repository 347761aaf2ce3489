/*
 * Drives looping or one-pass tweens of an object's local position, scale, Z rotation, alpha and
 * color by chaining NGUI tween components. Start records the original transform and the alpha and
 * color of the first sprite-like component found, then calls Run unless isChangeYiLun is set, in
 * which case ClickShine calls Run instead. Run starts one delayed coroutine per enabled channel,
 * and each coroutine calls that channel's Set method. Each Set method alternates between a go
 * tween toward a random target and a back tween toward the recorded original. It re-arms itself by
 * naming itself as the tween's finish callback, so the channels run independently and share only
 * the recorded originals.
 */
using UnityEngine;
using System.Collections;

public class PosScaleRotateAlphaChangeSubsection : MonoBehaviour
{
    /// <summary>
    /// When set, Start plays nothing, and each ClickShine call plays one go-and-back pass per
    /// channel. Position and scale snap to their originals before each go phase, alpha's start is
    /// forced to originalAlpha, and the back tween ends without re-arming.
    /// </summary>
    public bool isChangeYiLun = false;  //走完退回是否分开计算参数

    #region 位置
    public bool isMove = false;
    /// <summary>
    /// When true, SetPos draws a new offset on every call; otherwise the offset drawn once in Run
    /// is reused for every pass.
    /// </summary>
    public bool isMoveChange = false;   //是否每次运动随机值
    public float moveWaitTime = 0;
    /// <summary>
    /// Offsets are added to the position at the start of each go tween, so they are relative: with
    /// an X range of 10..10 and an object at x=5, the go tween ends at x=15.
    /// </summary>
    public float moveX_Min = 0;
    public float moveX_Max = 0;
    public float moveY_Min = 0;
    public float moveY_Max = 0;
    /// <summary>
    /// Go and back durations and delays are drawn anew on every call from their own Min..Max
    /// ranges; with equal bounds Random.Range returns that bound.
    /// </summary>
    public float moveDurTime_Go_Min = 0;
    public float moveDurTime_Go_Max = 0;
    public float moveDurTime_Back_Min = 0;
    public float moveDurTime_Back_Max = 0;
    public float moveDelay_Go_Min = 0;
    public float moveDelay_Go_Max = 0;
    /// <summary>
    /// moveDelay_Back_Min also gates chaining: a value of waitTimeMax (999) or more leaves SetPos
    /// without a finish callback, so only one go tween plays.
    /// </summary>
    public float moveDelay_Back_Min = 0;
    public float moveDelay_Back_Max = 0;
    /// <summary>
    /// Must be assigned, since SetPos reads its length; a curve with no keys leaves the tween's own
    /// curve in place.
    /// </summary>
    public AnimationCurve moveAnCurve = null;

    /// <summary>
    /// Holds an offset from the go tween's starting position, not an absolute point.
    /// </summary>
    private float curPosX = 0;  //当前目标点
    private float curPosY = 0;

    #endregion

    #region 缩放
    public bool isScale = false;
    public bool isScaleChange = false;  //是否每次运动随机值
    public float scaleWaitTime = 0;
    /// <summary>
    /// When set, the Y scale copies the drawn X scale so the go target keeps a uniform ratio.
    /// </summary>
    public bool isYueShuBiLi = false;
    /// <summary>
    /// Scale ranges are absolute targets: the go tween ends at (X, Y, 1) whatever the original
    /// scale was, so a Z scale other than 1 is overwritten.
    /// </summary>
    public float scaleX_Min = 0;
    public float scaleX_Max = 0;
    public float scaleY_Min = 0;
    public float scaleY_Max = 0;
    public float scaleDurTime_Go_Min = 0;
    public float scaleDurTime_Go_Max = 0;
    public float scaleDurTime_Back_Min = 0;
    public float scaleDurTime_Back_Max = 0;
    public float scaleDelay_Go_Min = 0;
    public float scaleDelay_Go_Max = 0;
    public float scaleDelay_Back_Min = 0;
    public float scaleDelay_Back_Max = 0;
    public AnimationCurve scaleAnCurve = null;
    private float curScaleX = 0; //当前缩放值
    private float curScaleY = 0;

    #endregion

    #region 旋转
    public bool isRotate = false;
    public bool isRotateChange = false; //是否每次运动随机值
    public float rotateWaitTime = 0;
    /// <summary>
    /// Absolute local Z Euler angle in degrees targeted by the go tween; X and Y keep their current
    /// values.
    /// </summary>
    public float rotateValue_Min = 0;
    public float rotateValue_Max = 0;
    public float rotateDurTime_Go_Min = 0;
    public float rotateDurTime_Go_Max = 0;
    public float rotateDurTime_Back_Min = 0;
    public float rotateDurTime_Back_Max = 0;
    public float rotateDelay_Go_Min = 0;
    public float rotateDelay_Go_Max = 0;
    public float rotateDelay_Back_Min = 0;
    public float rotateDelay_Back_Max = 0;
    public AnimationCurve rotateAnCurve = null;
    private float curRotateValue = 0;

    #endregion

    #region 透明
    public bool isAlpha = false;
    public bool isAlphaChange = false;  //是否每次运动随机值
    public float alphaWaitTime = 0;
    /// <summary>
    /// Target alpha of the go tween; the back tween always returns to originalAlpha.
    /// </summary>
    public float alpha_Min = 0;
    public float alpha_Max = 0;
    public float alphaDurTime_Go_Min = 0;
    public float alphaDurTime_Go_Max = 0;
    public float alphaDurTime_Back_Min = 0;
    public float alphaDurTime_Back_Max = 0;
    public float alphaDelay_Go_Min = 0;
    public float alphaDelay_Go_Max = 0;
    public float alphaDelay_Back_Min = 0;
    public float alphaDelay_Back_Max = 0;
    public AnimationCurve alphaAnCurve = null;
    private float curAlphavalue = 0;

    #endregion

    #region 颜色
    public bool isColor = false;
    public float colorWaitTime = 0;
    /// <summary>
    /// When set, color tweens start from and return to the color read from the sprite instead of
    /// color_Begin.
    /// </summary>
    public bool xuYaoChuShiSe = false;
    public Color color_Begin = Color.black;
    public Color color_End = Color.black;
    public float colorDur_Go_Min = 0;
    public float colorDur_Go_Max = 0;
    public float colorDur_Back_Min = 0;
    public float colorDur_Back_Max = 0;
    public float colorDelay_Go_Min = 0;
    public float colorDelay_Go_Max = 0;
    public float colorDelay_Back_Min = 0;
    public float colorDelay_Back_Max = 0;

    public AnimationCurve colorAnCurve = null;

    #endregion

    #region 需要参数

    /// <summary>
    /// Read in Start and, in isChangeYiLun mode, again on the first ClickShine; SetAlpha uses it as
    /// the back target.
    /// </summary>
    private float originalAlpha = 0;

    #endregion

    #region 内部自动变量
    private float curPosDur = 0;
    private float curPosDelay = 0;
    private float curScaleDurTime = 0;
    private float curScaleDelayTime = 0;
    private float curRoateDurTime = 0;
    private float curRotateDelay = 0;
    /// <summary>
    /// Captured at the start of each go phase of SetRotate, so each back tween returns to the angle
    /// its go tween began from.
    /// </summary>
    private float originalZ = 0;    //原始Rotation的Z值

    private float curAlphaDur = 0;
    private float curAlphaDelay = 0;

    private float curColorDur = 0;
    private float curColorDelay = 0;

    #endregion

    /// <summary>
    /// Guards ClickShine so the originals are re-read only on its first call.
    /// </summary>
    private bool isGetOriginalValue = false;

    private Vector3 originalPos = Vector3.zero;    //原始位置
    private Vector3 originalScale = Vector3.one;    //原始值
    /// <summary>
    /// Stays black when the only component found is a UIPanel, since no color is read for it.
    /// </summary>
    private Color originalColor = Color.black;
    /// <summary>
    /// Threshold for the back-delay minimums: only values below it let a Set method chain its next
    /// tween.
    /// </summary>
    private float waitTimeMax = 999;
    /// <summary>
    /// Each *Over flag is true when the next call of its Set method plays the go phase and false
    /// for the back phase; every chained call flips it.
    /// </summary>
    private bool isPosOver = true;
    private bool isPosFinish = true;
    private bool isScaleOver = true;
    private bool isScaleFinish = true;
    private bool isRotateOver = true;
    private bool isRotateFinish = true;
    private bool isAlphaOver = true;
    private bool isAlphaFinish = true;
    private bool isColorOver = true;
    private bool isColorFinish = true;

    /// <summary>
    /// Records the starting transform, then the alpha and color of the first of UISprite,
    /// UI2DSprite, SpriteRenderer and UIPanel present, in that order; with none, it logs an error
    /// and originalAlpha stays 0.
    /// </summary>
    void Start()
    {
        originalPos = gameObject.transform.localPosition;
        originalScale = gameObject.transform.localScale;
        UISprite tempSprite1 = gameObject.GetComponent<UISprite>();
        UI2DSprite tempSprite2 = gameObject.GetComponent<UI2DSprite>();
        SpriteRenderer tempSprite3 = gameObject.GetComponent<SpriteRenderer>();
        UIPanel tempSprite4 = gameObject.GetComponent<UIPanel>();
        if (tempSprite1 != null)
        {
            originalAlpha = tempSprite1.alpha;
            originalColor = tempSprite1.color;
        }
        else if (tempSprite2 != null)
        {
            originalAlpha = tempSprite2.alpha;
            originalColor = tempSprite2.color;
        }
        else if (tempSprite3 != null)
        {
            originalAlpha = tempSprite3.color.a;
            originalColor = tempSprite3.color;
        }
        else if (tempSprite4 != null)
        {
            originalAlpha = tempSprite4.alpha;
        }
        else
        {
            Debuger.LogError("没有精灵！！！！！！！！！！！！");
        }
        // In isChangeYiLun mode nothing plays until ClickShine calls Run.
        if (isChangeYiLun)
            return;
        Run();
    }

    /// <summary>
    /// Each WaitToRun coroutine delays its channel's first Set call by that channel's wait time;
    /// later calls come from tween finish callbacks, not from these.
    /// </summary>
    IEnumerator WaitToRunColor(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SetColor();
    }
    IEnumerator WaitToRunAlpha(float waitTime)
    {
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
    IEnumerator WaitToRunMove(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SetPos();
    }

    void Update()
    {
    }

    /// <summary>
    /// Plays one position tween and, when chaining is enabled, names itself as that tween's finish
    /// callback, so the object moves go, back, go and so on.
    /// </summary>
    void SetPos()
    {
        if (!isMove)
            return;
        isPosFinish = false;
        if (isMoveChange)
        {
            curPosX = Random.Range(moveX_Min, moveX_Max);
            curPosY = Random.Range(moveY_Min, moveY_Max);
        }
        // The phase flag picks which delay and duration ranges are drawn.
        if (isPosOver)
        {
            curPosDelay = Random.Range(moveDelay_Go_Min, moveDelay_Go_Max);
            curPosDur = Random.Range(moveDurTime_Go_Min, moveDurTime_Go_Max);
        }
        else
        {
            curPosDelay = Random.Range(moveDelay_Back_Min, moveDelay_Back_Max);
            curPosDur = Random.Range(moveDurTime_Back_Min, moveDurTime_Back_Max);

        }

        // Snapping to originalPos makes each isChangeYiLun go offset measure from the same point.
        if (isChangeYiLun && isPosOver)
        {
            gameObject.transform.localPosition = originalPos;
        }

        // UITweener.Begin gets or adds the TweenPosition on this object, so each call reconfigures
        // the same component rather than stacking new ones.
        TweenPosition tp = UITweener.Begin<TweenPosition>(gameObject, curPosDur);
        tp.ignoreTimeScale = false;
        // Starting from the current position lets a back tween begin wherever the go tween
        // stopped.
        tp.from = gameObject.transform.localPosition;
        if (isPosOver)
        {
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
        // Traced with isChangeYiLun off, the go tween flips the flag from true to false, finishes
        // and calls SetPos. The back tween flips it from false to true, finishes and calls SetPos
        // again, looping with no end.
        if (moveDelay_Back_Min < waitTimeMax)
        {
            tp.eventReceiver = gameObject;
            // In isChangeYiLun mode the back tween gets no callback: the flag is reset to go and
            // the pass ends until the next ClickShine.
            if (!isPosOver && isChangeYiLun)
            {
                isPosOver = !isPosOver;
                return;
            }
            tp.callWhenFinished = "SetPos";
            isPosOver = !isPosOver;
        }
    }

    IEnumerator WaitPosFinish(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (isChangeYiLun)
        {
            isPosFinish = true;
        }
    }

    void SetScale()  //改变物体比例大小
    {
        if (!isScale)
            return;
        isScaleFinish = false;
        // Drawn each call only when isScaleChange is set; otherwise Run's draw is reused.
        if (isScaleChange)
        {
            curScaleX = Random.Range(scaleX_Min, scaleX_Max);
            if (isYueShuBiLi)
            {
                curScaleY = curScaleX;
            }
            else
            {
                curScaleY = Random.Range(scaleY_Min, scaleY_Max);
            }
        }
        if (isScaleOver)
        {
            curScaleDurTime = Random.Range(scaleDurTime_Go_Min, scaleDurTime_Go_Max);
            curScaleDelayTime = Random.Range(scaleDelay_Go_Min, scaleDelay_Go_Max);
        }
        else
        {
            curScaleDurTime = Random.Range(scaleDurTime_Back_Min, scaleDurTime_Back_Max);
            curScaleDelayTime = Random.Range(scaleDelay_Back_Min, scaleDelay_Back_Max);
        }

        // Restores originalScale before each isChangeYiLun go pass so the tween starts from it.
        if (isChangeYiLun && isScaleOver)
        {
            gameObject.transform.localScale = originalScale;
        }

        TweenScale ts = UITweener.Begin<TweenScale>(gameObject, curScaleDurTime);
        ts.ignoreTimeScale = false;
        ts.from = gameObject.transform.localScale;
        if (isScaleOver)
        {
            ts.to = new Vector3(curScaleX, curScaleY, 1);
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
        // Same chaining and pass-ending rules as SetPos, gated by scaleDelay_Back_Min.
        if (scaleDelay_Back_Min < waitTimeMax)
        {
            ts.eventReceiver = gameObject;
            if (!isScaleOver && isChangeYiLun)
            {
                isScaleOver = !isScaleOver;
                return;
            }
            ts.callWhenFinished = "SetScale";
            isScaleOver = !isScaleOver;
        }
    }

    IEnumerator WaitToFinishScale(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (!isChangeYiLun)
        {
            isScaleFinish = true;
        }
    }

    void SetRotate() //改变物体角度
    {
        if (!isRotate)
            return;
        isRotateFinish = false;
        if (isRotateChange)
        {
            curRotateValue = Random.Range(rotateValue_Min, rotateValue_Max);
        }
        // Recording Z here, before the go tween moves it, gives the back tween its return angle;
        // unlike position and scale, nothing snaps rotation back before an isChangeYiLun go pass.
        if (isRotateOver)
        {
            originalZ = gameObject.transform.localEulerAngles.z;
            curRoateDurTime = Random.Range(rotateDurTime_Go_Min, rotateDurTime_Go_Max);
            curRotateDelay = Random.Range(rotateDelay_Go_Min, rotateDelay_Go_Max);
        }
        else
        {
            curRoateDurTime = Random.Range(rotateDurTime_Back_Min, rotateDurTime_Back_Max);
            curRotateDelay = Random.Range(rotateDelay_Back_Min, rotateDelay_Back_Max);
        }

        TweenRotation tr = UITweener.Begin<TweenRotation>(gameObject, curRoateDurTime);
        tr.ignoreTimeScale = false;
        // localEulerAngles reports Z within 0..360, so an object at -30 degrees starts from 330.
        tr.from = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, gameObject.transform.localEulerAngles.z);
        if (isRotateOver)
        {
            tr.to = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, curRotateValue);
        }
        else
        {
            tr.to = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, originalZ);
        }
        tr.duration = curRoateDurTime;
        tr.delay = curRotateDelay;
        if (rotateAnCurve.length > 0)
        {
            tr.animationCurve = rotateAnCurve;
        }
        // Same chaining and pass-ending rules as SetPos, gated by rotateDelay_Back_Min.
        if (rotateDelay_Back_Min < waitTimeMax)
        {
            tr.eventReceiver = gameObject;
            if (!isRotateOver && isChangeYiLun)
            {
                isRotateOver = !isRotateOver;
                return;
            }
            tr.callWhenFinished = "SetRotate";
            isRotateOver = !isRotateOver;
        }
    }

    IEnumerator WaitRotateFinish(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (!isChangeYiLun)
        {
            isRotateFinish = true;
        }
    }

    void SetAlpha() //透明
    {
        if (!isAlpha)
            return;
        isAlphaFinish = false;
        if (isAlphaChange)
        {
            curAlphavalue = Random.Range(alpha_Min, alpha_Max);
        }
        if (isAlphaOver)
        {
            curAlphaDur = Random.Range(alphaDurTime_Go_Min, alphaDurTime_Go_Max);
            curAlphaDelay = Random.Range(alphaDelay_Go_Min, alphaDelay_Go_Max);
        }
        else
        {
            curAlphaDur = Random.Range(alphaDurTime_Back_Min, alphaDurTime_Back_Max);
            curAlphaDelay = Random.Range(alphaDelay_Back_Min, alphaDelay_Back_Max);
            
        }

        TweenAlpha ta = UITweener.Begin<TweenAlpha>(gameObject, curAlphaDur);
        ta.ignoreTimeScale = false;
        // The start alpha is read with the same component precedence as Start; with none found,
        // ta.from is not set here.
        UISprite tempSprite1 = gameObject.GetComponent<UISprite>();
        UI2DSprite tempSprite2 = gameObject.GetComponent<UI2DSprite>();
        SpriteRenderer tempSprite3 = gameObject.GetComponent<SpriteRenderer>();
        UIPanel tempSprite4 = gameObject.GetComponent<UIPanel>();

        if (tempSprite1 != null)
        {
            ta.from = tempSprite1.alpha;
        }
        else if (tempSprite2 != null)
        {
            ta.from = tempSprite2.alpha;
        }
        else if (tempSprite3 != null)
        {
            ta.from = tempSprite3.color.a;
        }
        else if (tempSprite4 != null)
        {
            ta.from = tempSprite4.alpha;
        }
        else
        {
            Debuger.LogError("没有精灵！！！！！！！！！！！！");
        }

        // In isChangeYiLun mode this replaces the value read above, so every pass fades from the
        // same level.
        if (isChangeYiLun && isAlphaOver)
        {
            ta.from = originalAlpha;
        }

        if (isAlphaOver)
        {
            ta.to = curAlphavalue;
        }
        else
        {
            ta.to = originalAlpha;
        }

        ta.duration = curAlphaDur;
        ta.delay = curAlphaDelay;
        if (alphaAnCurve.length > 0)
        {
            ta.animationCurve = alphaAnCurve;
        }
        // Same chaining and pass-ending rules as SetPos, gated by alphaDelay_Back_Min.
        if (alphaDelay_Back_Min < waitTimeMax)
        {
            ta.eventReceiver = gameObject;
            if (!isAlphaOver && isChangeYiLun)
            {
                isAlphaOver = !isAlphaOver;
                return;
            }
            ta.callWhenFinished = "SetAlpha";
            isAlphaOver = !isAlphaOver;
        }
    }

    IEnumerator WaitAlphaFinish(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (!isChangeYiLun)
        {
            isAlphaFinish = true;
        }
    }

    void SetColor() //颜色
    {
        if (!isColor)
            return;
        isColorFinish = false;
        // Color has no random target; only its timing is drawn per call.
        if (isColorOver)
        {
            curColorDur = Random.Range(colorDur_Go_Min, colorDur_Go_Max);
            curColorDelay = Random.Range(colorDelay_Go_Min, colorDelay_Go_Max);
        }
        else
        {
            curColorDur = Random.Range(colorDur_Back_Min, colorDur_Back_Max);
            curColorDelay = Random.Range(colorDelay_Back_Min, colorDelay_Back_Max);
        }

        TweenColor tc = UITweener.Begin<TweenColor>(gameObject, curColorDur);
        tc.ignoreTimeScale = false;
        // Go runs from the start color to color_End and back runs from color_End to the start
        // color, with originalColor as the start color when xuYaoChuShiSe is set; the back tween
        // always starts at color_End.
        if (isColorOver)
        {
            if (xuYaoChuShiSe)
            {
                tc.from = originalColor;
            }
            else
            {
                tc.from = color_Begin;
            }
            tc.to = color_End;
        }
        else
        {
            tc.from = color_End;
            if (xuYaoChuShiSe)
            {
                tc.to = originalColor;
            }
            else
            {
                tc.to = color_Begin;
            }
        }
        tc.duration = curColorDur;
        tc.delay = curColorDelay;
        if (colorAnCurve.length > 0)
        {
            tc.animationCurve = colorAnCurve;
        }
        // Same chaining and pass-ending rules as SetPos, gated by colorDelay_Back_Min.
        if (colorDelay_Back_Min < waitTimeMax)
        {
            tc.eventReceiver = gameObject;
            if (!isColorOver && isChangeYiLun)
            {
                isColorOver = !isColorOver;
                return;
            }
            tc.callWhenFinished = "SetColor";
            isColorOver = !isColorOver;
        }
    }
    IEnumerator WaitColorFinish(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (!isChangeYiLun)
        {
            isColorFinish = true;
        }
    }

    /// <summary>
    /// Removes every tween component of the five kinds from the object, which stops the chains
    /// because the finish callbacks come from those tweens. Unity's Destroy takes effect at the end
    /// of the frame, and a WaitToRun coroutine still pending adds a fresh tween when it fires.
    /// </summary>
    public void DestoryTweens()
    {
        TweenPosition[] tp = gameObject.GetComponents<TweenPosition>();
        for (int i = 0; i < tp.Length; i++)
        {
            Destroy(tp[i]);
        }
        TweenScale[] ts = gameObject.GetComponents<TweenScale>();
        for (int i = 0; i < ts.Length; i++)
        {
            Destroy(ts[i]);
        }
        TweenRotation[] tr = gameObject.GetComponents<TweenRotation>();
        for (int i = 0; i < tr.Length; i++)
        {
            Destroy(tr[i]);
        }
        TweenAlpha[] ta = gameObject.GetComponents<TweenAlpha>();
        for (int i = 0; i < ta.Length; i++)
        {
            Destroy(ta[i]);
        }
        TweenColor[] tc = gameObject.GetComponents<TweenColor>();
        for (int i = 0; i < tc.Length ; i++)
        {
            Destroy(tc[i]);
        }       
    }

    /// <summary>
    /// Starts one pass of every enabled channel in isChangeYiLun mode and does nothing otherwise.
    /// The first call re-reads the originals, replacing those from Start, so later passes return to
    /// where the object stood at that first call.
    /// </summary>
    void ClickShine(string param)
    {
        if (!isChangeYiLun)
            return;
        if (!isGetOriginalValue)
        {
            isGetOriginalValue = true;
            originalPos = gameObject.transform.localPosition;
            originalScale = gameObject.transform.localScale;
            UISprite tempSprite1 = gameObject.GetComponent<UISprite>();
            UI2DSprite tempSprite2 = gameObject.GetComponent<UI2DSprite>();
            SpriteRenderer tempSprite3 = gameObject.GetComponent<SpriteRenderer>();
            UIPanel tempSprite4 = gameObject.GetComponent<UIPanel>();
            if (tempSprite1 != null)
            {
                originalAlpha = tempSprite1.alpha;
                originalColor = tempSprite1.color;
            }
            else if (tempSprite2 != null)
            {
                originalAlpha = tempSprite2.alpha;
                originalColor = tempSprite2.color;
            }
            else if (tempSprite3 != null)
            {
                originalAlpha = tempSprite3.color.a;
                originalColor = tempSprite3.color;
            }
            else if (tempSprite4 != null)
            {
                originalAlpha = tempSprite4.alpha;
            }
            else
            {
                Debuger.LogError("没有精灵！！！！！！！！！！！！");
            }
        }

        Run();
    }

    /// <summary>
    /// Schedules each enabled channel's first Set call and draws its initial random target. The
    /// draws made after StartCoroutine still happen before the Set call, because WaitForSeconds
    /// suspends the coroutine before it reaches Set.
    /// </summary>
    void Run()
    {
        if (isMove)
        {
            StartCoroutine(WaitToRunMove(moveWaitTime));
            curPosX = Random.Range(moveX_Min, moveX_Max);
            curPosY = Random.Range(moveY_Min, moveY_Max);
        }
        if (isScale)
        {
            StartCoroutine(WaitToRunScale(scaleWaitTime));
            curScaleX = Random.Range(scaleX_Min, scaleX_Max);
            // With isYueShuBiLi set, Y copies X here too, so the ratio holds when isScaleChange is off.
            curScaleY = isYueShuBiLi ? curScaleX : Random.Range(scaleY_Min, scaleY_Max);
        }
        if (isRotate)
        {
            StartCoroutine(WaitToRunRotate(rotateWaitTime));
            curRotateValue = Random.Range(rotateValue_Min, rotateValue_Max);
        }
        if (isAlpha)
        {
            StartCoroutine(WaitToRunAlpha(alphaWaitTime));
            curAlphavalue = Random.Range(alpha_Min, alpha_Max);
        }
        if (isColor)
            StartCoroutine(WaitToRunColor(colorWaitTime));
    }
}
