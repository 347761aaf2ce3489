/*
 * On Start, fades the object's alpha to zero over dispearTime seconds, then destroys the object
 * after that same time.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 用过的步数标记：渐隐之后销毁
/// </summary>
public class WaitToDispearAndDestory : MonoBehaviour
{
    public float dispearTime = 0.3f;

    void Start()
    {
        TweenAlpha.Begin(gameObject, dispearTime, 0f);
        StartCoroutine(WaitToDestory(dispearTime));
    }

    IEnumerator WaitToDestory(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(gameObject);
    }
}
