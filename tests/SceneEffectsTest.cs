// Jobs 22-24: music and effects, the scenes' animation scripts, and the two editor menu actions.
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class SceneEffectsTest : GameTest
{
    static AudioSource Bgm()
    {
        return GameAudio.sharedInstance.bgm_cur;
    }

    // Job 22: the menu and each level colour start their track; effects play on their sources; mute reaches all.
    [Fact]
    public void MusicByScenesAndColoursEffectsAndMute()
    {
        Start("Menu");
        Run("wait 0.1");
        Assert.Equal("118", Bgm().clip.name);
        Assert.True(Bgm().isPlaying);
        Run("click Credits");   // refused in the intro: the error sound
        Assert.True(GameAudioYinXiao.sharedInstance.Music_301.isPlaying);

        // Colours by gate (host/GamePrefabs.cs): c 0-3, ch 4-6, h 7-9, j 10-12, l 13-16, v 17-19, z 20-22, hj 23-25.
        Dictionary<int, string> tracks = new Dictionary<int, string>
            { { 7, "115" }, { 10, "090" }, { 13, "118" }, { 17, "095" }, { 20, "009" }, { 23, "103" }, { 4, "004 090 115" } };
        foreach (KeyValuePair<int, string> t in tracks)
        {
            Start("LoveMachine", t.Key);
            Run("wait 0.1");
            Assert.Contains(Bgm().clip.name, t.Value.Split(' '));
            Assert.True(Bgm().isPlaying);
        }

        StartGate(1);
        Assert.Equal("004", Bgm().clip.name);
        Run("click MenuBtn");
        Assert.True(GameAudioYinXiao.sharedInstance.Music_303.isPlaying);
        Run("wait 1.5", "click MenuVoice");
        Assert.True(Bgm().mute);
        Assert.True(GameAudioPlayOnShot.sharedInstance.curAudio.mute);
        foreach (FieldInfo f in typeof(GameAudioYinXiao).GetFields())
            if (f.FieldType == typeof(AudioSource)) Assert.True(((AudioSource)f.GetValue(GameAudioYinXiao.sharedInstance)).mute, f.Name + " not muted");
    }

    // Everything an animation script drives on an object and its children, as text.
    static string Look(GameObject go)
    {
        StringBuilder s = new StringBuilder();
        Transform t = go.transform;
        foreach (Vector3 v in new[] { t.localPosition, t.localScale, t.localEulerAngles })
            s.Append(v.x.ToString("F3")).Append(v.y.ToString("F3")).Append(v.z.ToString("F3"));
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null) s.Append(w.alpha.ToString("F3"));
        UIPanel p = go.GetComponent<UIPanel>();
        if (p != null) s.Append(p.alpha.ToString("F3"));
        UISprite sp = go.GetComponent<UISprite>();
        if (sp != null) s.Append(sp.spriteName);
        foreach (Transform c in t) s.Append('|').Append(Look(c.gameObject));
        return s.ToString();
    }

    static Dictionary<string, string> Looks(params string[] names)
    {
        Dictionary<string, string> looks = new Dictionary<string, string>();
        foreach (string n in names)
        {
            GameObject go = Active(n);
            Assert.True(go != null, n + " not found");
            looks[n] = Look(go);
        }
        return looks;
    }

    static void AssertChanged(Dictionary<string, string> before)
    {
        foreach (KeyValuePair<string, string> b in before) Assert.True(b.Value != Look(Active(b.Key)), b.Key + " did not change");
    }

    // Job 23: each animation script moves, fades, turns or fits what it owns in the host's scenes and prefabs.
    [Fact]
    public void AnimationScriptsChangeWhatTheyOwn()
    {
        // Logo: the clock (LogoClockZhuan) starts turning after 8 s.
        Start();
        Run("wait 0.1");
        Dictionary<string, string> before = Looks("LogoClock");
        Run("wait 9");
        AssertChanged(before);

        // Menu: clouds, stars and the moon on their own; the clocks on a choice; the hill's ClickShine receivers.
        Saved(GameManager.MAX_KEY, 0);
        Start("Menu");
        Run("wait 0.1");
        before = Looks("Cloud_0", "Star_1", "Moon");
        Run("wait 16.5");
        AssertChanged(before);
        before = Looks("MenuClock_0", "HillGlow", "HillLights");
        Run("click MenuBtn_0", "wait 0.15");
        AssertChanged(before);

        // A one-round mover away from its parent's origin goes out and comes back to where it was clicked.
        GameObject mover = new GameObject("Mover");
        mover.transform.localPosition = new Vector3(30, 40, 0);
        mover.AddComponent<UISprite>();
        PosScaleRotateAlphaChangeOneRound one = mover.AddComponent<PosScaleRotateAlphaChangeOneRound>();
        one.moveAnCurve = new AnimationCurve();
        one.isMove = true;
        one.moveX_Min = one.moveX_Max = 10f;
        one.moveDurTime_Go_Min = one.moveDurTime_Go_Max = one.moveDurTime_Back_Min = one.moveDurTime_Back_Max = 0.2f;
        mover.BroadcastMessage("ClickShine", "aa");
        Run("wait 0.3");
        Assert.Equal(new Vector3(30, 40, 0), mover.GetComponent<TweenPosition>().to);

        // Game scene, gate 8: background glows, clouds, stars, the viewport camera and the pre/next buttons in
        // the intro; the arm pieces reshuffle.
        Saved(GameManager.GUIDE_FIRST, 1);
        Saved(GameManager.MAX_KEY, 8);   // gate 8 unlocked: its next button is enabled
        Start("LoveMachine", 8);
        Camera viewCam = Active("ViewportCamera").GetComponent<Camera>();
        float size = viewCam.orthographicSize;
        Run("wait 0.1");
        before = Looks("BgGlow_0", "GameCloud_0", "GameStar_1", "SkyStar_1", "PreBtn", "NextBtn", "ArmLeftPieces");
        Run("wait 19");
        AssertChanged(before);
        Assert.NotEqual(size, viewCam.orthographicSize);   // UIViewport fits it to its corners

        // A move: the buildings pulse (ClickShine), the left clock and step bar follow the arm.
        before = Looks("Building_0");
        Dictionary<string, string> arm = Looks("ClockLeft", "StepsLeft");
        Run("tap 5 5", "wait 0.15");
        AssertChanged(before);
        Vector3 pulse = Active("Building_0").transform.localScale;
        Assert.Equal(pulse.x, pulse.y, 4);   // it keeps its ratio (isYueShuBiLi)
        Run("wait 1");
        AssertChanged(arm);

        // The child menu's doors close on the space tap (ClickShine); the menu goes 1.4 s later.
        Run("click MenuBtn", "wait 1.5");
        before = Looks("DoorLeft");
        Run("click MenuSpace", "wait 0.6");
        AssertChanged(before);
        Run("wait 1");

        // The chosen side's step highlight shows, the other one is hidden.
        before = Looks("StepsLeftAn", "StepsRightAn");
        Run("click ChooseBtn", "wait 0.2");
        AssertChanged(before);

        // The bubble pushed into the thorn bursts (ClickShine): it swells and fades.
        Run("wait 1.1", "click ChooseBtn", "wait 1.3", "tap 6 5", "wait 1", "tap 7 5", "wait 1");
        GameObject bubble = Active("Bubble_8_5");
        Run("tap 8 5", "wait 1.5");
        Assert.True(bubble.transform.localScale.x > 1.3f && bubble.GetComponent<UISprite>().alpha < 0.5f, "no burst");

        // The arm test scene: eight arms whose pieces reshuffle every 0.5 s; the UI root fits a taller screen.
        Start("ArmCreateTest");
        Run("wait 0.1");
        Assert.Equal(8, Active("Arms").transform.childCount);
        before = Looks("Arms");
        UIRoot root = Object.FindObjectOfType<UIRoot>();
        Assert.Equal(1334, root.manualHeight);
        Screen.width = 1080;
        Screen.height = 2340;
        try
        {
            Run("wait 0.6");
            Assert.Equal(1625, root.manualHeight);
        }
        finally
        {
            Screen.width = 750;
            Screen.height = 1334;
        }
        AssertChanged(before);
    }

    // Calls a [ContextMenu] item by its name, as the editor's menu does.
    static void ContextMenuItem(Component target, string item)
    {
        foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            foreach (CustomAttributeData a in m.GetCustomAttributesData())
                if (a.AttributeType == typeof(ContextMenu) && (string)a.ConstructorArguments[0].Value == item)
                {
                    m.Invoke(target, null);
                    return;
                }
        Assert.Fail("no menu item " + item);
    }

    // Job 24: CHANGE_SPRITE swaps the sprite for a UI2DSprite with the same look; FUZHIMOBAN_1 copies the scale settings.
    [Fact]
    public void EditorMenuActionsSwapTheSpriteAndCopyTheScaleTemplate()
    {
        Start("LoveMachine", 1);
        Run("wait 0.1");

        GameObject cloud = Active("GameCloud_1");
        UISprite sprite = cloud.GetComponent<UISprite>();
        // The look as a designer would have set it.
        sprite.color = new Color(0.5f, 0.6f, 0.7f, 0.8f);
        sprite.depth = 3;
        sprite.width = 320;
        sprite.height = 140;
        ContextMenuItem(cloud.GetComponent<AutoChangeSprite>(), "CHANGE_SPRITE");
        Assert.Null(cloud.GetComponent<UISprite>());
        Assert.Null(cloud.GetComponent<AutoChangeSprite>());
        UI2DSprite ui2D = cloud.GetComponent<UI2DSprite>();
        Assert.Same(Resources.Load("cloud/game_yun_2"), ui2D.sprite2D);
        Assert.Equal(new Color(0.5f, 0.6f, 0.7f, 0.8f), ui2D.color);
        Assert.Equal(3, ui2D.depth);
        Assert.Equal(320, ui2D.width);
        Assert.Equal(140, ui2D.height);

        GameObject pre = Active("PreBtn");
        PreNextBtnPsraChangeGroup group = pre.GetComponent<PreNextBtnPsraChangeGroup>();
        PsraStruct template = pre.GetComponent<PsraChangeGroup>().psraGroup[0];
        template.scaleWaitTime = 0.25f;
        template.scaleDelay_Go_Min = 0.1f;
        template.scaleDelay_Back_Max = 0.3f;
        template.isScaleChange = true;
        template.scaleAnCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        ContextMenuItem(group, "FUZHIMOBAN_1");
        PsraStruct copied = group.psraGroup[0];
        foreach (FieldInfo f in typeof(PsraStruct).GetFields())
            if (f.Name.StartsWith("scale") || f.Name.StartsWith("isScale"))
                Assert.Equal(f.GetValue(template), f.GetValue(copied));
        Assert.False(copied.isAlpha);
        Assert.True(group.psraGroup[1].isAlpha);   // the other entry and other settings stay
        Assert.Equal(0.6f, group.psraGroup[1].alpha_Min);
    }
}
