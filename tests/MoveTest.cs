// Jobs 6-9, 11 and 25: the level start, the three ways to move a hand, switching hands and the grid net.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MoveTest : GameTest
{
    static int Steps(GateControl g)
    {
        return g.timeEyeControl.curHaveStepNum;
    }

    static bool ErrorSound()
    {
        return GameAudioYinXiao.sharedInstance.Music_301.isPlaying;
    }

    static int Count(string name, Func<GameObject, bool> also = null)
    {
        return EngineHost.SceneObjects.Count(go => go.name == name && (also == null || also(go)));
    }

    // Job 6: Gate_N loads, the grid follows sheet N, music by colour; input opens after startWaitTime (18 s).
    [Fact]
    public void LevelStartLoadsTheSheetAndOpensInputAfterTheWait()
    {
        Saved(GameManager.GUIDE_FIRST, 1);
        Start("LoveMachine", 8);
        Run("wait 17.5");
        GateControl g = GameObject.FindObjectOfType<GateControl>();
        Assert.Equal("Gate_9(Clone)", g.name);
        int[] kinds = { GateControl.HAND, GateControl.HEART, GateControl.THORN, GateControl.BUBBLE, GateControl.GEAR, GateControl.OBSTACLE };
        foreach (DataStruct d in ReadGameConstantInfo.allDataList[8])
            Assert.Equal(kinds.Contains(d.value) ? d.value : GateControl.SPACE, Cell(g, d.x, d.y));
        // Sheet 8: the left hand at (4,5), the right one at (13,7); both hearts and the bubble are shown.
        Assert.Equal(new[] { 17, 18 }, new[] { g.leftArmList[0].x, g.leftArmList[0].y });
        Assert.Equal(new[] { 26, 20 }, new[] { g.rightArmList[0].x, g.rightArmList[0].y });
        Assert.True(g.objHeart_1.activeSelf && g.objHeart_2.activeSelf && Active("Bubble_8_5") != null);
        // Gate 8's colour is "h": track 115.
        Assert.Equal("115", GameAudio.sharedInstance.bgm_cur.clip.name);
        Assert.True(GameAudio.sharedInstance.bgm_cur.isPlaying);
        Assert.False(g.isCanClick);
        Assert.Null(g.timeEyeControl);
        Assert.Null(Active("ChooseBtn"));

        Run("wait 1");
        Assert.True(g.isCanClick);
        Assert.Equal(JieDuan.YouXiZhong, GameManager.GetInstance().jieDuanBig);
        Assert.False(g.loadGate.isStartStage);
        // Base 7: 7 + 7/3 + 4 = 13 steps.
        Assert.Equal("13", Active("StepsLabel").GetComponent<UILabel>().text);
        Assert.NotNull(Active("ChooseBtn"));
        Assert.Equal(ChooseState.LEFT, g.chooseDirValue);
        Assert.NotNull(g.handControlLeft.objLiZi);
        Assert.Null(g.handControlRight.objLiZi);
    }

    // Job 7: a tap grows the chosen arm one cell toward the pointer; a refused move plays the error sound.
    [Fact]
    public void TapMovesOneCellTowardThePointer()
    {
        GateControl g = StartGate(1);
        string start = Run("show");
        Assert.False(ErrorSound());
        Run("tap 5 9");                       // straight down into the obstacle under the left hand
        Assert.True(ErrorSound());
        Run("wait 1.1");
        Assert.Equal(start, Run("show"));

        Run("tap 5 2", "wait 1.1");           // far above: one cell up only
        Assert.Equal(".....L..........", Row(7));
        Assert.Equal(".....lH...H..R..", Row(8));
        Assert.Equal(9, Steps(g));
    }

    // Job 8: a drag of 20 or more moves one cell in the drag's direction; a smaller one does nothing.
    [Fact]
    public void SwipeMovesInTheDragDirection()
    {
        GateControl g = StartGate(1);
        string start = Run("show");
        Run("drag 5 8 19 0", "drag 5 8 0 -19", "wait 1.1");
        Assert.Equal(start, Run("show"));

        Run("drag 5 8 20 0", "wait 1.1");     // right: pushes the heart
        Assert.Equal(".....lLH..H..R..", Row(8));
        Run("drag 6 8 0 20", "wait 1.1");     // up (screen y grows upward)
        Assert.Equal("......L.........", Row(7));
        Assert.Equal(8, Steps(g));
    }

    // Job 9: a long press counts the reachable steps on the copy grid, draws a marker per step and plays
    // them back one move at a time; each used marker fades and is destroyed.
    [Fact]
    public void LongPressPlaysBackTheReachableSteps()
    {
        GateControl g = StartGate(4);
        Run("press 6 1", "wait 0.5");
        // Eight cells up from (6,9), five reachable ((6,3) is an obstacle): four markers and the destination.
        Assert.Equal(4, Count("ObjStepBtn(Clone)"));
        Assert.Equal(1, Count("ObjStepDesBtn(Clone)"));
        // The first step is under way: the hand one cell up, its marker fading.
        Assert.Equal(8 + 13, g.leftArmList.Last().y);
        Assert.Equal(1, Count("ObjStepBtn(Clone)", go => go.GetComponent<WaitToDispearAndDestory>() != null));

        Run("release 6 1", "wait 3.5");
        Assert.Equal("......LH#.......", Row(4));
        Assert.Equal("......l..H.R....", Row(8));
        Assert.Equal(12, Steps(g));
        Assert.Equal(0, Count("ObjStepBtn(Clone)") + Count("ObjStepDesBtn(Clone)"));
    }

    // Job 11: the choose button and the arms switch the moving hand; refused while changing, while input
    // is shut, or before the first guide is done.
    [Fact]
    public void SwitchHandSwapsTheChosenHand()
    {
        // A new player (no GuideFirst saved): refused.
        Start("LoveMachine", 1);
        Run("wait 19", "click ChooseBtn", "click ArmRight");
        Assert.Equal(ChooseState.LEFT, GameObject.FindObjectOfType<GateControl>().chooseDirValue);
        Assert.True(ErrorSound());

        GateControl g = StartGate(1);
        Run("wait 0.5");                      // the left hand's clouds have settled
        Run("click ChooseBtn");
        Assert.Equal(ChooseState.RIGHT, g.chooseDirValue);
        Assert.NotNull(Active("ChooseRightShine"));
        Assert.Null(Active("ChooseLeftShine"));
        Run("click ChooseBtn");               // still changing (1.2 s): refused
        Assert.Equal(ChooseState.RIGHT, g.chooseDirValue);
        Assert.True(ErrorSound());
        Run("wait 1.5");
        // The marker and the bright cloud moved to the right hand.
        Assert.NotNull(g.handControlRight.objLiZi);
        Assert.True(g.handControlLeft.objLiZi == null);   // destroyed (Unity's null)
        Assert.Equal(1f, Cloud(g.handControlRight));
        Assert.Equal(0f, Cloud(g.handControlLeft));

        Run("click ArmLeft");
        Assert.Equal(ChooseState.LEFT, g.chooseDirValue);
        Run("tap 6 8", "click ChooseBtn", "click ArmRight");   // input shut while the move runs
        Assert.Equal(ChooseState.LEFT, g.chooseDirValue);
    }

    // The bright cloud of a hand (gate colour "c").
    static float Cloud(HandControl hand)
    {
        return hand.transform.Find("angela2_yun-c(Clone)").GetComponent<UIPanel>().alpha;
    }

    // Job 25: GridBtn shows and hides the grid net in turn.
    [Fact]
    public void GridButtonTogglesTheNet()
    {
        StartGate(1);
        Assert.Null(Active("gridNet"));
        Run("click GridBtn");
        Assert.NotNull(Active("gridNet"));
        Run("click GridBtn");
        Assert.Null(Active("gridNet"));
    }
}
