/*
 * Drives the in-level sub-menu: for 1.4 seconds after it starts its buttons are locked, then the
 * sound-off marker is matched to GameManager's isSoundOpen. Each tap handler first checks its own
 * opening flag and btnControl.isChildMenuCloseMoving, so nothing acts while the menu is opening or
 * closing; blocked taps on sound, back and camera play Music_301 instead. The sound toggle writes
 * the same 1 or 0 to PlayerPrefs "SoundOpenOrNot" and to GameManager.isSoundOpen, and mutes or
 * unmutes three audio sources together.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 关卡界面子菜单控制脚本
/// </summary>
public class ChildMenuControl : MonoBehaviour
{
    public BtnsControl btnControl;

    public GameObject objVoiceClose;//音效关闭开启按钮
    // Use this for initialization

    private bool isOpenMoving;
    void Start()
    {
        StartCoroutine(WaitOpenFinish(1.4f));
        // Set right after StartCoroutine, whose first step only waits, so the flag is already true
        // before that wait can end.
        isOpenMoving = true;
    }

    /// <summary>
    /// 等待开门完成
    /// </summary>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator WaitOpenFinish(float waitTime)
    {

        yield return new WaitForSeconds(waitTime);



        // The marker is hidden only when isSoundOpen is 1; any other value shows it as sound off.
        if (GameManager.GetInstance().isSoundOpen == 1)
        {
            objVoiceClose.SetActive(false);
        }
        else
        {
            objVoiceClose.SetActive(true);
        }

        isOpenMoving = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 点击空白区域
    /// </summary>
    public void ClickSpace()
    {
        if (isOpenMoving || btnControl.isChildMenuCloseMoving)
        {
            return;
        }
        btnControl.ClickChildMenuSpace();
    }

    /// <summary>
    /// 点击声音
    /// </summary>
    public void ClickVoice()
    {
        if (isOpenMoving || btnControl.isChildMenuCloseMoving)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }
        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);
        // The marker's visibility is the current state: active means sound is off, so this branch
        // turns sound on, and the other branch turns it off.
        if (objVoiceClose.activeSelf)
        {
            objVoiceClose.SetActive(false);

            GameAudio.sharedInstance.bgm_cur.mute = false;
            GameAudioPlayOnShot.sharedInstance.curAudio.mute = false;
            GameAudioYinXiao.sharedInstance.Mute(false);

            PlayerPrefs.SetInt("SoundOpenOrNot", 1);
            GameManager.GetInstance().isSoundOpen = 1;
        }
        else
        {
            objVoiceClose.SetActive(true);

            GameAudio.sharedInstance.bgm_cur.mute = true;
            GameAudioPlayOnShot.sharedInstance.curAudio.mute = true;
            GameAudioYinXiao.sharedInstance.Mute(true);

            PlayerPrefs.SetInt("SoundOpenOrNot", 0);
            GameManager.GetInstance().isSoundOpen = 0;
        }
    }

    /// <summary>
    /// 点击菜单返回箭头
    /// </summary>
    public void ClickBack()
    {
        if (isOpenMoving || btnControl.isChildMenuCloseMoving)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }
        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);
        Util.LoadLevel("Menu");

        // MenuControl reads this static flag on arrival to skip its tap-to-capture intro and start
        // at the fast game speed.
        MenuControl.isBackFromGame = true;

    }

    /// <summary>
    /// 点击相机
    /// </summary>
    public void ClickCapture()
    {
        if (isOpenMoving || btnControl.isChildMenuCloseMoving)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }
        GameObject obj = Resources.Load("captureScreen/ObjCapture") as GameObject;
        GameObject obj2 = GameObject.Instantiate(obj) as GameObject;
        // The capture prefab goes under the current level's LoadGate object, at its origin with
        // unit scale.
        obj2.transform.parent = btnControl.gateControl.loadGate.transform;
        obj2.transform.localPosition = Vector3.zero;
        obj2.transform.localScale = Vector3.one;

        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_308);
    }
}
