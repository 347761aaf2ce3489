/*
 * Handles the board's UI buttons, forwarding accepted presses to GateControl and playing a sound.
 * Every handler first checks gateControl.isCanClick and GameManager's isGuideFirstFinish. Previous
 * and next also check their enable flags. Restart, previous, next and grid play Music_301 when a
 * press is refused, while the left and right choices return silently. Click_ShowGrid opens a
 * ChildMenuPanel that is told about this object, and ClickChildMenuSpace triggers its ClickShine
 * effect and destroys it 1.4 s later.
 */
using UnityEngine;
using System.Collections;

public class BtnsControl : MonoBehaviour {

    public GateControl gateControl;

    public GameObject preBtn;
    public GameObject centerSprite;
    public GameObject nextBtn;
    public GameObject resetBtn;
    public GameObject showGridBtn;

	void Start () 
    {
        // The two-argument Vector3 constructor sets z to 0, so these match the explicit
        // three-argument position below.
        preBtn.transform.localPosition = new Vector3(-295.0F, 535.0F);
        nextBtn.transform.localPosition = new Vector3(-120.0f, 535.0f);
        resetBtn.transform.localPosition = new Vector3(288.0F, 532.0F);
        
        showGridBtn.transform.localPosition = new Vector3(264.0F, -510.0F, 0.0F);
	}

	void Update () 
    {
        
	}

    public void ClickChooseLeft()
    {
        //判断是否正在移动
        if (gateControl.isCanClick == false)
        {
            return;
        }

        // While isGuideFirstFinish is 0, every handler here ignores input.
        if (GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            return;
        }

        gateControl.ChooseLeft();
        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);

    }

    public void ClickChooseRight()
    {
        //判断是否正在移动
        if (gateControl.isCanClick == false)
        {
            return;
        }

        if (GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            return;
        }

        gateControl.ChooseRight();
        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);
    }

    public void Click_Restart()
    {
        //判断是否正在移动
        if(gateControl.isCanClick == false)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        if (GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }
        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);
        gateControl.HandReset();
    }

    public void Click_PreLesson()
    {
        //判断是否正在移动
        if (gateControl.isCanClick == false)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        if (GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        // A third gate: the previous-lesson press is refused when isPreBtnEnable is false.
        if (GameManager.GetInstance().isPreBtnEnable == false)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        // HandPreNextBtn takes false for the previous lesson and true for the next one.
        gateControl.HandPreNextBtn(false);
        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);
    }

    public void Click_NextLesson()
    {
        //判断是否正在移动
        if (gateControl.isCanClick == false)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        if (GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        if (GameManager.GetInstance().isNextBtnEnable == false)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        gateControl.HandPreNextBtn(true);
        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300);
    }

    public void Click_ShowGrid()
    {
        //判断是否正在移动
        if (gateControl.isCanClick == false)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        if (GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301);
            return;
        }

        // Every accepted press instantiates a new panel, and childMenu points at the latest one.
        GameObject gmPreFab = Resources.Load("menuTwo/" + "ChildMenuPanel") as GameObject;
        childMenu = GameObject.Instantiate(gmPreFab) as GameObject;

        childMenu.transform.parent = gameObject.transform;
        childMenu.transform.localPosition = Vector3.zero;
        childMenu.transform.localScale = Vector3.one;

        // The menu gets this control so it can reach back to it.
        ChildMenuControl cmc = childMenu.GetComponent<ChildMenuControl>();
        cmc.btnControl = this;

        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_303);
    }

    /// <summary>
    /// The open child menu that ClickChildMenuSpace broadcasts to and later destroys.
    /// </summary>
    private GameObject childMenu;

    //子菜单上面的点击空白事件
    public bool isChildMenuCloseMoving = false;

    public void ClickChildMenuSpace()
    {
        // While the flag is true, from the close click until destruction, further clicks on the
        // space are ignored, so only one close coroutine runs.
        if(isChildMenuCloseMoving == true)
        {
            return;
        }

        if (GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            return;
        }

        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_302);

        // BroadcastMessage calls ClickShine with "aa" on this GameObject and all its children.
        childMenu.BroadcastMessage("ClickShine", "aa");//这里面触发参数是ClickShine方法
        StartCoroutine(WaitToDestoryChildMenu(1.4f));
        isChildMenuCloseMoving = true;
    }

    /// <summary>
    /// Destroys the panel after the wait, then clears the flag so the menu can be closed again next
    /// time.
    /// </summary>
    IEnumerator WaitToDestoryChildMenu(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(childMenu);
        isChildMenuCloseMoving = false;
    }
}
