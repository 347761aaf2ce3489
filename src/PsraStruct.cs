/*
 * Serializable set of tuning values, with no logic of its own, for five animated channels: move,
 * scale, rotate, alpha and color. Each channel follows one pattern: an is-flag, a wait time, a
 * value range, Min/Max pairs for the go and back durations and delays, and an AnimationCurve.
 * Because the class is marked Serializable, Unity shows and edits its instances as elements of
 * arrays such as PsraChangeGroup.psraGroup.
 */
using System;
using UnityEngine;

/// <summary>
/// PosScaleRotateAlphaChangeSubsection 的一组参数
/// </summary>
[Serializable]
public class PsraStruct
{
    public bool isMove;
    public bool isMoveChange;
    public float moveWaitTime;
    /// <summary>
    /// Movement and scale each have separate X and Y Min/Max ranges and no Z fields.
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
    public AnimationCurve moveAnCurve;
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
    public bool isRotate;
    public bool isRotateChange;
    public float rotateWaitTime;
    /// <summary>
    /// Rotation has a single value range rather than ranges per axis.
    /// </summary>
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
    /// <summary>
    /// Color has no Change flag. Its range is color_Begin to color_End, its duration fields are
    /// named Dur rather than DurTime, and it has the extra flag xuYaoChuShiSe.
    /// </summary>
    public bool isColor;
    public float colorWaitTime;
    public bool xuYaoChuShiSe;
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
}
