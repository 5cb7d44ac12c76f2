/*
 * Resizes a texture by nearest-pixel sampling: each target pixel copies the source pixel at its
 * position scaled by integer division, so going from 4 wide to 2 wide takes source columns 0 and
 * 2.
 */
using UnityEngine;

public static class TextureScale
{
    public static Texture2D Point(Texture2D texture, int width, int height)
    {
        Color[] source = texture.GetPixels();
        Color[] pixels = new Color[width * height];
        for (int y = 0; y < height; y++)
        {
            int row = y * texture.height / height * texture.width;
            for (int x = 0; x < width; x++)
            {
                pixels[y * width + x] = source[row + x * texture.width / width];
            }
        }
        Texture2D result = new Texture2D(width, height);
        result.SetPixels(pixels);
        result.Apply();
        return result;
    }
}
