// Stand-ins for NGUI's UIRect, UIWidget, UISprite, UI2DSprite, UILabel, UITexture, UIPanel
// (global namespace, as NGUI), written from this project's scripts: they hold the state the scripts
// set and read (alpha, color, depth, size, sprite, text, texture, panel clipping and order); nothing is drawn.
using UnityEngine;

/// <summary>Base of widgets and panels: what TweenAlpha fades.</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    /// <summary>The alpha of color.</summary>
    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>Places the widget (centre pivot) with its lower left corner at (x, y) and sizes it.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        this.width = Mathf.RoundToInt(width);
        this.height = Mathf.RoundToInt(height);
        transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, transform.localPosition.z);
    }
}

/// <summary>A sprite from an atlas, named by spriteName.</summary>
public class UISprite : UIWidget
{
    public string spriteName;
}

/// <summary>A widget drawing a Unity Sprite.</summary>
public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>A panel: its alpha (0..1) stands over its widgets; clipped to baseClipRegion (x, y, width, height).</summary>
public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    public int sortingOrder;
    public Vector4 baseClipRegion;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
