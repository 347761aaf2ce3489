// Stand-ins for NGUI's TweenPosition, TweenScale, TweenRotation, TweenColor and TweenAlpha (global
// namespace, as NGUI), written from this project's scripts: each drives one value of its GameObject
// between from and to (see UITweener).
using UnityEngine;

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float v) { transform.localPosition = from + (to - from) * v; }
}

/// <summary>Tweens transform.localScale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float v) { transform.localScale = from + (to - from) * v; }
}

/// <summary>
/// Tweens transform.localEulerAngles, each angle the short way round (340 to 0 turns +20), as a rotation
/// blend does; localEulerAngles reads back in [0, 360).
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    static float Turn(float a, float b) { return Mathf.Repeat(b - a + 180f, 360f) - 180f; }

    protected override void OnUpdate(float v)
    {
        transform.localEulerAngles = new Vector3(from.x + Turn(from.x, to.x) * v, from.y + Turn(from.y, to.y) * v, from.z + Turn(from.z, to.z) * v);
    }
}

/// <summary>Tweens the color of the UIWidget on the object (else its SpriteRenderer, else the first widget below it).</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float v)
    {
        Color c = new Color(from.r + (to.r - from.r) * v, from.g + (to.g - from.g) * v,
            from.b + (to.b - from.b) * v, from.a + (to.a - from.a) * v);
        UIWidget w = GetComponent<UIWidget>();
        SpriteRenderer sr = w == null ? GetComponent<SpriteRenderer>() : null;
        if (w == null && sr == null)
        {
            UIWidget[] ws = GetComponentsInChildren<UIWidget>();
            if (ws.Length > 0) w = ws[0];
        }
        if (w != null) w.color = c;
        else if (sr != null) sr.color = c;
    }
}

/// <summary>
/// Tweens the alpha of the UIWidget or UIPanel on the object (else its SpriteRenderer's color alpha,
/// else the first widget or panel below it).
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    /// <summary>Restarts the tween on go from the current alpha to alpha.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.Alpha;
        comp.to = alpha;
        return comp;
    }

    float Alpha
    {
        get
        {
            UIRect r; SpriteRenderer sr;
            Find(out r, out sr);
            return r != null ? r.alpha : sr != null ? sr.color.a : 1f;
        }
        set
        {
            UIRect r; SpriteRenderer sr;
            Find(out r, out sr);
            if (r != null) r.alpha = value;
            else if (sr != null) { Color c = sr.color; c.a = value; sr.color = c; }
        }
    }

    void Find(out UIRect r, out SpriteRenderer sr)
    {
        r = GetComponent<UIRect>();
        sr = r == null ? GetComponent<SpriteRenderer>() : null;
        if (r == null && sr == null)
        {
            UIRect[] rs = GetComponentsInChildren<UIRect>();
            if (rs.Length > 0) r = rs[0];
        }
    }

    protected override void OnUpdate(float v) { Alpha = from + (to - from) * v; }
}
