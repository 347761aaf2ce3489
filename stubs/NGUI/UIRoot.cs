// Stand-in for NGUI's UIRoot, written for this project's scripts (Util.AdaptiveUI sets manualHeight):
// it scales its transform so that manualHeight UI units span the height of an orthographic camera of size 1.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 1334;

    void Update()
    {
        if (manualHeight > 0)
        {
            float scale = 2f / manualHeight;
            transform.localScale = new Vector3(scale, scale, scale);
        }
    }
}
