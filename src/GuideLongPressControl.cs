/*
 * Plays a looping sequence of effect objects on a long-press prompt. It calls clickHandle once
 * each time GuideLongPress reports a long press, except while curGateIndex is 0.
 */
using UnityEngine;
using System.Collections;

public class GuideLongPressControl : MonoBehaviour
{
    public delegate void ClickEventHandler();
    public ClickEventHandler clickHandle;

    public GameObject[] effectObjs;
    private int showNum;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitToShowObj(0.4f));

        StartCoroutine(WaitToRound(5.8f));
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.GetInstance().curGateIndex == 0)
        {
            return;
        }
        if(GuideLongPress.isLongPress)
        {
            // Clearing the static flag first consumes the press, so one hold fires clickHandle
            // once.
            GuideLongPress.isLongPress = false;
            clickHandle();
        }
    }

    IEnumerator WaitToShowObj(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        
        // effectObjs needs at least 13 entries; objects are shown one by one 0.3 seconds apart,
        // and the thirteenth hides them all again.
        effectObjs[showNum].SetActive(true);
        showNum++;

        if (showNum == 13)
        {
            showNum = 0;

            for (int i = 0; i < effectObjs.Length; i++)
            {
                effectObjs[i].SetActive(false);
            }

            StopCoroutine("WaitToShowObj");
        }
        else
        {
            StartCoroutine(WaitToShowObj(0.3f));
        }

    }

    IEnumerator WaitToRound(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        StartCoroutine(WaitToShowObj(0f));

        // Each sweep takes 3.6 seconds (12 gaps of 0.3). The first round starts at 5.8 seconds and
        // later ones come every 5.4 seconds, e.g. at 5.8, 11.2 and 16.6.
        StartCoroutine(WaitToRound(5.8f - 0.4f));

    }
}
