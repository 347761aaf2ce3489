/*
 * Makes one grid cell at (posX, posY) turn pointer input into moves of the currently chosen arm,
 * held by BgSmallBtnControl's gateControl. A tap moves the arm one step in the direction CheckDir
 * reads from the pointer's position relative to the hand, and a fast drag moves it one step along
 * the drag. A press held for about twenty frames runs CalcMoveSteps, which repeats HandMove toward
 * this cell until a step fails. It then draws step markers and passes the step count and direction
 * to BgSmallBtnControl by setting isBeginMove. The handlers ignore input while gateControl blocks
 * clicks or a move is in progress, and they check the guide flag and the game stage.
 * OnTriggerEnter records the cell in chooseBtnList.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmallBtnItem : MonoBehaviour
{
    /// <summary>
    /// Grid coordinates of this cell, compared with the arm tip's x and y in CalcMoveSteps and
    /// copied into MoveStepStruct on trigger entry.
    /// </summary>
    public int posX;
    public int posY;

    /// <summary>
    /// Only copied into the MoveStepStruct in OnTriggerEnter.
    /// </summary>
    public MoveDir wantDir = MoveDir.NONE;

    private bool isDraging;

    /// <summary>
    /// isPressDown and pressTimeCount form the long-press timer: OnPress starts it, Update counts
    /// it, and a release or a drag of 10 or more clears it.
    /// </summary>
    private bool isPressDown = false;
    private int pressTimeCount = 0;
    /// <summary>
    /// Set when a long press fires and cleared on release or on a large drag.
    /// </summary>
    private bool isLongPress = false;
    
    void Start()
    {
        
    }

    void Update()
    {
        // The timer advances once every 5 frames, so reaching 4 takes four checks, which is 16 to
        // 20 frames of holding, depending on where the press fell between checks.
        if(Time.frameCount % 5 == 0)
        { 
            if(isPressDown)
            {
                pressTimeCount ++;
                if(pressTimeCount >= 4)
                {
                    ///播放音效
                    GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_307);
                    // Clearing isPressDown makes the long press fire once per hold; another one
                    // needs a new press.
                    isPressDown = false;
                    pressTimeCount = 0;
                    isLongPress = true;
                    CalcMoveSteps();
                }
            }

            // Lets the first-level guide trigger the long-press move on the cell under the finger
            // while the first guide is not finished, then marks the guide done so this runs only once.
            if(GameManager.GetInstance().curGateIndex == 0 && GuideLongPress.isLongPress && 
                GameManager.GetInstance().isGuideFirstFinish == 0 && IsUnderPointer())
            {
                // Every cell runs this check, and IsUnderPointer makes only the cell under the
                // finger act; clearing the shared flag first keeps the guide long press from being
                // handled again.
                GuideLongPress.isLongPress = false;
                GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_307);

                CalcMoveSteps();
                // Setting the guide flag to 1 lifts the isGuideFirstFinish == 0 blocks in OnPress,
                // OnDrag and OnClick.
                GameManager.GetInstance().isGuideFirstFinish = 1;
                GuideControl guide_1 = BgSmallBtnControl.GetInstance().gateControl.gameObject.GetComponent<GuideControl>();
                guide_1.DestoryGuideStep_7();
            }
        }
    }

    /// <summary> 手指是否在这一格上 </summary>
    private bool IsUnderPointer()
    {
        // Converts the pointer to this cell's local space and tests a square of half side ArmWidth
        // / 2 around the cell's origin; with ArmWidth 75 the pointer must be within 37.5 local
        // units on both axes.
        Vector3 pointerPos = transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        float halfWidth = BgSmallBtnControl.GetInstance().gateControl.ArmWidth / 2;
        return Mathf.Abs(pointerPos.x) <= halfWidth && Mathf.Abs(pointerPos.y) <= halfWidth;
    }

    /// <summary> 计算指挥棒移动步数 </summary>
    public void CalcMoveSteps()
    {
        // Any choice other than LEFT uses the right arm.
        List<NodeStruct> list = null;

        if (BgSmallBtnControl.GetInstance().gateControl.chooseDirValue == ChooseState.LEFT)
        {
            list = BgSmallBtnControl.GetInstance().gateControl.leftArmList;
        }
        else
        {
            list = BgSmallBtnControl.GetInstance().gateControl.rightArmList;
        }

        // The last node of the arm list is its tip, and the tip's grid position is the start of
        // the count.
        int curPosX = list[list.Count - 1].x;
        int curPosY = list[list.Count - 1].y;
        
        // Called once before the first HandMove of this long press.
        BgSmallBtnControl.GetInstance().gateControl.SetCopyData();

        int moveNum = 0;
        // The direction comes from the pointer's position relative to the hand, not from posX and
        // posY. The step count is the absolute distance along that axis, so it depends only on how
        // far this cell's row or column is from the tip.
        MoveDir curDir = CheckDir();

        if (curDir != MoveDir.NONE)
        {
            if (curDir == MoveDir.UP)
            {
                // Example: tip at y 2, this cell at y 5 gives moveNum 3; if the first two HandMove
                // calls succeed and the third fails, upStepNum is 2.
                moveNum = Mathf.Abs(posY - curPosY);

                int upStepNum = 0;
                // Stops at the first HandMove that returns false, so only consecutive successful
                // steps are counted.
                for (int i = 0; i < moveNum; i++)
                {
                    bool ret = BgSmallBtnControl.GetInstance().gateControl.HandMove(MoveDir.UP, 0);
                    if (ret)
                    {
                        upStepNum ++;
                    }
                    else
                    {
                        break;
                    }

                }
                Debug.Log("向上移动moveNum步 = " + upStepNum);
                // Only a move of at least one step draws markers and hands the count and direction
                // to BgSmallBtnControl. isBeginMove also blocks every input handler in this class
                // until it is cleared elsewhere.
                if (upStepNum > 0)
                {
                    DrawSteps(upStepNum, MoveDir.UP);
                    BgSmallBtnControl.GetInstance().isBeginMove = true;
                    BgSmallBtnControl.GetInstance().isFirstStep = true;
                    BgSmallBtnControl.GetInstance().moveNum = upStepNum;
                    BgSmallBtnControl.GetInstance().moveDir = MoveDir.UP;
                }
                
                
            }
            else if (curDir == MoveDir.DOWN)
            {
                // Same scheme as UP, counted on the y axis toward DOWN.
                moveNum = Mathf.Abs(curPosY - posY);

                int downStepNum = 0;
                for (int i = 0; i < moveNum; i++)
                {
                    bool ret = BgSmallBtnControl.GetInstance().gateControl.HandMove(MoveDir.DOWN, 0);
                    if (ret)
                    {
                        downStepNum ++;
                    }
                    else
                    {
                        break;
                    }
                }
                
                Debug.Log("向下移动moveNum步 = " + downStepNum);
                if (downStepNum > 0)
                {
                    DrawSteps(downStepNum, MoveDir.DOWN);
                    BgSmallBtnControl.GetInstance().isBeginMove = true;
                    BgSmallBtnControl.GetInstance().isFirstStep = true;
                    BgSmallBtnControl.GetInstance().moveNum = downStepNum;
                    BgSmallBtnControl.GetInstance().moveDir = MoveDir.DOWN;
                }
            }
            else if (curDir == MoveDir.LEFT)
            {
                // Same scheme on the x axis: the count is the distance between the tip's x and
                // this cell's x.
                moveNum = Mathf.Abs(curPosX - posX);

                int leftStepNum = 0;
                for (int i = 0; i < moveNum; i++)
                {
                    bool ret = BgSmallBtnControl.GetInstance().gateControl.HandMove(MoveDir.LEFT, 0);
                    if (ret)
                    {
                        leftStepNum ++;
                    }
                    else
                    {
                        break;
                    }
                }
                Debug.Log("向左移动moveNum步 = " + leftStepNum);
              if(leftStepNum > 0)
              {
                    DrawSteps(leftStepNum, MoveDir.LEFT);
                    BgSmallBtnControl.GetInstance().isBeginMove = true;
                    BgSmallBtnControl.GetInstance().isFirstStep = true;
                    BgSmallBtnControl.GetInstance().moveNum = leftStepNum;
                    BgSmallBtnControl.GetInstance().moveDir = MoveDir.LEFT;
              }
            }
            else if (curDir == MoveDir.RIGHT)
            {
                // Same scheme as LEFT, stepping RIGHT.
                moveNum = Mathf.Abs(posX - curPosX);

                int rightStepNum = 0;
                for (int i = 0; i < moveNum; i++)
                {
                    bool ret = BgSmallBtnControl.GetInstance().gateControl.HandMove(MoveDir.RIGHT, 0);
                    if (ret)
                    {
                        rightStepNum ++;
                    }
                    else
                    {
                        break;
                    }
                }
                Debug.Log("向右移动moveNum步 = " + rightStepNum);
                if(rightStepNum > 0)
                {
                    DrawSteps(rightStepNum, MoveDir.RIGHT);
                    BgSmallBtnControl.GetInstance().isBeginMove = true;
                    BgSmallBtnControl.GetInstance().isFirstStep = true;
                    BgSmallBtnControl.GetInstance().moveNum = rightStepNum;
                    BgSmallBtnControl.GetInstance().moveDir = MoveDir.RIGHT;
                }
            }
        }

    }

    /// <summary> 鼠标按下 </summary>
    void OnPress(bool isDown)
    {
        // A press is ignored while input is blocked, the arm is moving, or the first guide is
        // unfinished, and only counts in the play stage; a release always clears the press.
        if (isDown && (!BgSmallBtnControl.GetInstance().gateControl.isCanClick ||
            BgSmallBtnControl.GetInstance().gateControl.isStarMoving ||
            BgSmallBtnControl.GetInstance().isBeginMove ||
            GameManager.GetInstance().isGuideFirstFinish == 0))
        {
            return;
        }

        // A press is honored only in the YouXiZhong stage; a release passes through so the timer
        // is always cleared.
        if (isDown && GameManager.GetInstance().jieDuanBig != JieDuan.YouXiZhong)
        {
            return;
        }

        if (isDown)
        {

            // Only starts the long-press timer; the move itself happens in Update once the count
            // is reached.
            isPressDown = true;
            
        }
        else
        {
            // A release before the long press fires cancels it with no move; a tap is handled by
            // OnClick instead.
            isPressDown = false;
            pressTimeCount = 0;
            isLongPress = false;
        }

    }

    /// <summary> 鼠标拖动 </summary>
    void OnDrag(Vector2 delta)
    {
        // The same blocking conditions as OnPress and OnClick, checked before the stage and guide
        // tests.
        if (!BgSmallBtnControl.GetInstance().gateControl.isCanClick ||
            BgSmallBtnControl.GetInstance().gateControl.isStarMoving ||
            BgSmallBtnControl.GetInstance().isBeginMove)
        {
            return;
        }

        if (GameManager.GetInstance().jieDuanBig != JieDuan.YouXiZhong)
        {
            return;
        }

        if (GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            return;
        }

        // A drag delta of 10 or more on either axis cancels a pending long press, so a swipe never
        // turns into a long-press move.
        if(Mathf.Abs(delta.x) >= 10 || Mathf.Abs(delta.y) >= 10)
        {
            isPressDown = false;
            pressTimeCount = 0;
            isLongPress =  false;
        }
        
        // Horizontal moves are tested first. Example deltas: (25, 5) gives RIGHT; (25, 30) fails
        // the horizontal test because |y| > 20 and gives UP; (5, -22) gives DOWN. A delta between
        // 10 and 20 cancels the long press without moving.
        float tempLen = 20;

        if (delta.x >= tempLen && Mathf.Abs(delta.y) <= tempLen)
        {
            // The result of HandMove is not used here, so a refused drag step plays no sound,
            // unlike a tap.
            BgSmallBtnControl.GetInstance().gateControl.HandMove(MoveDir.RIGHT, 1);
            Debug.Log("向右");
        }
        else if (delta.x <= -tempLen && Mathf.Abs(delta.y) <= tempLen)
        {
            BgSmallBtnControl.GetInstance().gateControl.HandMove(MoveDir.LEFT, 1);
            Debug.Log("向左");
        }
        else if (delta.y >= tempLen)
        {
            BgSmallBtnControl.GetInstance().gateControl.HandMove(MoveDir.UP, 1);
            Debug.Log("向上");
        }
        else if (delta.y <= -tempLen)
        {
            BgSmallBtnControl.GetInstance().gateControl.HandMove(MoveDir.DOWN, 1);
            Debug.Log("向下");
        }
    }

    /// <summary> 鼠标单击 </summary>
    void OnClick()
    {
        if (!BgSmallBtnControl.GetInstance().gateControl.isCanClick ||
            BgSmallBtnControl.GetInstance().gateControl.isStarMoving ||
            BgSmallBtnControl.GetInstance().isBeginMove)
        {
            return;
        }

        // While the first guide is unfinished a tap only plays Music_301.
        if(GameManager.GetInstance().isGuideFirstFinish == 0)
        {
            ///播放音效
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301); 
            return;
        }
        
        // In the ShengLi stage a tap on any cell calls HandPreNextBtn(true) with Music_300, but
        // only when isNextBtnEnable allows it; otherwise it plays Music_301.
        if (GameManager.GetInstance().jieDuanBig == JieDuan.ShengLi)
        {
            if(!GameManager.GetInstance().isNextBtnEnable)
            {
                GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301); 
                return;
            }
            BgSmallBtnControl.GetInstance().gateControl.HandPreNextBtn(true);

            ///播放音效
            GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_300); 
        }
        else if (GameManager.GetInstance().jieDuanBig == JieDuan.YouXiZhong)
        {
            // In the YouXiZhong stage a tap tries one step toward the pointer; CheckDir returning
            // NONE does nothing.
            MoveDir moveDir = CheckDir();

            if (moveDir != MoveDir.NONE)
            {
                bool ret = BgSmallBtnControl.GetInstance().gateControl.HandMove(moveDir, 1);
                if(ret)
                {
                    // Random.Range with int bounds excludes the upper bound, so randId is 0 or 1
                    // and each success sound is picked about half the time.
                    int randId = Random.Range(0,2);
                    if(randId == 0)
                    {
                        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_305); 
                    }
                    else
                    {
                        GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_306); 
                    }
                }
                else
                {
                    ///播放音效
                    GameAudioYinXiao.sharedInstance.Play(GameAudioYinXiao.sharedInstance.Music_301); 
                }
                
            }
        }
    }

    /// <summary> 检测方向 </summary>
    private MoveDir CheckDir()
    {
        // handWPos stays at the origin if chooseDirValue is neither LEFT nor RIGHT.
        Vector3 mouseWPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 handWPos = Vector3.zero;

        if (BgSmallBtnControl.GetInstance().gateControl.chooseDirValue == ChooseState.LEFT)
        {
            handWPos = BgSmallBtnControl.GetInstance().gateControl.handControlLeft.transform.position;
        }
        else if (BgSmallBtnControl.GetInstance().gateControl.chooseDirValue == ChooseState.RIGHT)
        {
            handWPos = BgSmallBtnControl.GetInstance().gateControl.handControlRight.transform.position;
        }

        // Blocked clicks yield NONE, which makes CalcMoveSteps and OnClick do nothing.
        if (!BgSmallBtnControl.GetInstance().gateControl.isCanClick)
        {
            return MoveDir.NONE;
        }

        // Picks the quadrant of the pointer around the hand. Leaving z aside, len_1 is the
        // horizontal offset and len_2 is the vertical offset, and the vertical direction wins when
        // len_1 <= len_2, ties included. Example with the hand at (0, 0): pointer (1, 3) gives UP
        // and pointer (3, 1) gives RIGHT.
        if (mouseWPos.y >= handWPos.y)
        {
            if (mouseWPos.x >= handWPos.x)
            {
                Vector3 v_3 = new Vector3(handWPos.x, mouseWPos.y, 0);
                float len_1 = Vector3.Distance(v_3, mouseWPos);
                float len_2 = Vector3.Distance(v_3, handWPos);
                if (len_1 <= len_2)
                {
                    return MoveDir.UP;
                }
                else
                {
                    return MoveDir.RIGHT;
                }
            }
            else
            {
                Vector3 v_3 = new Vector3(handWPos.x, mouseWPos.y, 0);
                float len_1 = Vector3.Distance(v_3, mouseWPos);
                float len_2 = Vector3.Distance(v_3, handWPos);
                if (len_1 <= len_2)
                {
                    return MoveDir.UP;
                }
                else
                {
                    return MoveDir.LEFT;
                }
            }
        }
        else
        {
            // Below the hand the same comparison picks DOWN or a horizontal direction.
            if (mouseWPos.x >= handWPos.x)
            {
                Vector3 v_3 = new Vector3(handWPos.x, mouseWPos.y, 0);
                float len_1 = Vector3.Distance(v_3, mouseWPos);
                float len_2 = Vector3.Distance(v_3, handWPos);
                if (len_1 <= len_2)
                {
                    return MoveDir.DOWN;
                }
                else
                {
                    return MoveDir.RIGHT;
                }
            }
            else
            {
                Vector3 v_3 = new Vector3(handWPos.x, mouseWPos.y, 0);
                float len_1 = Vector3.Distance(v_3, mouseWPos);
                float len_2 = Vector3.Distance(v_3, handWPos);
                if (len_1 <= len_2)
                {
                    return MoveDir.DOWN;
                }
                else
                {
                    return MoveDir.LEFT;
                }
            }
        }
    }

    /// <summary> 画步骤 </summary>
    private void DrawSteps(int moveNum, MoveDir dir)
    {
        // Markers start from the arm tip's object, so they begin one ArmWidth past the tip.
        GameObject obj = null;

        GateControl gateControl = BgSmallBtnControl.GetInstance().gateControl;

        if (gateControl.chooseDirValue == ChooseState.LEFT)
        {
            obj = gateControl.leftArmList[gateControl.leftArmList.Count - 1].obj;
        }
        else
        {
            obj = gateControl.rightArmList[gateControl.rightArmList.Count - 1].obj;
        }
               
        // Worked values: ArmWidth 75 gives scale 1, ArmWidth 150 gives scale 2.
        float armScale = BgSmallBtnControl.GetInstance().gateControl.ArmWidth / 75;

        for(int i = 1; i <= moveNum; i++)
        {
            // Every marker but the last uses ObjStepBtn; the last step (i == moveNum) uses
            // ObjStepDesBtn.
            string path = "bgSmallBtn/ObjStepBtn";
            if (i == moveNum)
            {
                path = "bgSmallBtn/ObjStepDesBtn";
            }
            GameObject moveStep = Resources.Load(path) as GameObject;
            GameObject moveStepObj = (GameObject)Instantiate(moveStep);
            // Markers share this cell's parent, and their local positions are offsets from the tip
            // object's localPosition.
            moveStepObj.transform.parent = gameObject.transform.parent.transform;
            moveStepObj.transform.localScale = new Vector3(armScale, armScale, 0);

            // Each marker is also kept in BgSmallBtnControl's objStepList.
            BgSmallBtnControl.GetInstance().objStepList.Add(moveStepObj);
            if (dir == MoveDir.UP)
            {
                // Example: ArmWidth 75 and i = 2 places the marker 150 units above the tip. DOWN,
                // LEFT and RIGHT rotate the prefab by 180 about x, 90 about z and -90 about z; UP
                // keeps its orientation.
                moveStepObj.transform.localPosition = obj.transform.localPosition + new Vector3(0, BgSmallBtnControl.GetInstance().gateControl.ArmWidth * i, 0);
            }
            else if (dir == MoveDir.DOWN)
            {
                moveStepObj.transform.localEulerAngles = new Vector3(180, 0, 0);
                moveStepObj.transform.localPosition = obj.transform.localPosition + new Vector3(0, -BgSmallBtnControl.GetInstance().gateControl.ArmWidth * i, 0);
            }
            else if (dir == MoveDir.LEFT)
            {
                moveStepObj.transform.localEulerAngles = new Vector3(0, 0, 90);
                moveStepObj.transform.localPosition = obj.transform.localPosition + new Vector3(-BgSmallBtnControl.GetInstance().gateControl.ArmWidth * i, 0, 0);
            }
            else if (dir == MoveDir.RIGHT)
            {
                moveStepObj.transform.localEulerAngles = new Vector3(0, 0, -90);
                moveStepObj.transform.localPosition = obj.transform.localPosition + new Vector3(BgSmallBtnControl.GetInstance().gateControl.ArmWidth * i, 0, 0);
            }

        }

    }

    void OnTriggerEnter(Collider collider)
    {
        // Each trigger entry appends a new record, so entering the same cell again adds a
        // duplicate entry.
        MoveStepStruct moveStep = new MoveStepStruct();
        moveStep.posX = posX;
        moveStep.posY = posY;
        moveStep.wantDir = wantDir;
        BgSmallBtnControl.GetInstance().chooseBtnList.Add(moveStep);
    }

    
}
