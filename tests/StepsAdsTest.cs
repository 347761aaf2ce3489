// Job 19 (steps and ads for steps) and the rules it rests on: TimeEyeControl's stages and the ad offer's conditions.
using UnityEngine;
using Xunit;

public class StepsAdsTest : GameTest
{
    static GateControl Gate { get { return GameObject.FindObjectOfType<GateControl>(); } }

    // One step each: the left hand, resting at level (x, y), goes up one cell and back, by turns.
    int moved;
    void Moves(int n, int x, int y)
    {
        for (int i = 0; i < n; i++, moved++)
            Run(moved % 2 == 0 ? "tap " + x + " " + (y - 1) : "tap " + x + " " + y, "wait 1.1");
    }

    // Job 19: steps run the eye down; in the last stage the watch-ads pop-up opens; its buttons work; 0 steps loses.
    [Fact]
    public void StepsRunTheEyeDownAndAnAdBuysSteps()
    {
        GateControl gate = StartGate(1);
        TimeEyeControl eye = gate.timeEyeControl;
        Assert.Equal("yan180", eye.eyeSprite.spriteName);
        Moves(5, 5, 8);
        Assert.Equal(5, eye.curHaveStepNum);
        Assert.Equal("yan120", eye.eyeSprite.spriteName);
        Assert.Null(Active("AdsWatch"));

        Moves(4, 5, 8);
        Assert.Equal("yan30", eye.eyeSprite.spriteName);
        Assert.NotNull(Active("AdsWatch"));
        Run("click AdsLeftTop");
        Assert.NotNull(Active("AdsTips"));
        Run("click AdsLeftTop");
        Assert.Null(Active("AdsTips"));

        // The ad adds two quarters (2 x 10 / 4) of the steps and closes the pop-up.
        Run("click AdsWatch", "wait 0.1");
        Assert.Single(AdsStandIn.Shown);
        Assert.Equal(5, eye.curHaveStepNum);
        Assert.Equal("yan120", eye.eyeSprite.spriteName);
        Assert.Null(Active("AdsWatch"));

        Moves(4, 5, 8);
        Run("click AdsClose", "wait 0.1");
        Assert.Null(Active("AdsWatch"));
        Moves(1, 5, 8);
        Assert.Equal(0, eye.curHaveStepNum);
        Assert.Equal("yan0", eye.eyeSprite.spriteName);
        Assert.Equal(JieDuan.ShiBai, GameManager.GetInstance().jieDuanBig);
    }

    // Gate 4 has 10 + 3 + 4 = 17 steps, a quarter of 4: yan180 from 12, yan120 from 8, yan60 from 4,
    // yan30 from 1, yan0 at 0. The offer needs an ad ready; it opens once, and fades on the loss.
    [Fact]
    public void EyeStagesFollowQuartersAndTheOfferNeedsAnAd()
    {
        GateControl gate = StartGate(4);
        TimeEyeControl eye = gate.timeEyeControl;
        string[] expected = { "yan0", "yan30", "yan30", "yan30", "yan60", "yan60", "yan60", "yan60",
            "yan120", "yan120", "yan120", "yan120", "yan180", "yan180", "yan180", "yan180", "yan180", "yan180" };
        Run("ads off");
        for (int left = 17; left >= 3; left--)
        {
            Assert.Equal(left, eye.curHaveStepNum);
            Assert.Equal(expected[left], eye.eyeSprite.spriteName);
            if (left > 3) Moves(1, 6, 9);
        }
        // No ad ready: the last stage keeps the pop-up closed; with one ready the next step opens it.
        Assert.Null(Active("AdsWatch"));
        Run("ads on");
        Moves(1, 6, 9);
        GameObject popUp = Active("ObjWatchAds(Clone)");
        Assert.NotNull(popUp);
        Moves(1, 6, 9);
        Assert.Equal("yan30", eye.eyeSprite.spriteName);
        Assert.Same(popUp, Active("ObjWatchAds(Clone)"));

        // The last step loses; the pop-up fades and goes.
        Moves(1, 6, 9);
        Assert.Equal("yan0", eye.eyeSprite.spriteName);
        Assert.Equal(JieDuan.ShiBai, GameManager.GetInstance().jieDuanBig);
        Assert.NotNull(Active("AdsWatch"));
        Run("wait 2.5");
        Assert.Null(Active("AdsWatch"));
    }
}
