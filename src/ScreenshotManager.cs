/*
 * Encodes a texture as JPG when the extension is exactly "jpg" and as PNG otherwise, then writes
 * it as name.extension in a folder it creates under persistentDataPath.
 */
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static void SaveTempImage(Texture2D texture, string name, string extension, string folder)
    {
        string path = Application.persistentDataPath + "/" + folder;
        Directory.CreateDirectory(path);
        byte[] bytes = extension == "jpg" ? texture.EncodeToJPG() : texture.EncodeToPNG();
        File.WriteAllBytes(path + "/" + name + "." + extension, bytes);
    }
}
