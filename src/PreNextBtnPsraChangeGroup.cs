/*
 * Plays a configured sequence of position, scale, rotation, alpha and color tween settings on its
 * own game object, one step at a time. DoRun waits the matching delay before each step, then
 * replaces the object's PosScaleRotateAlphaChangeSubsection component with a fresh one, and
 * SetParamValue copies that step's settings into it. Start launches the sequence at once unless
 * GameManager has disabled the button that anniuBianHao selects. For anniuBianHao 2, Update can
 * also launch it later, once the stage becomes ShengLi. The isRun flag keeps the two entry points
 * from launching it twice.
 */
using UnityEngine;
using System.Collections;

public class PreNextBtnPsraChangeGroup : MonoBehaviour
{
    public int anniuBianHao = 1;//1为上一级 2为下一关

    /// <summary>
    /// psraGroup and waitTimeGroup are parallel arrays: waitTimeGroup[i] seconds pass before
    /// psraGroup[i] is applied, so waitTimeGroup needs at least psraGroup.Length entries or DoRun
    /// goes out of range.
    /// </summary>
    public PsraStruct[] psraGroup;
    public float[] waitTimeGroup;

    /// <summary>
    /// Set once a DoRun coroutine has been started and never cleared, so at most one run is
    /// launched per component instance.
    /// </summary>
    private bool isRun;
    /// <summary>
    /// Index of the next step to apply; DoRun advances it and nothing resets it, so the steps play
    /// through once.
    /// </summary>
    private int curIndex;
       
    private void Start()
    {
        // Either early return leaves isRun false, so for anniuBianHao 2 the polling in Update can
        // still start the run later.
        if (!GameManager.GetInstance().isPreBtnEnable && anniuBianHao == 1)
        {
            return;
        }
        if (!GameManager.GetInstance().isNextBtnEnable && anniuBianHao == 2)
        {
            return;
        }
                    
        // The tiny initial wait only pushes the first step past the current frame; the real
        // per-step delays come from waitTimeGroup.
        StartCoroutine(DoRun(0.001f));
        isRun = true;
    }

    private void Update()
    {
        // Only the anniuBianHao 2 instance polls for a late start.
        if (anniuBianHao != 2)
        {
            return;
        }
        // From gate index 25 upward the late start never happens.
        if (GameManager.GetInstance().curGateIndex >= 25)
        {
            return;
        }
        // The check runs on every tenth frame (10, 20, 30, …); isRun makes the first successful
        // check the only one.
        if (Time.frameCount % 10 == 0 && !isRun &&
            GameManager.GetInstance().jieDuanBig == JieDuan.ShengLi)
        {
            StartCoroutine(DoRun(0.001f));
            isRun = true;
        }
    }

