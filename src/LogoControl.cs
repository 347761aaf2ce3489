/*
 * Shows the logo scene, then loads Menu after waitTime and records in PlayerPrefs that the logo
 * has been seen. Once that record exists, a click skips ahead: it screenshots the frame into the
 * static tex2D, which MenuControl shows as its cover, and loads Menu after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class LogoControl : MonoBehaviour
{
    public float waitTime;
    // Use this for initialization


    public static Texture2D tex2D;

    public int isKanGuoLogoMenu;

    private string keyName_KanGuoLogoMenu = "keyName_KanGuoLogoMenu";
    void Start()
    {
        if (PlayerPrefs.HasKey(keyName_KanGuoLogoMenu))
        {
            isKanGuoLogoMenu = PlayerPrefs.GetInt(keyName_KanGuoLogoMenu);
        }

        StartCoroutine(WaitToLoadMenu(waitTime));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        //必须是看过一次关卡
        if (isKanGuoLogoMenu == 0)
        {
            return;
        }
        StartCoroutine("GetCapture");

        StartCoroutine(WaitToLoadMenu(0.2f));

    }

    IEnumerator WaitToLoadMenu(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Util.LoadLevel("Menu");

        PlayerPrefs.SetInt(keyName_KanGuoLogoMenu, 1);
    }

    IEnumerator GetCapture()
    {
        yield return new WaitForEndOfFrame();

        int offsetX = 0;//截图的XY 偏移坐标  
        int offsetY = 0;//如果截图不全，请修改偏移值  
        int width = Screen.width; //截图宽度 高度  
        int height = Screen.height;
        Rect rect = new Rect(offsetX, offsetY, width, height);
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        //最后通过ReadPixels 方法读取屏幕图片像素信息并存储为2D图片  
        tex.ReadPixels(new Rect(0, 0, width, height), offsetX, offsetY, true);
        //然后将这些改变true的应用。  
        tex.Apply();
        //如果需要保存到系统相册什么地方   
        byte[] imagebytes = tex.EncodeToPNG();

        tex.Compress(false);
        // Static, so it outlives the scene load; MenuControl tests it for null to choose its intro
        // path.
        tex2D = tex;
    }
}
