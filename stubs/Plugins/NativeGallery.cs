// Stand-in of the NativeGallery plug-in: only what the game calls.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

    public delegate void MediaSaveCallback(string error);

    // The gallery folder is GALLERY_PATH, or ./Gallery.
    public static Permission SaveImageToGallery(Texture2D image, string album, string filename, MediaSaveCallback callback = null)
    {
        string gallery = Environment.GetEnvironmentVariable("GALLERY_PATH");
        if (string.IsNullOrEmpty(gallery))
        {
            gallery = Path.Combine(Directory.GetCurrentDirectory(), "Gallery");
        }
        string folder = Path.Combine(gallery, album);
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, filename);
        string extension = Path.GetExtension(filename).ToLowerInvariant();
        bool jpg = extension == ".jpg" || extension == ".jpeg";
        File.WriteAllBytes(path, jpg ? image.EncodeToJPG() : image.EncodeToPNG());
        Host.Print("file written: " + path);
        callback?.Invoke(null);
        // This stub always returns Granted with a null error, whereas the plug-in can return
        // Denied when storage permission is refused.
        return Permission.Granted;
    }
}
