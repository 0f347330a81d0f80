using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Saves what a camera sees as a PNG, for sharing.
/// </summary>
public static class CaptureTool
{
    /// <summary>
    /// Renders the camera at screen size into a texture and writes it as a PNG under
    /// Application.persistentDataPath. Returns the file's path, or null without a camera.
    /// </summary>
    public static string ShareTexture(Camera camera)
    {
        if (camera == null)
        {
            Debug.LogError("CaptureTool: no camera to capture");
            return null;
        }
        int width = Screen.width;
        int height = Screen.height;

        RenderTexture render = new RenderTexture(width, height, 24);
        RenderTexture oldTarget = camera.targetTexture;
        camera.targetTexture = render;
        camera.Render();
        RenderTexture.active = render;
        Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        camera.targetTexture = oldTarget;
        RenderTexture.active = null;
        UnityEngine.Object.Destroy(render);

        byte[] bytes = texture.EncodeToPNG();
        UnityEngine.Object.Destroy(texture);
        Directory.CreateDirectory(Application.persistentDataPath);
        string path = Path.Combine(Application.persistentDataPath, "Share_" + DateTime.Now.Ticks + ".png");
        File.WriteAllBytes(path, bytes);
        return path;
    }
}
