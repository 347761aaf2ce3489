/*
 * Runs a fixed tutorial of six tap prompts under this object, numbered steps 2 to 7. Each
 * WaitToLoadStep_N coroutine loads a prompt prefab, places it here at pos_N and fades it in over
 * durTime. For steps 2 to 6 it also hooks the prompt's GuideStepControl click to ClickEvent_N. A
 * click drives gatecontrol, and WaitToDestory_N removes the prompt and schedules the next step, so
 * the steps form one chain with curObj holding the single live prompt. Step 7 gets no click hook
 * and ends only through DestoryGuideStep_7, which also records the guide as finished.
 */
using UnityEngine;
using System.Collections;

public class GuideControl : MonoBehaviour
{
    /// <summary>
    /// The one prompt shown at a time; each load step overwrites it, and each destroy step removes
    /// whatever it refers to at that moment.
    /// </summary>
    private GameObject curObj;
    public GateControl gatecontrol;
    
    /// <summary>
    /// Local positions of each step's prompt relative to this object, suffixed by step number.
    /// </summary>
    private Vector3 pos_2 = new Vector3(-280, 60, 0);
    private Vector3 pos_3 = new Vector3(-67, 30, 0);
    private Vector3 pos_4 = new Vector3(0, 30, 0);
    
    private Vector3 pos_5 = new Vector3(-2, -594, 0);
    private Vector3 pos_6 = new Vector3(282, 34, 0);
    private Vector3 pos_7 = new Vector3(4, 34, 0);

    private float durTime = 0.2f;
    // Use this for initialization
	void Start () 
    {
        // The first prompt waits one second longer than GameManager's startWaitTime; e.g. a
        // startWaitTime of 2 shows step 2 after 3 seconds.
        StartCoroutine(WaitToLoadStep_2(GameManager.GetInstance().startWaitTime + 1));
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator WaitToLoadStep_2(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // The prefab must carry a GuideStepControl component, since its click is wired to
        // ClickEvent_2 below.
        GameObject tempObj = Resources.Load("yindao/dianji_z") as GameObject;
        curObj = Instantiate(tempObj) as GameObject;

        // Setting parent keeps the world position, so localPosition and localScale are set
        // afterwards to place the prompt in this object's space.
        curObj.transform.parent = gameObject.transform;
        curObj.transform.localPosition = pos_2;
        curObj.transform.localScale = Vector3.one;

        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(curObj, durTime);
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;

        GuideStepControl stepControl = curObj.GetComponent<GuideStepControl>();
        stepControl.clickHandle = ClickEvent_2;

    }

    private void ClickEvent_2()
    {
        // StartCoroutine runs the coroutine only up to its first yield, so the prompt is destroyed
        // after HandMove has been called, not before.
        StartCoroutine(WaitToDestory_2(0));

        gatecontrol.HandMove(MoveDir.UP, 1);
    }

    IEnumerator WaitToDestory_2(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(curObj);

        // Chaining the next load from here rather than from the click means step 3 starts 1.5
        // seconds after the prompt is gone.
        StartCoroutine(WaitToLoadStep_3(1.5f));
    }

    IEnumerator WaitToLoadStep_3(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject tempObj = Resources.Load("yindao/dianji_y") as GameObject;
        curObj = Instantiate(tempObj) as GameObject;

        curObj.transform.parent = gameObject.transform;
        curObj.transform.localPosition = pos_3;
        curObj.transform.localScale = Vector3.one;

        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(curObj, durTime);
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;

        GuideStepControl stepControl = curObj.GetComponent<GuideStepControl>();
        stepControl.clickHandle = ClickEvent_3;

    }

    private void ClickEvent_3()
    {
        StartCoroutine(WaitToDestory_3(0));

        gatecontrol.HandMove(MoveDir.RIGHT, 1);
    }

    IEnumerator WaitToDestory_3(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(curObj);

        StartCoroutine(WaitToLoadStep_4(1.5f));
    }

    IEnumerator WaitToLoadStep_4(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject tempObj = Resources.Load("yindao/dianji_y") as GameObject;
        curObj = Instantiate(tempObj) as GameObject;

        curObj.transform.parent = gameObject.transform;
        curObj.transform.localPosition = pos_4;
        curObj.transform.localScale = Vector3.one;

        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(curObj, durTime);
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;

        GuideStepControl stepControl = curObj.GetComponent<GuideStepControl>();
        stepControl.clickHandle = ClickEvent_4;

    }

    private void ClickEvent_4()
    {
        StartCoroutine(WaitToDestory_4(0));

        gatecontrol.HandMove(MoveDir.RIGHT, 1);
    }

    IEnumerator WaitToDestory_4(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(curObj);

        StartCoroutine(WaitToLoadStep_5(1.5f));
    }

    IEnumerator WaitToLoadStep_5(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject tempObj = Resources.Load("yindao/dianji_z") as GameObject;
        curObj = Instantiate(tempObj) as GameObject;

        curObj.transform.parent = gameObject.transform;
        curObj.transform.localPosition = pos_5;
        curObj.transform.localScale = Vector3.one;

        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(curObj, durTime);
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;

        GuideStepControl stepControl = curObj.GetComponent<GuideStepControl>();
        stepControl.clickHandle = ClickEvent_5;

    }

    private void ClickEvent_5()
    {
        // Unlike the other clicks, this one moves nothing; the choose button is pressed in
        // WaitToDestory_5 after the prompt is removed.
        StartCoroutine(WaitToDestory_5(0f));
        
    }

    IEnumerator WaitToDestory_5(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(curObj);

        gatecontrol.chooseAngelaBtnControl.ClickChooseBtn(true);

        // A 2 second gap, longer than the 1.5 seconds between other steps, follows the
        // choose-button press.
        StartCoroutine(WaitToLoadStep_6(2f));
    }

    IEnumerator WaitToLoadStep_6(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject tempObj = Resources.Load("yindao/dianji_z") as GameObject;
        curObj = Instantiate(tempObj) as GameObject;

        curObj.transform.parent = gameObject.transform;
        curObj.transform.localPosition = pos_6;
        curObj.transform.localScale = Vector3.one;

        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(curObj, durTime);
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;

        GuideStepControl stepControl = curObj.GetComponent<GuideStepControl>();
        stepControl.clickHandle = ClickEvent_6;

    }

    private void ClickEvent_6()
    {
        StartCoroutine(WaitToDestory_6(0f));

        gatecontrol.HandMove(MoveDir.UP, 1);
    }

    IEnumerator WaitToDestory_6(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(curObj);

        StartCoroutine(WaitToLoadStep_7(1.5f));
    }

    /// <summary>
    /// This prompt gets no click hook, so nothing in this class advances past it;
    /// DestoryGuideStep_7 is the only way it is removed.
    /// </summary>
    IEnumerator WaitToLoadStep_7(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject tempObj = Resources.Load("yindao/dianji_h") as GameObject;
        curObj = Instantiate(tempObj) as GameObject;

        curObj.transform.parent = gameObject.transform;
        curObj.transform.localPosition = pos_7;
        curObj.transform.localScale = Vector3.one;

        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(curObj, durTime);
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;
    }

    public void DestoryGuideStep_7()
    {
        StartCoroutine(WaitToDestory_7(0f));

        // The finished flag is stored both persistently under the GuideFirst key and in
        // GameManager for the current session.
        PlayerPrefs.SetInt("GuideFirst", 1);
        GameManager.GetInstance().isGuideFirstFinish = 1;
    }

    IEnumerator WaitToDestory_7(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(curObj);
    }
}
