/*
 * Animates a logo clock: after an 8 second pause the coroutine tweens the minute hand 30 degrees
 * and the hour hand 2.5 degrees clockwise, then restarts itself every runTime seconds with no end.
 */
using UnityEngine;
using System.Collections;

public class LogoClockZhuan : MonoBehaviour
{

    public GameObject objMinute;
    public GameObject objHour;

    public float runTime;

    private int armNum;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitToZhuan(8f));

        objMinute.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
        objHour.transform.localEulerAngles = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator WaitToZhuan(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        armNum++;

        TweenRotation rotateMin = UITweener.Begin<TweenRotation>(objMinute, runTime);
        // Step n turns the minute hand from 90-30(n-1) to 90-30n, e.g. step 1 from 90 to 60 and
        // the hour hand from 0 to -2.5; angles keep decreasing rather than wrapping.
        rotateMin.from = new Vector3(objMinute.transform.localEulerAngles.x, objMinute.transform.localEulerAngles.y, 90 - 30 * (armNum - 1));//开始的坐标值
        rotateMin.to = new Vector3(objMinute.transform.localEulerAngles.x, objMinute.transform.localEulerAngles.y, 90 - 30 * armNum);//结束的坐标值

        TweenRotation rotateHour = UITweener.Begin<TweenRotation>(objHour, runTime);
        rotateHour.from = new Vector3(objHour.transform.localEulerAngles.x, objHour.transform.localEulerAngles.y, -2.5f * (armNum - 1));//开始的坐标值
        rotateHour.to = new Vector3(objHour.transform.localEulerAngles.x, objHour.transform.localEulerAngles.y, -2.5f * armNum);//结束的坐标值

        StartCoroutine(WaitToZhuan(runTime));
    }
}
