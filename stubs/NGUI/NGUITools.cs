// Stand-in for NGUI's NGUITools (global namespace, as NGUI), written from this project's scripts.
using UnityEngine;

public static class NGUITools
{
    /// <summary>True when go exists and is active in the hierarchy.</summary>
    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }
}
