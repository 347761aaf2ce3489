// Job 10 and the rules it rests on: GateControl.HandMove, falling (CheckStarDown) and the end of a level.
using UnityEngine;
using Xunit;

public class BoardRulesTest : GameTest
{
    // Taps a cell and lets the move (0.5 s delay, 0.5 s tween) finish.
    void Move(params string[] cells)
    {
        foreach (string cell in cells) Run("tap " + cell, "wait 1.1");
    }

    // Taps a cell toward which HandMove must refuse to move: the error sound, the board stays as it was.
    void Refused(string cell)
    {
        string before = Run("show");
        Run("tap " + cell);
        Assert.True(GameAudioYinXiao.sharedInstance.Music_301.isPlaying);
        Assert.Equal(before, Run("show"));
    }

    // A long press on a cell, then the playback of its steps.
    void Hold(string cell, float playback)
    {
        Run("press " + cell, "wait 0.5", "release " + cell, "wait " + playback);
    }

    static JieDuan Stage()
    {
        return GameManager.GetInstance().jieDuanBig;
    }

    // Job 10: a gear pushed into the empty cell beside it falls after the move (gate 6).
    [Fact]
    public void PushedGearFallsAfterTheMove()
    {
        GateControl g = StartGate(6);
        Assert.Equal(".....L*.........", Row(5));
        Move("6 5");
        Run("wait 1");
        Assert.Equal(".....lL.........", Row(5));
        Assert.Equal("....###*#######.", Row(8));
        Assert.Equal(g.CalculatePosByArray(7 + 13, 8 + 13), Active("Gear_6_5").transform.localPosition);
    }

    // HandMove: trial moves, the border, a bubble burst on a thorn, a thorn, a push into an empty cell, an
    // obstacle, a retract and the own arm (gate 8); a heart with an obstacle behind it and the arm length
    // of 13 (gate 4, reached with real moves).
    [Fact]
    public void HandMoveRules()
    {
        GateControl g = StartGate(8);
        string start = Run("show");
        // Trial moves on the copy grid, as the long press's CalcMoveSteps makes them: three cells, the
        // bubble into the thorn, then refused; the heart pushed up; a retract. The real board, arm and
        // steps stay as they were.
        g.SetCopyData();
        for (int i = 0; i < 4; i++) Assert.True(g.HandMove(MoveDir.RIGHT, 0));
        Assert.False(g.HandMove(MoveDir.RIGHT, 0));
        Assert.True(g.HandMove(MoveDir.UP, 0));
        Assert.True(g.HandMove(MoveDir.DOWN, 0));
        Run("wait 1.1");
        Assert.Equal(start, Run("show"));

        Refused("3 5");                       // the border: x 4 is the left-most hand cell
        Move("5 5", "6 5", "7 5", "8 5");     // the last pushes the bubble into the thorn: it bursts
        Assert.Equal("....llllL^#.....", Row(5));
        // Every thorn of the sheets has an obstacle behind it, which would refuse the move anyway; no
        // command clears one, so the grid cell (10,5) behind this thorn is cleared by hand.
        g.gridArrray[10 + 13, 5 + 13] = GateControl.SPACE;
        Refused("9 5");                       // the thorn
        Move("8 4");                          // pushes the heart up into the empty (8,3)
        Assert.Equal("........H##.....", Row(3));
        Move("9 4");
        Refused("10 4");                      // an obstacle
        Move("8 4");                          // against the facing: retracts, (9,4) is empty again
        Assert.Equal("........L.#.....", Row(4));
        Move("7 4");
        Refused("7 5");                       // its own arm
        Assert.Equal(5, g.timeEyeControl.curHaveStepNum);

        g = StartGate(4);
        Move("6 8", "6 7", "6 6", "6 5", "6 4");
        Refused("7 4");                       // two in a row: the heart (7,4), the obstacle (8,4) behind it
        Move("5 4", "4 4", "4 3", "4 2", "4 1", "5 1", "6 1");
        Assert.Equal(13, g.leftArmList.Count);
        Refused("7 1");                       // (7,1) is empty, but the arm is at its longest
    }

    // Falling and the end of a level: a heart on a thorn or out of the board loses, so does running out of
    // steps; hearts side by side win only once they rest.
    [Fact]
    public void FallingAndTheEndOfALevel()
    {
        // Gate 8: the heart pushed off (8,4) drops onto the thorn (9,5).
        StartGate(8);
        Move("4 4", "5 4", "6 4", "7 4", "8 4");
        Run("wait 1");
        Assert.Equal("....llllL.#.....", Row(4));
        Assert.Equal(JieDuan.ShiBai, Stage());

        // Gate 7: the heart pushed over the gap at (8,8) falls out of the board.
        StartGate(7);
        Move("5 7", "6 7", "7 7");
        Run("wait 2");
        Assert.Equal("....####.######.", Row(8));
        Assert.Equal(JieDuan.ShiBai, Stage());

        // Gate 1: its 10 steps spent, 7 up and 3 back down.
        GateControl g = StartGate(1);
        Run("ads off");
        Hold("5 1", 4);
        Hold("5 4", 2);
        Assert.Equal(0, g.timeEyeControl.curHaveStepNum);
        Assert.Equal(JieDuan.ShiBai, Stage());

        // Gate 2: the right hand pushes one heart to (9,7), the left one pushes the other off the ledge
        // at (8,5); it lands beside the first: no win while it falls, a win once it rests.
        g = StartGate(2);
        Run("click ChooseBtn");
        Hold("10 7", 2.5f);
        Run("click ChooseBtn", "press 7 5", "wait 0.5", "release 7 5");
        for (int i = 0; i < 300 && !g.isStarMoving; i++) Run("wait 0.02");
        Run("wait 0.3");                      // halfway down its 0.6 s fall
        Assert.True(g.isStarMoving);
        Assert.Equal(GateControl.HEART, Cell(g, 8, 7));
        Assert.Equal(GateControl.HEART, Cell(g, 9, 7));
        Assert.Equal(JieDuan.YouXiZhong, Stage());
        Run("wait 1");
        Assert.Equal(JieDuan.ShengLiQian, Stage());
    }
}