    IEnumerator DoRun(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Each pass waits waitTimeGroup[curIndex], applies psraGroup[curIndex], then advances; an
        // empty psraGroup ends the coroutine after the first wait.
        while (curIndex < psraGroup.Length)
        {
            yield return new WaitForSeconds(waitTimeGroup[curIndex]);
            // The previous step's component has its tweens stopped before it is destroyed, so they
            // do not keep animating alongside the next step's tweens.
            PosScaleRotateAlphaChangeSubsection pSRAOld = gameObject.GetComponent<PosScaleRotateAlphaChangeSubsection>();
            if (pSRAOld != null)
            {
                pSRAOld.DestoryTweens();
                Destroy(pSRAOld);
            }

            PosScaleRotateAlphaChangeSubsection pSRA = gameObject.AddComponent<PosScaleRotateAlphaChangeSubsection>();
            SetParamValue(pSRA, psraGroup[curIndex]);

            // Incremented only after the new component has been configured, so curIndex always
            // points at the step still to come.
            curIndex ++;
        }
    }
    /// <summary> 将参数赋值给pSRA </summary>
    private void SetParamValue(PosScaleRotateAlphaChangeSubsection pSRA_1, PsraStruct pSRA_2)
    {
        // Copies the move, scale, rotate, alpha and color groups field by field; a field added to
        // PsraStruct must also be added here or the new component keeps its own default for it.
        pSRA_1.isMove = pSRA_2.isMove;
        pSRA_1.isMoveChange = pSRA_2.isMoveChange;
        pSRA_1.moveWaitTime = pSRA_2.moveWaitTime;
        pSRA_1.moveX_Min = pSRA_2.moveX_Min;
        pSRA_1.moveX_Max = pSRA_2.moveX_Max;
        pSRA_1.moveY_Min = pSRA_2.moveY_Min;
        pSRA_1.moveY_Max = pSRA_2.moveY_Max;
        pSRA_1.moveDurTime_Go_Min = pSRA_2.moveDurTime_Go_Min;
        pSRA_1.moveDurTime_Go_Max = pSRA_2.moveDurTime_Go_Max;
        pSRA_1.moveDurTime_Back_Min = pSRA_2.moveDurTime_Back_Min;
        pSRA_1.moveDurTime_Back_Max = pSRA_2.moveDurTime_Back_Max;
        pSRA_1.moveDelay_Go_Min = pSRA_2.moveDelay_Go_Min;
        pSRA_1.moveDelay_Go_Max = pSRA_2.moveDelay_Go_Max;
        pSRA_1.moveDelay_Back_Min = pSRA_2.moveDelay_Back_Min;
        pSRA_1.moveDelay_Back_Max = pSRA_2.moveDelay_Back_Max;
        pSRA_1.moveAnCurve = pSRA_2.moveAnCurve;

        pSRA_1.isScale = pSRA_2.isScale;
        pSRA_1.isScaleChange = pSRA_2.isScaleChange;
        pSRA_1.scaleWaitTime = pSRA_2.scaleWaitTime;
        pSRA_1.scaleX_Min = pSRA_2.scaleX_Min;
        pSRA_1.scaleX_Max = pSRA_2.scaleX_Max;
        pSRA_1.scaleY_Min = pSRA_2.scaleY_Min;
        pSRA_1.scaleY_Max = pSRA_2.scaleY_Max;
        pSRA_1.scaleDurTime_Go_Min = pSRA_2.scaleDurTime_Go_Min;
        pSRA_1.scaleDurTime_Go_Max = pSRA_2.scaleDurTime_Go_Max;
        pSRA_1.scaleDurTime_Back_Min = pSRA_2.scaleDurTime_Back_Min;
        pSRA_1.scaleDurTime_Back_Max = pSRA_2.scaleDurTime_Back_Max;
        pSRA_1.scaleDelay_Go_Min = pSRA_2.scaleDelay_Go_Min;
        pSRA_1.scaleDelay_Go_Max = pSRA_2.scaleDelay_Go_Max;
        pSRA_1.scaleDelay_Back_Min = pSRA_2.scaleDelay_Back_Min;
        pSRA_1.scaleDelay_Back_Max = pSRA_2.scaleDelay_Back_Max;
        pSRA_1.scaleAnCurve = pSRA_2.scaleAnCurve;

        pSRA_1.isRotate = pSRA_2.isRotate;
        pSRA_1.isRotateChange = pSRA_2.isRotateChange;
        pSRA_1.rotateWaitTime = pSRA_2.rotateWaitTime;
        pSRA_1.rotateValue_Min = pSRA_2.rotateValue_Min;
        pSRA_1.rotateValue_Max = pSRA_2.rotateValue_Max;
        pSRA_1.rotateDurTime_Go_Min = pSRA_2.rotateDurTime_Go_Min;
        pSRA_1.rotateDurTime_Go_Max = pSRA_2.rotateDurTime_Go_Max;
        pSRA_1.rotateDurTime_Back_Min = pSRA_2.rotateDurTime_Back_Min;
        pSRA_1.rotateDurTime_Back_Max = pSRA_2.rotateDurTime_Back_Max;
        pSRA_1.rotateDelay_Go_Min = pSRA_2.rotateDelay_Go_Min;
        pSRA_1.rotateDelay_Go_Max = pSRA_2.rotateDelay_Go_Max;
        pSRA_1.rotateDelay_Back_Min = pSRA_2.rotateDelay_Back_Min;
        pSRA_1.rotateDelay_Back_Max = pSRA_2.rotateDelay_Back_Max;
        pSRA_1.rotateAnCurve = pSRA_2.rotateAnCurve;

        pSRA_1.isAlpha = pSRA_2.isAlpha;
        pSRA_1.isAlphaChange = pSRA_2.isAlphaChange;
        pSRA_1.alphaWaitTime = pSRA_2.alphaWaitTime;
        pSRA_1.alpha_Min = pSRA_2.alpha_Min;
        pSRA_1.alpha_Max = pSRA_2.alpha_Max;
        pSRA_1.alphaDurTime_Go_Min = pSRA_2.alphaDurTime_Go_Min;
        pSRA_1.alphaDurTime_Go_Max = pSRA_2.alphaDurTime_Go_Max;
        pSRA_1.alphaDurTime_Back_Min = pSRA_2.alphaDurTime_Back_Min;
        pSRA_1.alphaDurTime_Back_Max = pSRA_2.alphaDurTime_Back_Max;
        pSRA_1.alphaDelay_Go_Min = pSRA_2.alphaDelay_Go_Min;
        pSRA_1.alphaDelay_Go_Max = pSRA_2.alphaDelay_Go_Max;
        pSRA_1.alphaDelay_Back_Min = pSRA_2.alphaDelay_Back_Min;
        pSRA_1.alphaDelay_Back_Max = pSRA_2.alphaDelay_Back_Max;
        pSRA_1.alphaAnCurve = pSRA_2.alphaAnCurve;

        // Unlike the four groups above, the color group copies begin and end colors and
        // xuYaoChuShiSe instead of min/max value ranges.
        pSRA_1.isColor = pSRA_2.isColor;
        pSRA_1.colorWaitTime = pSRA_2.colorWaitTime;
        pSRA_1.xuYaoChuShiSe = pSRA_2.xuYaoChuShiSe;
        pSRA_1.color_Begin = pSRA_2.color_Begin;
        pSRA_1.color_End = pSRA_2.color_End;
        pSRA_1.colorDur_Go_Min = pSRA_2.colorDur_Go_Min;
        pSRA_1.colorDur_Go_Max = pSRA_2.colorDur_Go_Max;
        pSRA_1.colorDur_Back_Min = pSRA_2.colorDur_Back_Min;
        pSRA_1.colorDur_Back_Max = pSRA_2.colorDur_Back_Max;
        pSRA_1.colorDelay_Go_Min = pSRA_2.colorDelay_Go_Min;
        pSRA_1.colorDelay_Go_Max = pSRA_2.colorDelay_Go_Max;
        pSRA_1.colorDelay_Back_Min = pSRA_2.colorDelay_Back_Min;
        pSRA_1.colorDelay_Back_Max = pSRA_2.colorDelay_Back_Max;
        pSRA_1.colorAnCurve = pSRA_2.colorAnCurve;
    }
    
