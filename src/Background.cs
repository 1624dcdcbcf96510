/*
 * Opens the background canvas for an image path, holding its instance in Canvas until Close clears
 * it.
 */
using UnityEngine;

public static class Background
{
    public static BackgroundCanvas Canvas;

    public static void Open(string backgroundPath)
    {
        Canvas=(BackgroundCanvas)CanvasManager.Open<BackgroundCanvas>(backgroundPath);
    }

    public static void Close()
    {
        Canvas=null;
        CanvasManager.Close("BackgroundCanvas");
    }
}
