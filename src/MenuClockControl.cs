/*
 * Holds one menu clock; each ZhiZhengZhuan call advances its minute hand 30 degrees and its hour
 * hand 2.5 degrees with runTime-long tweens, counting calls in armNum so each step starts where
 * the previous one ended.
 */
using UnityEngine;

public class MenuClockControl : MonoBehaviour
{
    public GameObject objMinute;
    public GameObject objHour;

    public int clockIndex;

    public float runTime;
    // Use this for initialization

    int armNum;

    void Start()
    {
        // Start replaces any inspector value of runTime with 0.5.
        runTime = 0.5f;
        objMinute.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
        objHour.transform.localEulerAngles = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ZhiZhengZhuan()
    {
        armNum++;

        TweenRotation rotateMin = UITweener.Begin<TweenRotation>(objMinute, runTime);
        // Call n goes from 90-30(n-1) to 90-30n, e.g. the third call turns the minute hand from 30
        // to 0.
        rotateMin.from = new Vector3(objMinute.transform.localEulerAngles.x, objMinute.transform.localEulerAngles.y, 90 - 30 * (armNum - 1));//开始的坐标值
        rotateMin.to = new Vector3(objMinute.transform.localEulerAngles.x, objMinute.transform.localEulerAngles.y, 90 - 30 * armNum);//结束的坐标值

        TweenRotation rotateHour = UITweener.Begin<TweenRotation>(objHour, runTime);
        rotateHour.from = new Vector3(objHour.transform.localEulerAngles.x, objHour.transform.localEulerAngles.y, -2.5f * (armNum - 1));//开始的坐标值
        rotateHour.to = new Vector3(objHour.transform.localEulerAngles.x, objHour.transform.localEulerAngles.y, -2.5f * armNum);//结束的坐标值

    }
}
