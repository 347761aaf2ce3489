/*
 * Makes a star bob and flicker. After waitTime seconds it adds a position tween that moves the
 * star 10 units down and back and an alpha tween on its background between 1 and 0.3. Both tweens
 * ping-pong, with each leg lasting 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarControl : MonoBehaviour
{
    public UISprite bgSprite;
    public float waitTime;
    TweenPosition tweenPos;
    TweenAlpha tweenAlpha;

    Vector3 moveVec = new Vector3(0, 10, 0);

    float posChangeDur = 1.5f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitToStart(waitTime));
    }

    // Update is called once per frame
    void Update()
    {


    }
    IEnumerator WaitToStart(float waitTime)
    {
        // Different waitTime values start stars at different moments, so they move out of phase.
        yield return new WaitForSeconds(waitTime);

        SetPos();
        SetAlpha();
    }

    void SetPos()
    {
        tweenPos = gameObject.AddComponent<TweenPosition>();
        // The start point is read when the wait ends, so the star swings between where it sits
        // then and 10 units below.
        tweenPos.from = gameObject.transform.localPosition;
        tweenPos.to = tweenPos.from - moveVec;
        tweenPos.duration = posChangeDur;
        tweenPos.style = UITweener.Style.PingPong;
    }
    void SetAlpha()
    {
        tweenAlpha = bgSprite.gameObject.AddComponent<TweenAlpha>();
        tweenAlpha.from = 1;
        tweenAlpha.to = 0.3f;
        tweenAlpha.duration = posChangeDur;
        tweenAlpha.style = UITweener.Style.PingPong;
    }

}
