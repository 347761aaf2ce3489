// Job 18: the first level's tutorial (GuideControl, GuideStepControl, GuideLongPress).
using UnityEngine;
using Xunit;

public class TutorialTest : GameTest
{
    static Vector2 Hand(System.Collections.Generic.List<NodeStruct> arm)
    {
        return new Vector2(arm[arm.Count - 1].x - 13, arm[arm.Count - 1].y - 13);
    }

    // Gate 0: left (5,9), hearts (6,8) (12,8), right (13,9). The markers come one at a time: left up,
    // right, right, switch, right up, long press; the long press wins and saves GuideFirst.
    [Fact]
    public void TutorialChainRunsToTheWin()
    {
        GateControl g = StartGate(0);
        // Until the chain ends the player's own input is refused.
        Run("tap 5 8", "click ChooseBtn", "click ResetBtn", "click MenuBtn", "wait 1.2");
        Assert.Equal(new Vector2(5, 9), Hand(g.leftArmList));
        Assert.Equal(ChooseState.LEFT, g.chooseDirValue);
        Assert.Equal(0, GameManager.GetInstance().resetTimes);
        Assert.Null(Active("ChildMenuPanel(Clone)"));

        Assert.NotNull(Active("dianji_z(Clone)"));
        Run("click GuideTap", "wait 0.1");
        Assert.Null(Active("GuideTap"));         // the next marker comes 1.5 s later
        Run("wait 1.9");
        Assert.Equal(new Vector2(5, 8), Hand(g.leftArmList));
        Assert.NotNull(Active("dianji_y(Clone)"));
        Run("click GuideTap", "wait 2");
        Assert.Equal(GateControl.HEART, Cell(g, 7, 8));
        Run("click GuideTap", "wait 2");
        Assert.Equal(new Vector2(7, 8), Hand(g.leftArmList));
        Assert.Equal(GateControl.HEART, Cell(g, 8, 8));
        Run("click GuideTap", "wait 2.5");
        Assert.Equal(ChooseState.RIGHT, g.chooseDirValue);
        Run("tap 13 8", "wait 1");                // still refused: the arm does not grow
        Assert.Equal(new Vector2(13, 9), Hand(g.rightArmList));
        Run("click GuideTap", "wait 2");
        Assert.Equal(new Vector2(13, 8), Hand(g.rightArmList));
        Assert.False(PlayerPrefs.HasKey(GameManager.GUIDE_FIRST));

        // The long press: the right arm runs three cells and pushes the heart beside the other.
        Run("press GuideHold", "wait 1", "release GuideHold", "wait 5");
        Assert.Equal(new Vector2(10, 8), Hand(g.rightArmList));
        Assert.Equal(GateControl.HEART, Cell(g, 9, 8));
        Assert.Equal(GateControl.HEART, Cell(g, 8, 8));
        Assert.Equal(1, PlayerPrefs.GetInt(GameManager.GUIDE_FIRST));
        Assert.Equal(JieDuan.ShengLi, GameManager.GetInstance().jieDuanBig);
        Assert.Null(Active("GuideHold"));
    }
}
