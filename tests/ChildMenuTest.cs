// Jobs 20 (the level's child menu) and 21 (screenshot and share).
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ChildMenuTest : GameTest
{
    const string Menu = "ChildMenuPanel(Clone)";
    const string Capture = "ObjCapture(Clone)";

    static string Label(string name)
    {
        return Active(name).GetComponent<UILabel>().text;
    }

    static bool IsPng(string file)
    {
        return File.Exists(file) && File.ReadAllBytes(file).Take(4).SequenceEqual(new byte[] { 0x89, 0x50, 0x4E, 0x47 });
    }

    static void AssertMuted(bool muted)
    {
        Assert.Equal(muted, GameAudio.sharedInstance.bgm_cur.mute);
        Assert.Equal(muted, GameAudioPlayOnShot.sharedInstance.curAudio.mute);
        Assert.Equal(muted, GameAudioYinXiao.sharedInstance.Music_300.mute);
        Assert.Equal(muted, GameAudioYinXiao.sharedInstance.Music_313.mute);
    }

    // Job 20: MenuBtn opens the menu; its buttons wait 1.4 s; the sound icon follows the saved setting;
    // MenuVoice mutes / unmutes and saves it; MenuSpace closes after 1.4 s; MenuCapture opens the
    // screenshot view; MenuBack goes to the Menu scene.
    [Fact]
    public void ChildMenuButtons()
    {
        Saved(GameManager.SOUND_OPEN, 0);
        StartGate(2);
        AssertMuted(true);   // the saved setting reaches the audio at launch
        Run("click MenuBtn", "wait 0.5", "click MenuVoice");   // refused while the menu opens
        Assert.NotNull(Active(Menu));
        Assert.Equal(0, PlayerPrefs.GetInt(GameManager.SOUND_OPEN));
        Run("wait 1.5");
        Assert.NotNull(Active("VoiceOff"));

        Run("click MenuVoice");
        Assert.Null(Active("VoiceOff"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameManager.SOUND_OPEN));
        AssertMuted(false);

        Run("click MenuSpace", "wait 1.2");
        Assert.NotNull(Active(Menu));
        Run("wait 0.3");
        Assert.Null(Active(Menu));

        // Reopened: the icon now shows sound on; a click turns every source off.
        Run("click MenuBtn", "wait 1.5");
        Assert.Null(Active("VoiceOff"));
        Run("click MenuVoice");
        Assert.NotNull(Active("VoiceOff"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameManager.SOUND_OPEN));
        AssertMuted(true);

        Run("click MenuCapture", "wait 0.6");
        Assert.NotNull(Active(Capture));
        Assert.NotNull(Active("CaptureOk"));
        Run("click MenuBack", "wait 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    // Job 21 after a win that scores 0 on gate 1, passed before but with no resets saved (passResetTime stays
    // 4095): ten steps (one of the right hand, six up and back, three pushes) over 20 s. The preview shows the
    // score labels.
    [Fact]
    public void ScreenshotAfterAZeroScoreWin()
    {
        Saved(GameManager.MAX_KEY, 2);
        GateControl g = StartGate(1);
        Run("ads off", "click ChooseBtn", "wait 1.5", "tap 12 8", "wait 1.5", "click ChooseBtn", "wait 1.5");
        for (int i = 0; i < 3; i++) Run("tap 5 7", "wait 1.5", "tap 5 8", "wait 1.5");
        Run("wait 3", "tap 6 8", "wait 1.5", "tap 7 8", "wait 1.5", "tap 8 8", "wait 24");
        Assert.Equal(4095, g.passResetTime);
        Run("click MenuBtn", "wait 1.5", "click MenuCapture", "wait 0.6");
        Assert.Equal("0", Label("ShareScore"));
        Assert.Null(Active("ShareNight"));
    }

    // Job 21: after a win on gate 1 (Android) the preview shows at 90 % of the fitted 750 x 1334 shot with the
    // score and best; each share button writes the share png; Cancel closes; OK saves into DCIM/Screenshots.
    // Relaunched on iOS in play: the night number and saved best; OK saves into the data folder and the album.
    [Fact]
    public void ScreenshotSaveAndShare()
    {
        GateControl g = StartGate(1);
        Run("tap 6 8", "wait 1.5", "tap 7 8", "wait 1.5", "tap 8 8", "wait 24");
        Run("click MenuBtn", "wait 1.5", "click MenuCapture", "wait 0.6");
        CaptureScreenControl cap = Object.FindObjectOfType<CaptureScreenControl>();
        Assert.Equal(675, cap.image.width);
        Assert.Equal(1201, cap.image.height);
        Assert.True(g.curScore > 0);
        Assert.Equal(g.curScore.ToString(), Label("ShareScore"));
        Assert.Equal(g.bestScore.ToString(), Label("ShareBest"));
        Assert.Null(Active("ShareNight"));

        string share = Path.Combine(dataDir, "TheDreamLandShot.png");
        foreach (string button in new[] { "ShareWeiBo", "ShareWeChat", "ShareMoments", "ShareFacebook" })
        {
            File.Delete(share);
            Run("click " + button);
            Assert.True(IsPng(share), button);
        }
        Run("click CaptureCancel", "wait 0.1");
        Assert.Null(Active(Capture));

        // OK on Android: a real folder of this machine; remove exactly what the test made.
        string[] dirs = { "/mnt/sdcard", "/mnt/sdcard/DCIM", "/mnt/sdcard/DCIM/Screenshots" };
        bool[] existed = dirs.Select(Directory.Exists).ToArray();
        string[] before = existed[2] ? Directory.GetFiles(dirs[2]) : new string[0];
        try
        {
            Run("click MenuCapture", "wait 0.6", "click CaptureOk", "wait 0.1");
            string[] made = Directory.GetFiles(dirs[2]).Except(before).ToArray();
            Assert.Single(made);
            Assert.True(IsPng(made[0]));
            Assert.Null(Active(Capture));
        }
        finally
        {
            if (Directory.Exists(dirs[2]))
                foreach (string f in Directory.GetFiles(dirs[2]).Except(before)) File.Delete(f);
            for (int i = 2; i >= 0; i--)
                if (!existed[i] && Directory.Exists(dirs[i])) Directory.Delete(dirs[i]);
        }

        string best = g.bestScore.ToString();
        Start("LoveMachine", 1, RuntimePlatform.IPhonePlayer);
        Run("wait 19", "click MenuBtn", "wait 1.5", "click MenuCapture", "wait 0.6");
        Assert.Equal("2nd Night", Label("ShareNight"));
        Assert.Equal(best, Label("ShareBest"));
        Assert.Equal(best, Label("StartLoseBest"));
        Run("click CaptureOk", "wait 0.1");
        string[] shots = Directory.GetFiles(dataDir, "*.jpg");
        Assert.Single(shots);
        Assert.True(File.Exists(Path.Combine(dataDir, "PhotoAlbum", Path.GetFileName(shots[0]))));
        Assert.Null(Active(Capture));
    }
}
