/*
 * Turns a held press on this widget into the shared static isLongPress flag, counting held time in
 * Update and cancelling on release or a large drag.
 */
using UnityEngine;

public class GuideLongPress : MonoBehaviour 
{
    public static bool isLongPress = false;

    private bool isPressDown;
    private int pressTimeCount;
    // Use this for initialization
    void Start()
    {
        isLongPress = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts only on frames whose number is a multiple of 5; e.g. a press just after frame 100
        // ticks at 105, 110, 115 and 120, so the flag turns on at frame 120.
        if (Time.frameCount % 5 == 0 && isPressDown)
        {
            pressTimeCount++;

            if (pressTimeCount >= 4)
            {
                isPressDown = false;
                pressTimeCount = 0;
                isLongPress = true;
            }
        }
    }

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            isPressDown = true;
        }
        else
        {
            isPressDown = false;
            pressTimeCount = 0;
            isLongPress = false;
        }
    }

    void OnDrag(Vector2 delta)
    { 
        // A drag of 10 or more on either axis cancels the hold.
        if (Mathf.Abs(delta.x) >= 10f || Mathf.Abs(delta.y) >= 10f)
        {
            isPressDown = false;
            pressTimeCount = 0;
            isLongPress = false;
        }
    }
}
