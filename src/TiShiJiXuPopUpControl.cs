/*
 * Handles the continue popup shown after an isStop entry of TiShiData. Yes resumes the guide after
 * an ad, No ends it, and HouMengClick resumes without an ad. Resuming advances curIndex past the
 * stop entry and either calls DoGuide or, past the last entry, marks the guide finished.
 */
using UnityEngine;

public class TiShiJiXuPopUpControl : MonoBehaviour
{
    public TiShiData tiShiData;

    private GateControl gateControl;
    // Use this for initialization
    void Start()
    {
        gateControl = BgSmallBtnControl.GetInstance().gateControl;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickOnYes()
    {
        // Google ads are tried before Unity ads here, the reverse of the choose popup's order.
        bool isLoadAd_2 = LoadAds.GetInstance().ShowGoogleAD();
        if (!isLoadAd_2)
        {
            isLoadAd_2 = LoadAds.GetInstance().ShowUnityAD();
        }

        if (isLoadAd_2)
        {
            tiShiData.curIndex++;
            if (tiShiData.curIndex <= tiShiData.tishiList.Count - 1)
            {
                tiShiData.DoGuide();
                tiShiData.curPartIndex++;
            }
            else
            {
                GameManager.GetInstance().isGuideFirstFinish = 1;
                GameManager.GetInstance().resetTimes = 0;
            }

            Destroy(gameObject);
        }
        else
        {
            // This popup stays open and hands itself to the no-ads popup, which destroys it later.
            gateControl.LoadNoAdsPopUp(null, this);
        }
    }

    public void ClickOnNo()
    {
        Destroy(gameObject);

        // Declining marks the guide finished without advancing curIndex or clearing resetTimes.
        GameManager.GetInstance().isGuideFirstFinish = 1;
    }

    public void HouMengClick()
    {
        tiShiData.curIndex++;
        if (tiShiData.curIndex <= tiShiData.tishiList.Count - 1)
        {
            tiShiData.DoGuide();
            tiShiData.curPartIndex++;
        }
        else
        {
            GameManager.GetInstance().isGuideFirstFinish = 1;
            GameManager.GetInstance().resetTimes = 0;
        }

        Destroy(gameObject);
    }
}
