/*
 * Handles a yes/no popup. Yes reloads the LoveMachine level with the guide requested, after
 * showing an ad except on gate index 1, and No reloads without the guide. When no ad can be shown,
 * the popup hands itself to the no-ads popup through GateControl.LoadNoAdsPopUp.
 */
using UnityEngine;

public class TiShiChoosePopUpConrol : MonoBehaviour
{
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
        bool isLoadAd_1 = false;

        // On gate index 1 no ad is tried and the reload goes ahead as if one had shown; elsewhere
        // Unity ads are tried before Google ads.
        if (GameManager.GetInstance().curGateIndex == 1)
        {
            isLoadAd_1 = true;
        }
        else
        {
            isLoadAd_1 = LoadAds.GetInstance().ShowUnityAD();
            if (!isLoadAd_1)
            {
                isLoadAd_1 = LoadAds.GetInstance().ShowGoogleAD();
            }
        }

        if (isLoadAd_1)
        {
            Util.LoadLevel("LoveMachine");
            GateControl.isFromResetAds = true;

            GameManager.GetInstance().isLoadGuide = true;

            Destroy(gameObject);
        }
        else
        {
            gateControl.LoadNoAdsPopUp(this, null);
        }

        // resetTimes is cleared on both branches, including when the no-ads popup is shown.
        GameManager.GetInstance().resetTimes = 0;
    }

    public void ClickOnNo()
    {
        Destroy(gameObject);

        GameManager.GetInstance().resetTimes = 0;

        Util.LoadLevel("LoveMachine");
        // This reload is marked with isFromReset rather than isFromResetAds, and isLoadGuide is
        // left unchanged.
        GateControl.isFromReset = true;
    }

    public void HouMengClick()
    {
        Util.LoadLevel("LoveMachine");
        GateControl.isFromResetAds = true;

        GameManager.GetInstance().isLoadGuide = true;

        Destroy(gameObject);
    }
}
