// Stand-in for the phone's photo library (the album the native savePhoto bridge writes to), written
// for PluginTool.savePhoto: the album is the folder <Application.persistentDataPath>/PhotoAlbum.
using System.IO;
using UnityEngine;

public static class PhotoAlbum
{
    /// <summary>The album folder.</summary>
    public static string Folder
    {
        get { return Path.Combine(Application.persistentDataPath, "PhotoAlbum"); }
    }

    /// <summary>Copies the saved image file into the album (same file name, replacing one of that name); returns the album copy's path.</summary>
    public static string Save(string filePath)
    {
        Directory.CreateDirectory(Folder);
        string dest = Path.Combine(Folder, Path.GetFileName(filePath));
        File.Copy(filePath, dest, true);
        return dest;
    }
}
