/*
 * Static pass-through that hands error messages to Unity's Debug.LogError.
 */
using UnityEngine;

/// <summary>
/// 调试输出
/// </summary>
public class Debuger
{
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
