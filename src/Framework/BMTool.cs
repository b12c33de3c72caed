/*
 * Two small Unity helpers: a texture filled with a single colour, and a random int from Unity's
 * Random.
 */
using UnityEngine;

public static class BMTool
{
    public static Texture2D CreateDummyTexture(int width, int height, Color color)
    {
        Texture2D texture = new Texture2D(width, height);
        Color[] pixels = new Color[width * height];
        for (int i = 0; i < pixels.Length; i++) pixels[i] = color;
        texture.SetPixels(pixels);
        // Without Apply the filled pixels never reach the GPU.
        texture.Apply();
        return texture;
    }

    // min inclusive, max exclusive.
    public static int Rand(int min, int max)
    {
        return Random.Range(min, max);
    }
}
