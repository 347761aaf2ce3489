/*
 * Shows the step budget for the current level as a number and as an eye sprite with five stages.
 * Init fades the object in, derives the budget from the level's entry in moveStepNums and draws
 * the first stage. StepShow adds a step delta, clamps the count at zero and picks the sprite from
 * what remains. In the lowest non-zero stage it can spawn a watch-ads panel, and FinishAds grants
 * extra steps and removes that panel.
 */
using UnityEngine;

public class TimeEyeControl : MonoBehaviour
{
    public UISprite eyeSprite;

    public UILabel timeLabel;
    Vector3 pos1;
    Vector3 pos2;
    Vector3 pos3;
    Vector3 pos4;
    Vector3 pos5;
    /// <summary>
    /// Indexed by GameManager's curGateIndex, so it needs an entry for every level index used.
    /// </summary>
    public int[] moveStepNums;//表格中的起始步数

    int curMaxStepNum;//当前的最大步数
    public int curHaveStepNum;//当前剩余步数

    /// <summary>
    /// One quarter of the budget; stage thresholds are one, two and three times this value.
    /// </summary>
    int ONESTAGENUM;

    WatchAdsControl watchAdsControl;
    // Use this for initialization
    void Awake()
    {
        // One local position per eye sprite; the second and third stages share the same position.
        pos1 = new Vector3(8, -4, 0);
        pos2 = new Vector3(-6, -3, 0);
        pos3 = new Vector3(-6, -3, 0);
        pos4 = new Vector3(-1.2f, -22.9f, 0);
        pos5 = new Vector3(-5.4f, -42.2f, 0);
    }
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Init()
    {
        TweenAlpha tweenAlhpa = UITweener.Begin<TweenAlpha>(gameObject, 2f);
        tweenAlhpa.from = 0;
        tweenAlhpa.to = 0.5f;

        curMaxStepNum = moveStepNums[GameManager.GetInstance().curGateIndex];
        // The budget adds a third of the base plus 4: a base of 30 gives 30/3=10, then 14, a
        // budget of 44 and ONESTAGENUM 11, so 33+ shows yan180, 22–32 yan120, 11–21 yan60, 1–10
        // yan30 and 0 yan0.
        int tempNum = curMaxStepNum / 3;
        tempNum = tempNum + 4;

        curMaxStepNum = curMaxStepNum + tempNum;

        curHaveStepNum = curMaxStepNum;
        timeLabel.text = curHaveStepNum.ToString();

        ONESTAGENUM = curMaxStepNum / 4;

        // A delta of 0 only refreshes the label and sprite for the full budget.
        StepShow(0);

    }
    /// <summary>
    /// 人物每走一步，这个方法开始调用。
    /// </summary>
    public void StepShow(int num)
    {
        // Negative values spend steps and positive ones grant them; the count never drops below 0.
        curHaveStepNum += num;
        if (curHaveStepNum < 0)
        {
            curHaveStepNum = 0;
        }
        timeLabel.text = curHaveStepNum.ToString();

        if (curHaveStepNum >= ONESTAGENUM * 3)
        {
            eyeSprite.spriteName = "yan180";
            eyeSprite.transform.localPosition = pos1;
        }
        else if (curHaveStepNum >= ONESTAGENUM * 2 && curHaveStepNum < ONESTAGENUM * 3)
        {
            eyeSprite.spriteName = "yan120";
            eyeSprite.transform.localPosition = pos2;
        }
        else if (curHaveStepNum >= ONESTAGENUM && curHaveStepNum < ONESTAGENUM * 2)
        {
            eyeSprite.spriteName = "yan60";
            eyeSprite.transform.localPosition = pos3;
        }
        else if (curHaveStepNum > 0 && curHaveStepNum < ONESTAGENUM)
        {
            eyeSprite.spriteName = "yan30";
            eyeSprite.transform.localPosition = pos4;

            // No ad panel is offered while isGuideFirstFinish is 0.
            if (GameManager.GetInstance().isGuideFirstFinish == 0)
            {
                return;
            }


            // Also skipped once the round is won, about to be won or lost, and on the first level
            // (index 0).
            if (GameManager.GetInstance().jieDuanBig != JieDuan.ShengLiQian && GameManager.GetInstance().jieDuanBig != JieDuan.ShengLi && GameManager.GetInstance().jieDuanBig != JieDuan.ShiBai && GameManager.GetInstance().curGateIndex != 0)
            {

                if (LoadAds.GetInstance().IsUnityAdsReady() || LoadAds.GetInstance().IsGoogleAdReady())
                {
                    // After one panel is spawned, later steps in this stage reuse it instead of
                    // creating another; the new panel goes under this object's parent at the
                    // origin with unit scale and fades in over 0.3 seconds.
                    if (watchAdsControl == null)
                    {
                        GameObject obj = Resources.Load("watchAds/ObjWatchAds") as GameObject;
                        GameObject go = GameObject.Instantiate(obj) as GameObject;
                        go.transform.parent = gameObject.transform.parent.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        watchAdsControl = go.GetComponent<WatchAdsControl>();
                        TweenAlpha tweenAlhpa = UITweener.Begin<TweenAlpha>(go, 0.3f);
                        tweenAlhpa.from = 0;
                        tweenAlhpa.to = 1;
                    }
                }


            }
        }
        else if (curHaveStepNum == 0)
        {
            eyeSprite.spriteName = "yan0";
            eyeSprite.transform.localPosition = pos5;
        }
    }

    public void FinishAds()
    {
        // Adds two stages' worth: with ONESTAGENUM 11 and 3 steps left, the count becomes 25,
        // which shows yan120.
        StepShow(ONESTAGENUM * 2);
        Destroy(watchAdsControl.gameObject);
    }

    public void ChangeToDisapear()
    {
        if (watchAdsControl != null)
        {
            watchAdsControl.ChangeToDisapear();
        }

        // Fades from 0.5 to 0 over 0.3 seconds after a 2 second delay, the same timing the ad
        // panel uses for its own fade.
        TweenAlpha tweenAlhpa = UITweener.Begin<TweenAlpha>(gameObject, 0.3f);
        tweenAlhpa.from = 0.5f;
        tweenAlhpa.to = 0;
        tweenAlhpa.delay = 2f;


    }


}
