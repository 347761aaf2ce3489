/*
 * Counts clicks on this object and calls tiShiNoAdControl.HouMengClick after four clicks within 2
 * seconds of the first.
 */
using UnityEngine;

public class TiShiHouMengControl : MonoBehaviour
{

    public TiShiNoAdsPopUpControl tiShiNoAdControl;
    // Use this for initialization
    private int clickNum;
    void Start()
    {
        clickNum = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (clickNum == 0)
        {
            // The first click opens a 2 second window; e.g. clicks at 0, 0.5, 1 and 1.5 seconds
            // trigger, while a click at 2.1 seconds finds the count already reset.
            Invoke("ClickTimer", 2f);
        }

        clickNum++;
        if (clickNum >= 4)
        {
            clickNum = 0;
            CancelInvoke("ClickTimer");

            HouMengOpen();
        }
    }

    private void ClickTimer()
    {
        clickNum = 0;

        CancelInvoke("ClickTimer");
    }

    private void HouMengOpen()
    {
        tiShiNoAdControl.HouMengClick();
    }
}
