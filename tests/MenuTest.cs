// Jobs 2-5 (logo, level select, credits, intro skip) and the menu's button count from the saved max.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTest : GameTest
{
    const string SeenMenu = "keyName_KanGuoMenu";

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    static MenuControl Menu()
    {
        return Object.FindObjectOfType<MenuControl>();
    }

    // Job 2: the logo waits, then the menu loads; on a later launch a click skips it with the captured frame.
    [Fact]
    public void LogoGoesToMenuAndALaterLaunchSkipsItOnClick()
    {
        Start();
        Run("wait 0.5", "click Logo", "wait 1");
        Assert.Equal("Logo", Scene());   // the first launch can't be skipped
        Run("wait 9");   // the logo's 10 s
        Assert.Equal("Menu", Scene());

        Start();
        Run("wait 0.1", "click Logo", "wait 0.3");
        Assert.Equal("Menu", Scene());
        Assert.NotNull(Active("Screenshot"));
        Assert.NotNull(Menu().image.mainTexture);
        Assert.Equal(GameManager.GetInstance().fastGameSpeed, Time.timeScale);
    }

    // Job 3: clicks in the intro are refused with the error sound; then a click chooses, a second one starts.
    [Fact]
    public void MenuButtonChoosesThenStartsItsGate()
    {
        Saved(GameManager.MAX_KEY, 0);
        Start("Menu");
        Run("wait 6", "click MenuBtn_0");
        Assert.True(GameAudioYinXiao.sharedInstance.Music_301.isPlaying);
        MenuControl menu = Menu();
        Assert.True(menu.menuBtnControls[1].isChoose);   // the last shown button stays the choice
        Run("click MenuBtn_1", "wait 1");                 // nor does the chosen one start its gate
        Assert.Equal("Menu", Scene());

        Run("wait 10");
        Assert.Contains("gate=1", Run("show"));
        GameObject first = menu.menuBtnControls[0].gameObject;
        Run("click MenuBtn_0", "wait 0.6");
        Assert.True(menu.menuBtnControls[0].isChoose);
        Assert.False(menu.menuBtnControls[1].isChoose);
        Assert.Equal(first.transform.localPosition, menu.objSelect.transform.localPosition);
        // Gates 0-5 turn clocks 0 and 1 one step (minute hand from 90 to 60 degrees); clock 2 stays.
        Assert.Equal(60f, menu.menuClockControls[0].objMinute.transform.localEulerAngles.z, 1);
        Assert.Equal(60f, menu.menuClockControls[1].objMinute.transform.localEulerAngles.z, 1);
        Assert.Equal(90f, menu.menuClockControls[2].objMinute.transform.localEulerAngles.z, 1);

        Run("click MenuBtn_0", "wait 1");
        Assert.Equal("LoveMachine", Scene());
        Assert.Equal(0, GameManager.GetInstance().curGateIndex);
    }

    // Job 4: the credits open; Space closes them, and so does Start (without starting a gate).
    [Fact]
    public void CreditsOpenAndSpaceOrStartCloseThem()
    {
        Start("Menu");
        Run("wait 16.5", "click Credits", "wait 0.5");
        Assert.NotNull(Active("zhiZuoMingDan(Clone)"));
        Run("click Space", "wait 0.3");
        Assert.Null(Active("zhiZuoMingDan(Clone)"));

        Run("click Credits", "wait 0.5");
        Assert.NotNull(Active("zhiZuoMingDan(Clone)"));
        Run("click Start", "wait 1");
        Assert.Null(Active("zhiZuoMingDan(Clone)"));
        Assert.Equal("Menu", Scene());
    }

    // Job 5: once an intro was seen, a click during it captures the screen and speeds time up until the stage end.
    [Fact]
    public void ClickDuringASeenIntroSpeedsItUp()
    {
        // The menu intro: not sped up before it was seen, sped up after.
        Start("Menu");
        Run("wait 0.5", "click Space");
        Assert.Equal(1f, Time.timeScale);
        Saved(SeenMenu, 1);
        Start("Menu");
        Run("wait 0.5", "click Space");
        Assert.Equal(GameManager.GetInstance().fastGameSpeed, Time.timeScale);
        Assert.NotNull(Active("Screenshot"));
        Run("wait 1.6");   // the 16 s intro at 10x
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Active("Screenshot"));

        // The level start of gate 1, the same way.
        Saved(GameManager.GUIDE_FIRST, 1);
        Start("LoveMachine", 1);
        Run("wait 0.5", "click GridBtn");
        Assert.Equal(1f, Time.timeScale);
        Saved("keyName_KanGuoStart_2", 1);
        Start("LoveMachine", 1);
        Run("wait 0.5", "click GridBtn");
        Assert.Equal(GameManager.GetInstance().fastGameSpeed, Time.timeScale);
        Assert.NotNull(Active("IntroShot"));
        Run("wait 1.9");   // the 18 s intro at 10x
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Object.FindObjectOfType<GateControl>().isCanClick);
        Run("wait 0.9");
        Assert.Null(Active("IntroShot"));
    }

    // Rule: the buttons shown from the saved max (4095 -> 1, 0 -> 2, n < 25 -> n + 2, 25 -> 26), the last one chosen.
    [Fact]
    public void ButtonCountFollowsTheSavedMax()
    {
        Dictionary<int, int> counts = new Dictionary<int, int> { { 4095, 1 }, { 0, 2 }, { 3, 5 }, { 25, 26 } };
        foreach (KeyValuePair<int, int> c in counts)
        {
            Saved(GameManager.MAX_KEY, c.Key);
            Start("Menu");
            Run("wait 5.2");
            MenuBtnControl[] buttons = Menu().menuBtnControls;
            int shown = 0;
            foreach (MenuBtnControl b in buttons) if (b.gameObject.activeSelf) shown++;
            Assert.Equal(c.Value, shown);
            Assert.True(buttons[c.Value - 1].gameObject.activeSelf);
            Assert.True(buttons[c.Value - 1].isChoose);
        }
    }
}
