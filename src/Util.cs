/*
 * Stateless static helpers for loading scenes, clearing children, parsing table integers, English
 * ordinal suffixes and fitting the NGUI root to the screen. AdaptiveUI looks up the scene's UIRoot
 * again on every call.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 工具类
/// </summary>
public class Util
{
    /// <summary>
    /// 加载场景
    /// </summary>
    public static void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    /// <summary>
    /// 删除所有子物体
    /// </summary>
    public static void DestoryChilds(Transform parent)
    {
        // Unity delays Destroy until the end of the frame, so the children still exist and still
        // count until then.
        foreach (Transform child in parent)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// 表格里的字符串转成int，空的或者不是数字的为0
    /// </summary>
    public static int ConverStrToInt(string str)
    {
        int value = 0;
        // TryParse sets value to 0 when it fails, so null, empty or non-numeric text gives 0.
        int.TryParse(str, out value);
        return value;
    }

    /// <summary>
    /// 序数词后缀：1st 2nd 3rd 4th，11到13是th
    /// </summary>
    public static string OrdinalSuffix(int num)
    {
        // For example, 112 leaves 12 and gives "th", and 23 leaves 3 and gives "rd". Negative
        // numbers keep their sign under % and give "th".
        int last = (num % 100 >= 11 && num % 100 <= 13) ? 0 : num % 10;
        return last == 1 ? "st" : last == 2 ? "nd" : last == 3 ? "rd" : "th";
    }

    /// <summary>
    /// 适配屏幕，和截图用同样的750x1334规则：更高的屏幕保持宽750，其他保持高1334
    /// </summary>
    public static void AdaptiveUI()
    {
        int ManualWidth = 750;
        int ManualHeight = 1334;
        UIRoot uiRoot = GameObject.FindObjectOfType<UIRoot>();
        if (uiRoot == null)
        {
            return;
        }
        // This uses float division. For 1125x2436, which is taller than 1334/750, manualHeight
        // becomes round(750/1125*2436) = 1624, keeping 750 units across. For 1536x2048 it stays
        // 1334.
        if (Convert.ToSingle(Screen.height) / Screen.width > Convert.ToSingle(ManualHeight) / ManualWidth)
        {
            uiRoot.manualHeight = Mathf.RoundToInt(Convert.ToSingle(ManualWidth) / Screen.width * Screen.height);
        }
        else
        {
            uiRoot.manualHeight = ManualHeight;
        }
    }
}
