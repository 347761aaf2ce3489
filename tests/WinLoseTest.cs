// Jobs 12-15 (win, lose, reset, previous / next gate) and the rules they rest on:
// the score (CaculateScore), the reset threshold and the unlock rule.
using UnityEngine;
using Xunit;

public class WinLoseTest : GameTest
{
    // Gate 1: the left hand pushes the heart at (6,8) right until it rests beside the other one.
    static readonly string[] Gate1Win = { "tap 6 8", "wait 1.5", "tap 7 8", "wait 1.5", "tap 8 8", "wait 1.5" };

    static GameManager Gm { get { return GameManager.GetInstance(); } }

    static GateControl Gate { get { return GameObject.FindObjectOfType<GateControl>(); } }

    static bool ErrorSound { get { return GameAudioYinXiao.sharedInstance.Music_301.isPlaying; } }

    // Job 12: hearts side by side and resting win: records, unlock, score, labels, next; a tap goes on.
    [Fact]
    public void WinRecordsUnlocksScoresAndATapGoesToTheNextGate()
    {
        Saved(GameManager.MAX_KEY, 0);
        GateControl gate = StartGate(1);
        Run(Gate1Win);
        Assert.Equal(JieDuan.ShengLiQian, Gm.jieDuanBig);
        Assert.False(gate.isCanClick);
        Assert.Equal(3, PlayerPrefs.GetInt("MIN_STEP_2"));
        Assert.Equal(gate.passCurTime, PlayerPrefs.GetInt("MIN_TIME_2"));

        Run("wait 4");
        Assert.Equal(1, PlayerPrefs.GetInt(GameManager.MAX_KEY));
        // Budget 5: steps 1000 + (5 - 3) * (1000 / 5); time 200 + (2 * 5 - t) * (200 / 10).
        int score = 1000 + 2 * 200 + 200 + (10 - gate.passCurTime) * 20;
        Assert.Equal(score, PlayerPrefs.GetInt("BESTSCORE_2"));

        Run("wait 18");
        string screen = Run("show");
        Assert.Contains("label WinScore: " + score, screen);
        Assert.Contains("label WinBest: " + score, screen);
        Assert.True(Gm.isNextBtnEnable);
        Assert.True(gate.isCanClick);

        Run("tap 2 2", "wait 0.1");
        Assert.Equal(2, Gm.curGateIndex);
        Assert.NotSame(gate, Gate);
    }

    // Job 13: the lose sequence shuts input for 18 s; the loss then counts toward the hint threshold.
    [Fact]
    public void LoseShutsInputFor18SecondsAndCountsTowardTheHintOffer()
    {
        StartGate(7);
        Run("click ResetBtn", "wait 2", "click ResetBtn", "wait 2");
        GateControl gate = Gate;
        // The heart is pushed over the gap at (8,8) and falls out of the board.
        Run("tap 6 7", "wait 1.5", "tap 7 7", "wait 1.5", "tap 8 7", "wait 3");
        Assert.Equal(JieDuan.ShiBai, Gm.jieDuanBig);
        Assert.False(gate.isCanClick);

        Run("wait 17");
        Assert.False(gate.isCanClick);
        Assert.Null(Active("HintYes"));

        Run("wait 1");
        Assert.True(gate.isCanClick);
        Assert.Equal(3, Gm.resetTimes);
        Assert.NotNull(Active("HintYes"));
        Assert.False(gate.isPopUpFromReset);

        // Gate 1's ten steps: eight up and back, then two pushes; the last push loses once (not once per tween).
        StartGate(1);
        for (int i = 0; i < 4; i++) Run("tap 5 7", "wait 1.5", "tap 5 8", "wait 1.5");
        Run("ads off", "tap 6 8", "wait 1.5", "tap 7 8", "wait 1.5");
        Assert.Equal(JieDuan.ShiBai, Gm.jieDuanBig);
        Run("wait 18");
        Assert.Equal(1, Gm.resetTimes);
    }

    // Job 14: ResetBtn counts the reset and reloads the gate fast behind a load effect; the third opens the hint offer.
    [Fact]
    public void ResetReloadsTheGateAndAtTheThresholdOpensTheHintOffer()
    {
        GateControl gate = StartGate(1);
        Run("tap 6 8", "wait 1.5");
        Assert.Equal(GateControl.HEART, Cell(gate, 7, 8));

        Run("click ResetBtn", "wait 0.1");
        GateControl reloaded = Gate;
        Assert.NotSame(gate, reloaded);
        Assert.Equal(1, Gm.resetTimes);
        Assert.Equal(Gm.fastGameSpeed, Time.timeScale);
        Assert.True(Active("LoadEffect_1(Clone)") != null || Active("LoadEffect_2(Clone)") != null
            || Active("LoadEffect_3(Clone)") != null);
        Run("wait 2");
        Assert.True(reloaded.isCanClick);
        Assert.Equal(GateControl.HEART, Cell(reloaded, 6, 8));
        Assert.Equal(GateControl.SPACE, Cell(reloaded, 7, 8));

        Run("click ResetBtn", "wait 2");
        GateControl second = Gate;
        Run("click ResetBtn", "wait 0.1");
        Assert.Equal(3, Gm.resetTimes);
        Assert.NotNull(Active("HintYes"));
        Assert.Same(second, Gate);
        Assert.True(second.isPopUpFromReset);
    }

