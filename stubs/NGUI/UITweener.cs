// Stand-in for NGUI's UITweener (global namespace, as NGUI), written from this project's scripts:
// a tween component that runs in Update from 'from' to 'to' over 'duration' after 'delay', Once, Loop or
// PingPong, shaped by animationCurve, on scaled time or (ignoreTimeScale, the default) unscaled time.
// A Once tween disables itself at the end and then sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public AnimationCurve animationCurve = LinearCurve();
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public Style style = Style.Once;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mWaited;
    float mFactor;
    float mDir = 1f;

    static AnimationCurve LinearCurve()
    {
        return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    }

    /// <summary>
    /// Reuses the T on go (or adds one) and restarts it: the given duration, no delay, Once, the linear
    /// curve, no finish receiver. The caller then sets from/to; the first step comes in the next Update.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.delay = 0f;
        comp.style = Style.Once;
        comp.animationCurve = LinearCurve();
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.mWaited = 0f;
        comp.mFactor = 0f;
        comp.mDir = 1f;
        comp.enabled = true;
        return comp;
    }

    protected virtual void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (mWaited < delay)
        {
            // Nothing is sampled while waiting; the overshoot of the frame that ends the wait counts.
            mWaited += dt;
            if (mWaited < delay) return;
            dt = mWaited - delay;
        }

        mFactor += mDir * (duration > 0f ? dt / duration : 1f);
        bool finished = false;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mDir = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mDir = 1f; }
        }
        else if (mFactor >= 1f)
        {
            mFactor = 1f;
            finished = true;
        }

        Sample(mFactor);

        if (finished)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished);
        }
    }

    void Sample(float factor)
    {
        float v = (animationCurve != null && animationCurve.length > 0) ? animationCurve.Evaluate(factor) : factor;
        OnUpdate(v);
    }

    /// <summary>Applies the tweened value at curve value v (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float v);
}
