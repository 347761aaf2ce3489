using UnityEngine;

/// <summary>
/// 主菜单关卡按钮控制脚本
/// </summary>
public class MenuBtnControl : MonoBehaviour
{

    public MenuControl menuControl;//主菜单控制脚本

    public int curIndex;//当前按钮所在的下标

    public bool isChoose;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A first click only selects a level; clicking the already chosen button starts it, except
    /// during the intro, where ChooseGate refuses it.
    /// </summary>
    void OnClick()
    {
        if (!menuControl.isCanClick)
        {
            return;
        }
        if (isChoose && !menuControl.isStartStage)//已经选择完毕，跳转页面
        {
            //进入游戏
            GameManager.GetInstance().curGateIndex = curIndex;
            menuControl.EnterGameScene();


            // Reset counters start from zero for every level entry.
            GameManager.GetInstance().resetTimes = 0;
            GameManager.GetInstance().resetTimesUtilPass = 0;
        }
        else
        {
            menuControl.ChooseGate(curIndex);
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);
        }
    }
}
