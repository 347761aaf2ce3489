/*
 * Drives a tutorial from tishiList, one entry at a time at curIndex. DoGuide shows a prompt for
 * the entry, and the prompt's click or long press calls ClickEvent. DoAction then performs the
 * entry's move on gateControl, and WaitToRunNext advances after a delay suited to that move.
 * Entries flagged isStop split the list into parts; after such an entry the class pauses and opens
 * a continue popup, which advances curIndex and calls DoGuide again. When the list runs out,
 * isGuideFirstFinish and isPassByGuide are set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TiShiData : MonoBehaviour
{
    public List<TiShiDataStruct> tishiList;

    private GateControl gateControl;

    public int curIndex;//当前步骤ID，完成之后加一

    GameObject curObj;

    public int curPartIndex;//当前部分，每完成一部分加一

    public int guidePartNum = 1;//引导可分个数
	// Use this for initialization
	void Start () 
    {
        // The inspector value is overwritten: the part count is one plus the number of isStop
        // entries, e.g. two isStop entries give 3 parts.
        guidePartNum = 1;
        curPartIndex = 0;
        for (int i = 0; i < tishiList.Count; i++ )
        {
            TiShiDataStruct curData = tishiList[i];
            if (curData.isStop)
            {
                guidePartNum++;
            }
        }

        gateControl = BgSmallBtnControl.GetInstance().gateControl;

        DoGuide();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void DoGuide()
    {
        GameManager.GetInstance().isGuideFirstFinish = 0;
        // isGuideFirstFinish is reset to 0 whenever a prompt is shown, including after a continue
        // popup resumes the guide.
        TiShiDataStruct curStruct = tishiList[curIndex];

        string tempPath = string.Empty;
        Vector3 posVec3 = Vector3.zero;
        //步骤类型
        if (curStruct.tiShiEventType == TiShiEventType.ZouYiBu)
        {
            tempPath = "yindao/dianji_z";
            // Single-step entries always move one cell; because TiShiDataStruct is a class, this
            // overwrites moveNum on the list entry itself.
            curStruct.moveNum = 1;
            posVec3 = GetPos(curStruct.dir, curStruct.moveNum);
        }
        else if (curStruct.tiShiEventType == TiShiEventType.ZouDuoBu)
        {
            tempPath = "yindao/dianji_h";
            posVec3 = GetPos(curStruct.dir, curStruct.moveNum);
        }
        else if (curStruct.tiShiEventType == TiShiEventType.HuanTianShi)
        {
            tempPath = "yindao/dianji_z";
            // The prompt is parented to this object, not to objParent, so objParent's offset is
            // negated; with objParent at (0,0) this gives (0,-594).
            posVec3 = new Vector3(-gateControl.objParent.transform.localPosition.x, -gateControl.objParent.transform.localPosition.y - 594f, 0);
        }

        GameObject tempObj = Resources.Load(tempPath) as GameObject;

        curObj = Instantiate(tempObj) as GameObject;

        curObj.transform.parent = gameObject.transform;
        curObj.transform.localPosition = posVec3;
        curObj.transform.localScale = Vector3.one;

        float durTime = 0.3f;
        TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(curObj, durTime);
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;


        // The prefab must carry the matching component: GuideLongPressControl for multi-step
        // entries, GuideStepControl for all others.
        if (curStruct.tiShiEventType == TiShiEventType.ZouDuoBu)
        {
            GuideLongPressControl stepControl = curObj.GetComponent<GuideLongPressControl>();
            stepControl.clickHandle = ClickEvent;
        }
        else
        { 
            GuideStepControl stepControl = curObj.GetComponent<GuideStepControl>();
            stepControl.clickHandle = ClickEvent;
        }
    }

    void ClickEvent()
    {
        Destroy(curObj);
        DoAction();
    }

    IEnumerator WaitToDestory(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(curObj);
    } 

    private void DoAction()
    {
        TiShiDataStruct curStruct = tishiList[curIndex];

        float waitRunNext = 0f; //操作有不同的等待时间 根据操作类型设置
        if (curStruct.tiShiEventType == TiShiEventType.ZouYiBu)
        {
            gateControl.HandMove(curStruct.dir, 1);
            // Each wait gives the move time to finish before the next prompt; e.g. a multi-step
            // entry of 3 cells waits 0.5 × 3 + 0.8 = 2.3 seconds.
            waitRunNext = 1.2f;
        }
        else if (curStruct.tiShiEventType == TiShiEventType.ZouDuoBu)
        {
            MoveMultiSteps(curStruct);
            waitRunNext = 0.5f * curStruct.moveNum + 0.8f;
        }
        else if (curStruct.tiShiEventType == TiShiEventType.HuanTianShi)
        {
            gateControl.chooseAngelaBtnControl.ClickChooseBtn(true);
            waitRunNext = 1.2f;
        }
        // 最后一步做完就算引导通关：胜利可能比下面的等待先到
        if (curIndex == tishiList.Count - 1)
        {
            gateControl.isPassByGuide = true;
        }
        StartCoroutine(WaitToRunNext(waitRunNext));
    }

    private void MoveMultiSteps(TiShiDataStruct curTiShiData)
    {
        NodeStruct curNode = null;
        if (gateControl.chooseDirValue == ChooseState.LEFT)
        {
            curNode = gateControl.leftArmList[gateControl.leftArmList.Count - 1];
        }
        else
        {
            curNode = gateControl.rightArmList[gateControl.rightArmList.Count - 1];
        }

        // The target cell is matched by grid coordinates against the SmallBtnItem list, and the
        // move is started from the matching item.
        Vector2 posXYvec2 = GetPosXY(curTiShiData.dir, curTiShiData.moveNum);

        SmallBtnItem tempItem = null;

        for (int i = 0; i < BgSmallBtnControl.GetInstance().smallItemList.Count; i++)
        {
            SmallBtnItem smallitem = BgSmallBtnControl.GetInstance().smallItemList[i];
            if (smallitem.posX == posXYvec2.x && smallitem.posY == posXYvec2.y)
            {
                tempItem = smallitem;
                break;
            }
        }

        tempItem.CalcMoveSteps();
    }

    IEnumerator WaitToRunNext(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // An isStop entry does not advance curIndex here; the continue popup, opened 1.6 seconds
        // later, increments it once the player answers.
        if (tishiList[curIndex].isStop)
        {
            StartCoroutine(LoadChooseJiXuGuidePopUp(1.6f));
        }
        else
        {
            curIndex++;
            if (curIndex <= tishiList.Count - 1)
            {
                DoGuide();
            }
            else
            { 
                GameManager.GetInstance().isGuideFirstFinish = 1;

                //恢复教学可以点击动画师标志位
                gateControl.isPassByGuide = true; 
            }
        }
    }

    IEnumerator LoadChooseJiXuGuidePopUp(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        string prefabName = string.Empty;

        // Colours c and ch share one prefab, as do j and hj; any other colour is appended to the
        // name, e.g. colour r loads yindao/TiShiPopUp/jts/ObjPopUpGuide-jts-r.
        if (gateControl.color == "c" || gateControl.color == "ch")
        {
            prefabName = "jts/ObjPopUpGuide-jts-c-ch";
        }
        else if (gateControl.color == "j" || gateControl.color == "hj")
        {
            prefabName = "jts/ObjPopUpGuide-jts-j-hj";
        }
        else 
        {
            prefabName = "jts/ObjPopUpGuide-jts-" + gateControl.color;
        }

        GameObject tempFanXing = Resources.Load("yindao/TiShiPopUp/" + prefabName) as GameObject;

        GameObject fanXing = Instantiate(tempFanXing) as GameObject;

        fanXing.transform.parent = gateControl.transform.parent.transform;
        fanXing.transform.localPosition = Vector3.zero;
        fanXing.transform.localScale = Vector3.one;

        TiShiJiXuPopUpControl jiXuControl = fanXing.GetComponent<TiShiJiXuPopUpControl>();
        // The popup gets this instance so that its buttons can resume the guide.
        jiXuControl.tiShiData = this;
    }

    private Vector2 GetPosXY(MoveDir dir, int moveNum)
    {
        int tempX = 0;
        int tempY = 0;

        NodeStruct curNode = null;
        // The arm end is the last node of the left or right arm list, chosen by
        // gateControl.chooseDirValue.
        if (gateControl.chooseDirValue == ChooseState.LEFT)
        {
            curNode = gateControl.leftArmList[gateControl.leftArmList.Count - 1];
        }
        else
        {
            curNode = gateControl.rightArmList[gateControl.rightArmList.Count - 1];
        }

        // Grid y grows downward, so UP subtracts; e.g. an arm ending at (3,5) moved UP 2 gives
        // (3,3), and moved RIGHT 2 gives (5,5).
        if (dir == MoveDir.UP)
        {
            tempX = curNode.x;
            tempY = curNode.y - moveNum;
        }
        else if (dir == MoveDir.DOWN)
        {
            tempX = curNode.x;
            tempY = curNode.y + moveNum;
        }
        else if (dir == MoveDir.LEFT)
        {
            tempX = curNode.x - moveNum;
            tempY = curNode.y;
        }
        else if (dir == MoveDir.RIGHT)
        {
            tempX = curNode.x + moveNum;
            tempY = curNode.y;
        }
        return new Vector2(tempX, tempY);
    }

    private Vector3 GetPos(MoveDir dir, int moveNum)
    {
        return gateControl.CalculatePosByArray((int)GetPosXY(dir, moveNum).x, (int)GetPosXY(dir, moveNum).y);
    }
}

/// <summary>
/// Serializable so that tishiList entries can be edited in the Unity inspector.
/// </summary>
[System.Serializable]
public class TiShiDataStruct
{
    public TiShiEventType tiShiEventType;

    public MoveDir dir;

    /// <summary>
    /// Marks the last entry of a part; after it the guide pauses for the continue popup.
    /// </summary>
    public bool isStop;

    /// <summary>
    /// Cell count for multi-step entries; single-step entries reset it to 1.
    /// </summary>
    public int moveNum = 1;
}