    // Job 15: PreBtn / NextBtn load the neighbouring gate when enabled, else play the error sound.
    [Fact]
    public void PreviousAndNextLoadTheNeighbourOnlyWhenEnabled()
    {
        Saved(GameManager.MAX_KEY, 1);
        GateControl gate1 = StartGate(1);
        Run("click NextBtn", "wait 19");
        Assert.Equal(2, Gm.curGateIndex);
        GateControl gate2 = Gate;
        Assert.NotSame(gate1, gate2);
        Assert.True(gate2.isCanClick);

        // Gate 2 is past the saved maximum: its next button is not enabled.
        Assert.False(ErrorSound);
        Run("click NextBtn", "wait 0.1");
        Assert.True(ErrorSound);
        Assert.Equal(2, Gm.curGateIndex);
        Assert.Same(gate2, Gate);

        Run("click PreBtn", "wait 0.1");
        Assert.Equal(1, Gm.curGateIndex);
        Assert.NotSame(gate2, Gate);
    }

    // CaculateScore through a real win on gate 5: three resets (saved in RESET_TIME_PASS_6) open the hint
    // offer; the first of the hint's two parts is viewed, the rest played by hand, slowly.
    [Fact]
    public void ScoreTakesStepsTimeResetsAndViewedHintParts()
    {
        Saved("BESTSCORE_6", 5000);
        StartGate(5);
        Run("click ResetBtn", "wait 2", "click ResetBtn", "wait 2", "click ResetBtn", "click HintYes", "wait 2");
        GateControl gate = Gate;
        // Part 1: the left hand's long press three cells right; then the continue pop-up, answered No.
        Run("press GuideHold", "wait 0.5", "release 8 7", "wait 4.5", "wait 25", "click ContinueNo");
        // By hand: the right hand pushes the upper heart off its ledge, beside the other.
        Run("click ChooseBtn", "wait 1.5", "tap 13 5", "wait 1.5", "tap 12 5", "wait 1.5", "tap 11 5", "wait 6");
        Assert.Equal(JieDuan.ShengLi, Gm.jieDuanBig);

        Assert.Equal(3, PlayerPrefs.GetInt("RESET_TIME_PASS_6"));
        Assert.Equal(6, gate.passCurSteps);
        // Past 33 s the time part (200 + (16 - t) * 12) is below zero and counts as zero.
        Assert.True(gate.passCurTime > 33);
        // Steps 1000 + (8 - 6) * 125, time 0; 97 % for three resets; half kept: one of two hint parts viewed.
        Assert.Equal((int)(0.97f * 1250) / 2, gate.curScore);
        // A lower score leaves the saved best alone.
        Assert.Equal(5000, PlayerPrefs.GetInt("BESTSCORE_6"));
    }

    // The unlock rule (LoveMachine_Max moves up only, gates up to 25; no next after 25) and the reset
    // threshold (three per gate, resets after a win not counted).
    [Fact]
    public void UnlockRaisesTheMaxUpToGate25AndResetsCountToTheThreshold()
    {
        // Gate 25 won with no maximum saved: it becomes the maximum, and no next gate follows.
        StartGate(25);
        Run("tap 11 9", "wait 1.5", "tap 11 8", "wait 1.5", "tap 11 7", "wait 1.5", "click ChooseBtn", "wait 1.5",
            "tap 13 5", "wait 1.5", "tap 12 5", "wait 1.5", "tap 11 5", "wait 1.5", "tap 10 5", "wait 1.5",
            "tap 9 5", "wait 1.5", "wait 4");
        Assert.Equal(25, PlayerPrefs.GetInt(GameManager.MAX_KEY));
        Run("wait 18");
        Assert.False(ErrorSound);
        Run("tap 2 2", "wait 0.1");
        Assert.True(ErrorSound);
        Assert.Equal(25, Gm.curGateIndex);

        // Gate 1 won later: the maximum and the resets saved at its first pass stay.
        Saved("RESET_TIME_PASS_2", 7);
        StartGate(1);
        Run("click ResetBtn", "wait 2", "click ResetBtn", "wait 2");
        Assert.Null(Active("HintYes"));
        Run(Gate1Win);
        Run("wait 4");
        Assert.Equal(25, PlayerPrefs.GetInt(GameManager.MAX_KEY));
        Assert.Equal(7, PlayerPrefs.GetInt("RESET_TIME_PASS_2"));

        // After the win a reset reloads without counting; the next one is the third.
        Run("wait 18", "click ResetBtn", "wait 2");
        Assert.Null(Active("HintYes"));
        Assert.Equal(2, Gm.resetTimes);
        Run("click ResetBtn");
        Assert.NotNull(Active("HintYes"));
    }
}
