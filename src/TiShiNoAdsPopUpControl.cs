/*
 * Handles the popup shown when no ad could be played, on behalf of whichever of two popups opened
 * it. The shown callers pass one reference and null for the other, and the choose popup is checked
 * first.
 */
using UnityEngine;

public class TiShiNoAdsPopUpControl : MonoBehaviour
{
    public TiShiChoosePopUpConrol tiShiChooseControl;

    public TiShiJiXuPopUpControl tiShiJiXuControl;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickOnYes()
    {
        // Destroy takes effect at the end of the frame, so the code after it still runs.
        Destroy(gameObject);
        if (tiShiChooseControl != null)
        {
            Destroy(tiShiChooseControl.gameObject);

            // Only a popup opened from a reset reloads LoveMachine, and then without the guide.
            if (BgSmallBtnControl.GetInstance().gateControl.isPopUpFromReset)
            {
                Util.LoadLevel("LoveMachine");
                GateControl.isFromReset = true;
                GameManager.GetInstance().isLoadGuide = false;
            }
        }
        else if (tiShiJiXuControl != null)
        {
            Destroy(tiShiJiXuControl.gameObject);

            GameManager.GetInstance().isGuideFirstFinish = 1;
        }
    }

    public void HouMengClick()
    {
        Destroy(gameObject);
        if (tiShiChooseControl != null)
        {
            tiShiChooseControl.HouMengClick();
        }
        else if (tiShiJiXuControl != null)
        {
            tiShiJiXuControl.HouMengClick();
        }
    }
}
