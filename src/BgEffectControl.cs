/*
 * Animates the UISprite on its own GameObject with NGUI tweens that Start launches. Rotation
 * ping-pongs between the starting angles and a fixed Z angle. Scale and alpha restart themselves
 * through eventReceiver and callWhenFinished, which call the named method on this GameObject when
 * a tween ends. Each restart picks new random targets, durations or delays, so the motion never
 * settles. DoColor follows the same self-restarting pattern, alternating between white and
 * curColor.
 */
using UnityEngine;

public class BgEffectControl : MonoBehaviour {

    public float rotateValue = 0.0F;
    public float scaleValueX = 0.0F;
    public float scaleValueY = 0.0F;

    /// <summary>
    /// Integer bounds for the random fade and color durations; Random.Range(int, int) excludes the
    /// upper bound.
    /// </summary>
    public int alphaBegin = 0;
    public int alphaEnd = 0;

    public float rotateDurTime = 3.0F;
    public float scaleDurTime = 3.0F;

    private UISprite curSprite;

    /// <summary>
    /// Assigned in Start after the tweens are launched; DoColor compares the sprite's color against
    /// it to choose a direction.
    /// </summary>
    private Color curColor;

	void Start () 
    {
        curSprite = gameObject.GetComponent<UISprite>();

        DoRotate();
        DoScale();

        DoAlpha();

        curColor = new Color(0.275F, 0.627F, 1.0F);
	}

    private void DoRotate()
    {
        //直接调用tweener
        TweenRotation tr = UITweener.Begin<TweenRotation>(gameObject, rotateDurTime);//加后面参数是默认Linear|Once
        // The tween starts from the object's current angles, so the ping-pong swings between its
        // placed rotation and the Z target.
        tr.from = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, gameObject.transform.localEulerAngles.z);
        if(gameObject.name == "Sprite (4)")
        {
            Debug.Log("rotate.from = " + tr.from);
        }
        if(rotateValue > 0.0F)
        {
            tr.to = new Vector3(0.0f, 0.0f, rotateValue);
        }
        else
        {
            tr.to = new Vector3(0.0f, 0.0f, rotateValue);
        }

        // Integer Random.Range excludes its maximum, so the first swing waits 0, 1 or 2 seconds.
        tr.delay = Random.Range(0, 3);

        //Once, Loop, PingPong
        tr.style = UITweener.Style.PingPong;
    }

    private void DoScale()
    {
        TweenScale ts = UITweener.Begin<TweenScale>(gameObject, scaleDurTime);
        ts.from = gameObject.transform.localScale;
        // The new target is random on every cycle, so the scale wanders rather than returning to
        // the same size.
        ts.to = new Vector3(Random.Range(1F, scaleValueX), Random.Range(1F, scaleValueY), 1.0F);

        // When the tween finishes, DoScale runs again and starts from whatever scale was just
        // reached.
        ts.eventReceiver = this.gameObject;
        ts.callWhenFinished = "DoScale";
    }

    private void DoAlpha()
    {
        // The int overload is used, so the duration is whole seconds; for example, alphaBegin 2
        // and alphaEnd 5 give 2, 3 or 4 seconds.
        float rdTime = Random.Range(alphaBegin, alphaEnd);
        
        TweenAlpha ta = UITweener.Begin<TweenAlpha>(gameObject, rdTime);
        // A fully opaque sprite fades out and any other alpha fades in, so successive calls
        // alternate.
        if(curSprite.alpha == 1.0F)
        {
            ta.from = 1.0F;
            ta.to = 0.0F;
        }
        else
        {
            ta.from = 0.0F;
            ta.to = 1.0F;
        }

        // Two-stage random delay: begin is 1 to 4 and end is 4 to 8, then a value is drawn between
        // them; for example, 3 and 6 give 3, 4 or 5 seconds.
        int delayTimeBegin = Random.Range(1, 5);
        int delayTimeEnd = Random.Range(4, 9);
        ta.delay = Random.Range(delayTimeBegin, delayTimeEnd);

        ta.eventReceiver = this.gameObject;
        ta.callWhenFinished = "DoAlpha";
    }

    private void DoColor()
    {
        float rdTime = Random.Range(alphaBegin, alphaEnd);

        TweenColor tc = UITweener.Begin<TweenColor>(gameObject, rdTime);
        // A sprite already at curColor tweens to white; any other color goes from white back to
        // curColor.
        if (curSprite.color == curColor)
        {
            tc.from = curSprite.color;
            tc.to = Color.white;
        }
        else
        {
            tc.from = Color.white;
            tc.to = curColor;
        }

        int delayTimeBegin = Random.Range(1, 5);
        int delayTimeEnd = Random.Range(4, 9);
        tc.delay = Random.Range(delayTimeBegin, delayTimeEnd);

        tc.eventReceiver = this.gameObject;
        tc.callWhenFinished = "DoColor";
    }

	void Update () 
    {
        
	}
}
