/*
 * Builds a board of small button items and plays back a queued move one grid cell per frame
 * through GateControl. Start runs WaitToCreate, which adds a parent object, a TriggerBtn instance
 * and 280 SmallBtn items, spreading the instantiation over many frames. Once isBeginMove is true,
 * Update calls gateControl.HandMove once per frame while clicks are allowed and the game stage
 * permits. It fades the step marker matching each step, and stops when moveNum reaches zero or a
 * move fails. GetNextNodeDir and GetDir turn consecutive cells of chooseBtnList into MoveDir
 * values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One grid cell with an optional required direction; NONE means the direction is worked out from
/// the neighbouring cell.
/// </summary>
public class MoveStepStruct
{
    /// <summary>
    /// Compared by value in GetSamePosChooseBtn and GetDir; they use the same grid coordinates that
    /// WaitToCreate gives each SmallBtnItem.
    /// </summary>
    public int posX = 0;
    public int posY = 0;
    public MoveDir wantDir = MoveDir.NONE;
}

public class BgSmallBtnControl : MonoBehaviour {

    /// <summary>
    /// Provides ArmWidth, objParent, CalculatePosByArray, isCanClick and HandMove to this class.
    /// </summary>
    public GateControl gateControl;
    /// <summary>
    /// The TriggerBtn instance made in WaitToCreate, placed at local y 5000 under the button
    /// parent.
    /// </summary>
    public GameObject originalObj;

    //选择按钮列表
    public List<MoveStepStruct> chooseBtnList = new List<MoveStepStruct>();

    //所有小按钮Item列表
    public List<SmallBtnItem> smallItemList = new List<SmallBtnItem>();

    private List<MoveStepStruct> moveStepList = new List<MoveStepStruct>();

    /// <summary>
    /// GetInstance searches for "KongZhi" on every call; if that object is missing, it returns
    /// whatever was cached before, or null.
    /// </summary>
    private static BgSmallBtnControl _gSmallBtn = null;
    public static BgSmallBtnControl GetInstance()
    {
        GameObject gameObject = GameObject.Find("KongZhi");

        if(gameObject != null)
        {
            _gSmallBtn = gameObject.GetComponent<BgSmallBtnControl>();
        }
        
        return _gSmallBtn;
    }

    //开始移动的标识
    public bool isBeginMove = false;
    /// <summary>
    /// moveNum counts the steps still to play, and objStepList holds one marker object per step.
    /// The marker for the next step is at Count − moveNum.
    /// </summary>
    public int moveStepLen = 0;
    public bool isFirstStep = false;
    public MoveDir moveDir = MoveDir.NONE;
    public int moveNum = 0;
    /// <summary>
    /// Markers get WaitToDispearAndDestory added rather than being destroyed directly; clearing the
    /// list afterwards only drops the references.
    /// </summary>
    public List<GameObject> objStepList = new List<GameObject>();

    void Start()
    {
        StartCoroutine(WaitToCreate(0.0f));
    }

    void Update()
    {
        // Playback proceeds only while isBeginMove is set, the gate accepts clicks, and the stage
        // is not ShengLiQian, ShengLi or ShiBai.
        if(isBeginMove == false)
        {
            return;
        }

        if(gateControl.isCanClick == false)
        {
            return;
        }

        if(GameManager.GetInstance().jieDuanBig == JieDuan.ShengLiQian || GameManager.GetInstance().jieDuanBig == JieDuan.ShengLi || GameManager.GetInstance().jieDuanBig == JieDuan.ShiBai)
        {
            return;
        }

        // A single HandMove call per Update moves one cell, so a move of n steps takes at least n
        // frames.
        bool isSuccess = gateControl.HandMove(moveDir, 1);
        isFirstStep = false;
        if (isSuccess == true)//成功移动一格
        {
            //让视觉上的按钮也动起来
            if (objStepList.Count > 0 && objStepList[objStepList.Count - moveNum] != null)
            {
                // With 3 markers and moveNum 3, this fades index 0; moveNum then drops to 2, so
                // the next frame fades index 1, and so on.
                objStepList[objStepList.Count - moveNum].AddComponent<WaitToDispearAndDestory>();
            }

            moveNum--;
            
        }
        else
        {
            // After a failed move, the markers of the steps not yet made (from Count − moveNum
            // onward) are faded out and moveNum is set to 0, which ends playback below.
            for (int i = objStepList.Count - moveNum; i < objStepList.Count; i++)
            {
                if (objStepList[i] != null)
                {
                    objStepList[i].AddComponent<WaitToDispearAndDestory>();
                }
            }

            moveNum = 0;
        }

        // Playback ends here after a success that used up the last step and also after a failure,
        // since that path sets moveNum to 0.
        if(moveNum == 0)//移动完了
        {
            isBeginMove = false;
            objStepList.Clear();
        }
    }

    /// <summary>
    /// Fades every marker at once; moveNum, isBeginMove and the list are reset only 0.5 s later by
    /// WaitToClearSteps.
    /// </summary>
    public void DestoryAllSteps()
    {
        for (int i = 0; i < objStepList.Count; i++)
        {
            if (objStepList[i] != null)
            {
                objStepList[i].AddComponent<WaitToDispearAndDestory>();
            }
        }

        //一段时间之后再执行消除BUG
        StartCoroutine(WaitToClearSteps(0.5f));
    }
    IEnumerator WaitToClearSteps(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        moveNum = 0;
        isBeginMove = false;
        objStepList.Clear();
    }

    IEnumerator WaitToCreate(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        int tempLen = 0;

        if(gateControl.ArmWidth == 75.0f)
        {
            tempLen = 10;
        }
        else if(gateControl.ArmWidth == 68.2f)
        {
            tempLen = 11;
        }
        else if(gateControl.ArmWidth == 62.5f)
        {
            tempLen = 12;
        }
        else if(gateControl.ArmWidth == 57.7f)
        {
            tempLen = 13;
        }
        // The parent has zero position and unit scale under objParent, so positions from
        // CalculatePosByArray apply directly to the children.
        GameObject SmallBtnParent = new GameObject("SmallBtnsParent");
        SmallBtnParent.transform.parent = gateControl.objParent.transform;
        SmallBtnParent.transform.localPosition = Vector3.zero;
        SmallBtnParent.transform.localScale = Vector3.one;

        GameObject objTrigger = Resources.Load("bgSmallBtn/" + "TriggerBtn") as GameObject;
        originalObj = GameObject.Instantiate(objTrigger) as GameObject;
        originalObj.transform.parent = SmallBtnParent.transform;
        originalObj.transform.localPosition = new Vector3(0.0f, 5000.0f, 0.0f);
        originalObj.transform.localScale = Vector3.one;

        GameObject tempPreFab = Resources.Load("bgSmallBtn/" + "SmallBtn") as GameObject;
        // The loops make 14 columns (15–28) × 20 rows (11–30) = 280 items. Yielding on every 4th
        // item spreads them over 70 frames.
        int tempNum = 0;//生成太多的小方块时候做多帧显示
        for (int i = 15; i < 29; i++)
        {
            for (int j = 11; j < 31; j++)
            {
                tempNum++;
                if (tempNum % 4 == 0)
                {
                    yield return null;//等到下一帧再继续执行
                }

                GameObject objSmallBtn = GameObject.Instantiate(tempPreFab) as GameObject;
                objSmallBtn.transform.parent = SmallBtnParent.transform;
                
                SmallBtnItem sb = objSmallBtn.GetComponent<SmallBtnItem>();
                sb.posX = i;
                sb.posY = j;

                smallItemList.Add(sb);

                // Each item is sized to an ArmWidth square and placed at its grid cell, while its
                // posX/posY record the same cell.
                objSmallBtn.GetComponent<UIWidget>().SetRect(0, 0, gateControl.ArmWidth, gateControl.ArmWidth);

                objSmallBtn.transform.localPosition = gateControl.CalculatePosByArray(i, j);
                objSmallBtn.transform.localScale = Vector3.one;
            }
        }
    }

    //寻找在chooseBtnList中跟当前坐标相同的坐标
    MoveStepStruct GetSamePosChooseBtn(MoveStepStruct curItem, int curIndex)
    {
        // Returns the first entry at or after curIndex with the same coordinates as curItem, or
        // null if none matches.
        MoveStepStruct retRes = null;
        for (int i = curIndex; i < chooseBtnList.Count; i++)
        {
            MoveStepStruct item = chooseBtnList[i];
            if (item.posX == curItem.posX && item.posY == curItem.posY)
            {
                retRes = item;
                break;
            }
        }

        return retRes;
    }

    //得到下一个结点的朝向
    MoveDir GetNextNodeDir(MoveStepStruct curStep, int curIndex, out bool isAdd)
    {
        //谁相对（左，右，上，下）与下一个在地图上面的位置
        isAdd = true;
        // Gives the direction from entry curIndex toward entry curIndex + 1. isAdd is true unless
        // a trailing diagonal was collapsed. An entry at curIndex + 1 must exist, or the list
        // indexer throws. A larger posY than the next cell means UP and a larger posX means LEFT;
        // for example, (20,15) to (21,16) is RIGHT_DOWN. Cells that are not adjacent give NONE.
        MoveDir moveDirRes = MoveDir.NONE;
        if (curStep.wantDir == MoveDir.NONE)//步数的要求是没有方向的
        {
            MoveStepStruct nextStep = chooseBtnList[curIndex + 1];
            if (curStep.posX == nextStep.posX)
            {
                if (curStep.posY == nextStep.posY + 1)
                {
                    moveDirRes = MoveDir.UP;
                }
                else if (curStep.posY == nextStep.posY - 1)
                {
                    moveDirRes = MoveDir.DOWN;
                }
            }
            else if (curStep.posY == nextStep.posY)
            {
                if (curStep.posX == nextStep.posX + 1)
                {
                    moveDirRes = MoveDir.LEFT;
                }
                else if (curStep.posX == nextStep.posX - 1)
                {
                    moveDirRes = MoveDir.RIGHT;
                }
            }
            else if (curStep.posX == nextStep.posX + 1)
            {
                if (curStep.posY == nextStep.posY + 1)
                {
                    moveDirRes = MoveDir.LEFT_UP;
                }
                else if (curStep.posY == nextStep.posY - 1)
                {
                    moveDirRes = MoveDir.LEFT_DOWN;
                }
            }
            else if (curStep.posX == nextStep.posX - 1)
            {
                if (curStep.posY == nextStep.posY + 1)
                {
                    moveDirRes = MoveDir.RIGHT_UP;
                }
                else if (curStep.posY == nextStep.posY - 1)
                {
                    moveDirRes = MoveDir.RIGHT_DOWN;
                }
            }

            // Values from LEFT_UP onward in MoveDir's order are handled as diagonals here.
            if (moveDirRes >= MoveDir.LEFT_UP)
            {
                // With no entry after the next one, a diagonal becomes UP when it has an up
                // component and DOWN otherwise, and isAdd is set to false.
                if (curIndex + 2 >= chooseBtnList.Count)
                {
                    if (moveDirRes == MoveDir.LEFT_UP || moveDirRes == MoveDir.RIGHT_UP)
                    {
                        moveDirRes = MoveDir.UP;
                    }
                    else
                    {
                        moveDirRes = MoveDir.DOWN;
                    }
                    isAdd = false;
                }
                else
                {
                    // The recursive call compares curStep with the entry two ahead and returns
                    // only isAdd; the diagonal found above is still what this call returns.
                    GetNextNodeDir(curStep, curIndex + 1, out isAdd);
                }
            }
        }
        else if (curStep.wantDir == MoveDir.UP)//要求方向向上
        {
            // Required UP: if the next cell lies downward, NONE is returned with isAdd true. If it
            // lies upward, straight or diagonal, the result is UP.
            MoveStepStruct nextStep = chooseBtnList[curIndex + 1];
            MoveDir tempDir = GetDir(curStep, nextStep);
            if (tempDir == MoveDir.LEFT_DOWN || tempDir == MoveDir.RIGHT_DOWN || tempDir == MoveDir.DOWN)
            {
                isAdd = true;
                return MoveDir.NONE;
            }

            moveDirRes = tempDir;
            // For a sideways or non-adjacent next cell, the entry two ahead decides the result, as
            // handled in the else branch below.
            if (tempDir == MoveDir.UP || tempDir == MoveDir.LEFT_UP || tempDir == MoveDir.RIGHT_UP)
            {
                moveDirRes = MoveDir.UP;
            }
            else
            {
                // For example, cur (20,15) with next (21,15) gives RIGHT. If the entry two ahead
                // is (21,14), GetDir(cur, it) gives RIGHT_UP, so UP is returned; otherwise RIGHT
                // stays.
                if (chooseBtnList.Count - 1 >= curIndex + 2)
                {
                    MoveStepStruct nextNextStep = chooseBtnList[curIndex + 2];
                    MoveDir tempNextDir = GetDir(curStep, nextNextStep);

                    // If the entry two ahead is curStep's own cell, the path went out and came
                    // back. That entry is removed by reference, and NONE is returned.
                    if (curStep.posX == nextNextStep.posX && curStep.posY == nextNextStep.posY)
                    {
                        chooseBtnList.Remove(nextNextStep);
                        return MoveDir.NONE;
                    }

                    if (tempNextDir == MoveDir.UP || tempNextDir == MoveDir.LEFT_UP || tempNextDir == MoveDir.RIGHT_UP)
                    {
                        moveDirRes = MoveDir.UP;
                    }
                }
            }
        }
        else if (curStep.wantDir == MoveDir.DOWN)
        {
            // Required DOWN mirrors the UP branch: an upward next cell gives NONE, a downward one
            // gives DOWN, and sideways moves consult the entry two ahead.
            MoveStepStruct nextStep = chooseBtnList[curIndex + 1];
            MoveDir tempDir = GetDir(curStep, nextStep);
            if (tempDir == MoveDir.LEFT_UP || tempDir == MoveDir.RIGHT_UP || tempDir == MoveDir.UP)
            {
                isAdd = true;
                return MoveDir.NONE;
            }

            moveDirRes = tempDir;
            if (tempDir == MoveDir.DOWN || tempDir == MoveDir.LEFT_DOWN || tempDir == MoveDir.RIGHT_DOWN)
            {
                moveDirRes = MoveDir.DOWN;
            }
            else
            {
                if (chooseBtnList.Count - 1 >= curIndex + 2)
                {
                    MoveStepStruct nextNextStep = chooseBtnList[curIndex + 2];
                    MoveDir tempNextDir = GetDir(curStep, nextNextStep);

                    if (curStep.posX == nextNextStep.posX && curStep.posY == nextNextStep.posY)
                    {
                        chooseBtnList.Remove(nextNextStep);
                        return MoveDir.NONE;
                    }

                    if (tempNextDir == MoveDir.DOWN || tempNextDir == MoveDir.LEFT_DOWN || tempNextDir == MoveDir.RIGHT_DOWN)
                    {
                        moveDirRes = MoveDir.DOWN;
                    }
                }
            }
        }
        else if (curStep.wantDir == MoveDir.LEFT)
        {
            // Required LEFT: any rightward next cell gives NONE, and any leftward one, straight or
            // diagonal, gives LEFT. Up or down moves consult the entry two ahead in the same way.
            MoveStepStruct nextStep = chooseBtnList[curIndex + 1];
            MoveDir tempDir = GetDir(curStep, nextStep);
            if (tempDir == MoveDir.RIGHT_UP || tempDir == MoveDir.RIGHT_DOWN || tempDir == MoveDir.RIGHT)
            {
                isAdd = true;
                return MoveDir.NONE;
            }

            moveDirRes = tempDir;
            if (tempDir == MoveDir.LEFT || tempDir == MoveDir.LEFT_UP || tempDir == MoveDir.LEFT_DOWN)
            {
                moveDirRes = MoveDir.LEFT;
            }
            else
            {
                if (chooseBtnList.Count - 1 >= curIndex + 2)
                {
                    MoveStepStruct nextNextStep = chooseBtnList[curIndex + 2];
                    MoveDir tempNextDir = GetDir(curStep, nextNextStep);

                    if (curStep.posX == nextNextStep.posX && curStep.posY == nextNextStep.posY)
                    {
                        chooseBtnList.Remove(nextNextStep);
                        return MoveDir.NONE;
                    }

                    if (tempNextDir == MoveDir.LEFT || tempNextDir == MoveDir.LEFT_UP || tempNextDir == MoveDir.LEFT_DOWN)
                    {
                        moveDirRes = MoveDir.LEFT;
                    }
                }
            }
        }
        else if (curStep.wantDir == MoveDir.RIGHT)
        {
            // Required RIGHT is the mirror of LEFT, with leftward next cells rejected and
            // rightward ones collapsed to RIGHT.
            MoveStepStruct nextStep = chooseBtnList[curIndex + 1];
            MoveDir tempDir = GetDir(curStep, nextStep);
            if (tempDir == MoveDir.LEFT_UP || tempDir == MoveDir.LEFT_DOWN || tempDir == MoveDir.LEFT)
            {
                isAdd = true;
                return MoveDir.NONE;
            }

            moveDirRes = tempDir;
            if (tempDir == MoveDir.RIGHT || tempDir == MoveDir.RIGHT_UP || tempDir == MoveDir.RIGHT_DOWN)
            {
                moveDirRes = MoveDir.RIGHT;
            }
            else
            {
                if (chooseBtnList.Count - 1 >= curIndex + 2)
                {
                    MoveStepStruct nextNextStep = chooseBtnList[curIndex + 2];
                    MoveDir tempNextDir = GetDir(curStep, nextNextStep);

                    if (curStep.posX == nextNextStep.posX && curStep.posY == nextNextStep.posY)
                    {
                        chooseBtnList.Remove(nextNextStep);
                        return MoveDir.NONE;
                    }

                    if (tempNextDir == MoveDir.RIGHT || tempNextDir == MoveDir.RIGHT_UP || tempNextDir == MoveDir.RIGHT_DOWN)
                    {
                        moveDirRes = MoveDir.RIGHT;
                    }
                }
            }
        }

        // The result is the raw neighbour direction for NONE, or the collapsed direction for a
        // required one. If no rule matched, it is NONE.
        return moveDirRes;
    }

    /// <summary>
    /// Uses the same neighbour mapping as the NONE case of GetNextNodeDir, with none of its
    /// diagonal handling. Equal cells and cells more than one step apart return NONE.
    /// </summary>
    MoveDir GetDir(MoveStepStruct curStep, MoveStepStruct nextStep)
    {
        //谁相对（左，右，上，下）与下一个在地图上面的位置
        MoveDir moveDirRes = MoveDir.NONE;

        if (curStep.posX == nextStep.posX)
        {
            if (curStep.posY == nextStep.posY + 1)
            {
                moveDirRes = MoveDir.UP;
            }
            else if (curStep.posY == nextStep.posY - 1)
            {
                moveDirRes = MoveDir.DOWN;
            }
        }
        else if (curStep.posY == nextStep.posY)
        {
            if (curStep.posX == nextStep.posX + 1)
            {
                moveDirRes = MoveDir.LEFT;
            }
            else if (curStep.posX == nextStep.posX - 1)
            {
                moveDirRes = MoveDir.RIGHT;
            }
        }
        else if (curStep.posX == nextStep.posX + 1)
        {
            if (curStep.posY == nextStep.posY + 1)
            {
                moveDirRes = MoveDir.LEFT_UP;
            }
            else if (curStep.posY == nextStep.posY - 1)
            {
                moveDirRes = MoveDir.LEFT_DOWN;
            }
        }
        else if (curStep.posX == nextStep.posX - 1)
        {
            if (curStep.posY == nextStep.posY + 1)
            {
                moveDirRes = MoveDir.RIGHT_UP;
            }
            else if (curStep.posY == nextStep.posY - 1)
            {
                moveDirRes = MoveDir.RIGHT_DOWN;
            }
        }

        return moveDirRes;
    }
}
