// Jobs 16 (hint offer) and 17 (hint playback), and the rules of the hint's stop parts and the continue pop-up.
using UnityEngine;
using Xunit;

public class HintTest : GameTest
{
    // Three resets on a gate > 0 reach the reset threshold: the hint offer opens instead of a fourth reload.
    void OpenOffer()
    {
        Run("click ResetBtn", "wait 2", "click ResetBtn", "wait 2", "click ResetBtn", "wait 0.1");
        Assert.NotNull(Active("HintYes"));
    }

    // The level cell of the chosen arm's hand (the last node of its list).
    static Vector2 Hand(GateControl g)
    {
        NodeStruct n = g.chooseDirValue == ChooseState.LEFT ? g.leftArmList[g.leftArmList.Count - 1] : g.rightArmList[g.rightArmList.Count - 1];
        return new Vector2(n.x - 13, n.y - 13);
    }

    static GateControl Gate()
    {
        return Object.FindObjectOfType<GateControl>();
    }

    // Job 16: Yes shows an ad (none on gate 1) and reloads with the hint; No reloads without it;
    // with no ad the no-ads pop-up opens and four quick taps on its hidden spot give the hint.
    [Fact]
    public void HintOfferAnswers()
    {
        // Gate 1: Yes gives the hint without an ad, even with one ready.
        StartGate(1);
        OpenOffer();
        Run("click HintYes", "wait 2");
        Assert.Empty(AdsStandIn.Shown);
        Assert.Null(Active("HintYes"));
        Assert.NotNull(Active("GuideTap"));    // gate 1's hint starts with a one-cell tap

        // Gate 5: No reloads the gate without the hint; Yes shows an ad and reloads it with the hint.
        StartGate(5);
        OpenOffer();
        Run("click HintNo", "wait 2");
        Assert.Null(Active("HintYes"));
        Assert.True(Gate().isCanClick);
        Assert.Null(Active("GuideHold"));
        Assert.Equal(0, GameManager.GetInstance().resetTimes);
        OpenOffer();
        Run("click HintYes", "wait 2");
        Assert.Equal(new[] { "unity:" }, AdsStandIn.Shown);
        Assert.NotNull(Active("GuideHold"));   // gate 5's hint starts with a long press (R3)

        // No ad ready: the no-ads pop-up; taps on its spot count only four within 2 s.
        StartGate(5);
        Run("ads off");
        OpenOffer();
        Run("click HintYes", "click NoAdsSpot", "click NoAdsSpot", "click NoAdsSpot", "wait 2.1", "click NoAdsSpot");
        Assert.NotNull(Active("NoAdsSpot"));
        Run("click NoAdsSpot", "click NoAdsSpot", "click NoAdsSpot", "wait 2");
        Assert.Null(Active("NoAdsSpot"));
        Assert.Empty(AdsStandIn.Shown);
        Assert.NotNull(Active("GuideHold"));
    }

    // Job 17 on gate 5 (hint `R3! S L3`): one marker at a time, the player's own taps refused; a long press
    // runs three cells, the stop asks, Yes shows an ad and plays the next part (switch, long press) to the win;
    // the guided pass keeps no records and every part viewed leaves no score.
    [Fact]
    public void HintPlaysStepByStepToAGuidedWin()
    {
        StartGate(5);
        OpenOffer();
        Run("click HintYes", "wait 2");
        GateControl g = Gate();
        Assert.NotNull(Active("GuideHold"));
        Assert.Null(Active("GuideTap"));
        Run("tap 6 7", "wait 0.5");
        Assert.Equal(new Vector2(5, 7), Hand(g));

        Run("press GuideHold", "wait 0.5", "release GuideHold", "wait 2");
        Assert.Equal(new Vector2(8, 7), Hand(g));
        Assert.Equal(GateControl.HEART, Cell(g, 9, 7));
        Run("wait 2");
        Assert.Null(Active("GuideTap"));
        Assert.Null(Active("GuideHold"));

        Run("click ContinueYes", "wait 0.5");
        Assert.Single(AdsStandIn.Shown, s => s.StartsWith("google:"));   // the offer's unity ad, then this one
        Assert.Null(Active("ContinueYes"));
        Run("click GuideTap", "wait 1.5");
        Assert.Equal(ChooseState.RIGHT, g.chooseDirValue);
        Run("press GuideHold", "wait 0.5", "release GuideHold", "wait 8");
        Assert.Equal(new Vector2(11, 5), Hand(g));
        Assert.Equal(GateControl.HEART, Cell(g, 10, 7));
        Assert.Equal(JieDuan.ShengLi, GameManager.GetInstance().jieDuanBig);
        Assert.False(PlayerPrefs.HasKey("MIN_STEP_6"));
        Assert.False(PlayerPrefs.HasKey("MIN_TIME_6"));
        Assert.Equal(0, g.curScore);
    }

    // Rules: a stop ends a part (parts = stops + 1) and holds the next marker until the continue pop-up is
    // answered; No ends the hint and opens the player's input; Yes without an ad opens the no-ads pop-up,
    // whose hidden spot plays the next part; a hint played to its end is a guided pass. Gate 6, hint `R! S L5`.
    [Fact]
    public void StopPartsAndContinueAnswers()
    {
        StartGate(6);
        OpenOffer();
        Run("click HintYes", "wait 2");
        GateControl g = Gate();
        TiShiData hint = Object.FindObjectOfType<TiShiData>();
        Assert.Equal(2, hint.guidePartNum);
        Run("click GuideTap", "wait 2");
        Assert.Equal(new Vector2(6, 5), Hand(g));
        Assert.Null(Active("GuideTap"));
        Assert.Null(Active("ContinueNo"));
        Run("click ChooseBtn", "wait 1");          // at the stop the player's input is still refused
        Assert.Equal(ChooseState.LEFT, g.chooseDirValue);
        Assert.NotNull(Active("ContinueNo"));

        // No: no ad, no more markers, the player plays on alone.
        Run("click ContinueNo", "wait 2");
        Assert.Null(Active("ContinueNo"));
        Assert.Null(Active("GuideTap"));
        Assert.Null(Active("GuideHold"));
        Assert.Equal(0, hint.curPartIndex);
        Assert.Single(AdsStandIn.Shown);           // only the offer's ad
        Run("click ChooseBtn", "wait 1");
        Assert.Equal(ChooseState.RIGHT, g.chooseDirValue);

        // Yes with no ad ready: the no-ads pop-up; its spot plays the next part (the switch) without an ad.
        OpenOffer();
        Run("click HintYes", "wait 2", "click GuideTap", "wait 3", "ads off", "click ContinueYes");
        hint = Object.FindObjectOfType<TiShiData>();
        Assert.NotNull(Active("NoAdsSpot"));
        Assert.Null(Active("GuideTap"));
        Run("click NoAdsSpot", "click NoAdsSpot", "click NoAdsSpot", "click NoAdsSpot", "wait 0.5");
        Assert.Null(Active("NoAdsSpot"));
        Assert.Null(Active("ContinueYes"));
        Assert.NotNull(Active("GuideTap"));
        Assert.Equal(1, hint.curPartIndex);
        Assert.Equal(2, AdsStandIn.Shown.Count);   // the two offers' ads, none for the rest of the hint

        // The hint's last step wins before its own wait ends: the pass still counts as guided, no records.
        Run("click GuideTap", "wait 1.5", "press GuideHold", "wait 0.5", "release GuideHold", "wait 8");
        Assert.Equal(JieDuan.ShengLi, GameManager.GetInstance().jieDuanBig);
        Assert.False(PlayerPrefs.HasKey("MIN_STEP_7"));
    }
}
