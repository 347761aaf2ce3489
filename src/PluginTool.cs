/*
 * Creates one PluginTool on a new GameObject the first time it is asked for, and passes photo
 * saves on to PhotoAlbum.Save.
 */
using UnityEngine;

public class PluginTool : MonoBehaviour
{
    private PluginTool() { }
    private static PluginTool _instance = null;
    public static PluginTool GetInstance()
    {
        // Unity's null check also treats a destroyed instance as null, so a new GameObject is
        // created in that case.
        if (_instance == null)
        {
            _instance = new GameObject("PluginTool").AddComponent<PluginTool>();
        }
        return _instance;
    }

    public void savePhoto(string filename)
    {
        PhotoAlbum.Save(filename);
    }
}
