/*
 * Drives the watch-ads panel that TimeEyeControl spawns. Every click handler does nothing once the
 * round is lost, won or about to be won. Otherwise close destroys the panel, and the top-left
 * button toggles the corner object and its tip together. The ad button shows a Google ad, falls
 * back to a Unity ad, then grants steps through TimeEyeControl.FinishAds. ChangeToDisapear fades
 * the panel out and destroys it after the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WatchAdsControl : MonoBehaviour
{
    public GameObject objLeftTop;
    public GameObject objTips;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickClose()
    {
        if (GameManager.GetInstance().jieDuanBig == JieDuan.ShiBai || GameManager.GetInstance().jieDuanBig == JieDuan.ShengLiQian || GameManager.GetInstance().jieDuanBig == JieDuan.ShengLi)
        {
            return;
        }
        Destroy(gameObject);
    }

    public void ClickLeftTopBtn()
    {
        if (GameManager.GetInstance().jieDuanBig == JieDuan.ShiBai || GameManager.GetInstance().jieDuanBig == JieDuan.ShengLiQian || GameManager.GetInstance().jieDuanBig == JieDuan.ShengLi)
        {
            return;
        }
        // Both objects follow objLeftTop's current state, so objTips is switched along with it
        // whatever its own state was.
        if (objLeftTop.activeSelf)
        {
            objLeftTop.SetActive(false);
            objTips.SetActive(false);
        }
        else
        {
            objLeftTop.SetActive(true);
            objTips.SetActive(true);
        }
    }

    public void ClickOnAds()
    {
        if (GameManager.GetInstance().jieDuanBig == JieDuan.ShiBai || GameManager.GetInstance().jieDuanBig == JieDuan.ShengLiQian || GameManager.GetInstance().jieDuanBig == JieDuan.ShengLi)
        {
            return;
        }
        // The Unity ad is tried only when ShowGoogleAD reports it did not show.
        bool isShowGoogle = LoadAds.GetInstance().ShowGoogleAD();

        if (!isShowGoogle)
        {
            LoadAds.GetInstance().ShowUnityAD();
        }

        // Runs right after the show call; FinishAds adds two stages of steps and destroys the
        // panel that TimeEyeControl spawned.
        BgSmallBtnControl.GetInstance().gateControl.timeEyeControl.FinishAds();
    }

    public void ChangeToDisapear()
    {
        TweenAlpha tweenAlhpa = UITweener.Begin<TweenAlpha>(gameObject, 0.3f);
        tweenAlhpa.from = 1;
        tweenAlhpa.to = 0;
        tweenAlhpa.delay = 2f;

        // 2.3 seconds is the 2 second delay plus the 0.3 second fade, so the object is removed
        // just as it becomes fully transparent.
        StartCoroutine(WaitToDestoryObj( 2.3f));
    }
    IEnumerator WaitToDestoryObj(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject);
    }
}
