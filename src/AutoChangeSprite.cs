/*
 * Replaces this object's UISprite with a UI2DSprite that loads a Sprite from Resources at "cloud/"
 * plus the old sprite name, keeping the old color, depth and size, and then removes this
 * component.
 */
using UnityEngine;

public class AutoChangeSprite : MonoBehaviour {
    private string spriteName;
    private Color spriteColor = Color.white;
    private int depth;
    private int width;
    private int height;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("CHANGE_SPRITE")]
    void Change_Sprite()
    {
        UISprite uis = gameObject.GetComponent<UISprite>();
        spriteName = uis.spriteName;
        spriteColor = uis.color;
        depth = uis.depth;
        width = uis.width;
        height = uis.height;
        // The old sprite's values are copied into fields first because they can no longer be read
        // once the component is destroyed.
        DestroyImmediate(uis);

        UI2DSprite ui2D = gameObject.AddComponent<UI2DSprite>();
        string spriteABPath = "cloud/" + spriteName;
        ui2D.sprite2D = Resources.Load( spriteABPath, new Sprite().GetType()) as Sprite;
        ui2D.color = spriteColor;
        ui2D.depth = depth;
        ui2D.width = width;
        ui2D.height = height;
        DestroyImmediate(this);
    }
}