    /// <summary>
    /// Editor context-menu action that copies only the scale group of the first entry of a
    /// PsraChangeGroup on the same object into psraGroup[0]; it needs that component to be present
    /// and both arrays to be non-empty.
    /// </summary>
    [ContextMenu("FUZHIMOBAN_1")]
    private void CopyMoBan()
    {
        PsraChangeGroup psraChangeGroup_1 = gameObject.GetComponent<PsraChangeGroup>();
        psraGroup[0].isScale = psraChangeGroup_1.psraGroup[0].isScale;
        psraGroup[0].isScaleChange = psraChangeGroup_1.psraGroup[0].isScaleChange;
        psraGroup[0].scaleWaitTime = psraChangeGroup_1.psraGroup[0].scaleWaitTime;
        psraGroup[0].scaleX_Min = psraChangeGroup_1.psraGroup[0].scaleX_Min;
        psraGroup[0].scaleX_Max = psraChangeGroup_1.psraGroup[0].scaleX_Max;
        psraGroup[0].scaleY_Min = psraChangeGroup_1.psraGroup[0].scaleY_Min;
        psraGroup[0].scaleY_Max = psraChangeGroup_1.psraGroup[0].scaleY_Max;
        psraGroup[0].scaleDurTime_Go_Min = psraChangeGroup_1.psraGroup[0].scaleDurTime_Go_Min;
        psraGroup[0].scaleDurTime_Go_Max = psraChangeGroup_1.psraGroup[0].scaleDurTime_Go_Max;
        psraGroup[0].scaleDurTime_Back_Min = psraChangeGroup_1.psraGroup[0].scaleDurTime_Back_Min;
        psraGroup[0].scaleDurTime_Back_Max = psraChangeGroup_1.psraGroup[0].scaleDurTime_Back_Max;
        psraGroup[0].scaleDelay_Go_Min = psraChangeGroup_1.psraGroup[0].scaleDelay_Go_Min;
        psraGroup[0].scaleDelay_Go_Max = psraChangeGroup_1.psraGroup[0].scaleDelay_Go_Max;
        psraGroup[0].scaleDelay_Back_Min = psraChangeGroup_1.psraGroup[0].scaleDelay_Back_Min;
        psraGroup[0].scaleDelay_Back_Max = psraChangeGroup_1.psraGroup[0].scaleDelay_Back_Max;
        psraGroup[0].scaleAnCurve = psraChangeGroup_1.psraGroup[0].scaleAnCurve;
    }
}
