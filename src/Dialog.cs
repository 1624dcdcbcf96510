/*
 * Static front for the dialog canvas. Open stores the canvas instance, LoadProfile records the
 * speaker, portrait and speed and passes them on, and ShowText sets the click-needed signal before
 * printing. The busy check reports whether typing is still running. Open must come first, because
 * every other call goes through Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Dialog
{
    public const float DelayTime = 0.5f;
    public static string Speaker;
    public static string AvatarPath;
    public enum SpeedMode
    {
        VERYSLOW,
        SLOW,
        MEDIUM,
        FAST,
        VERYFAST
    }
    /// <summary>
    /// Seconds waited between characters for each SpeedMode, so smaller is faster; MEDIUM at 0.05
    /// types 20 characters a second.
    /// </summary>
    public const float VerySlowSpeed = 0.2f;
    public const float SlowSpeed = 0.1f;
    public const float MediumSpeed = 0.05f;
    public const float FastSpeed = 0.01f;
    public const float VeryFastSpeed = 0.005f;
    public static SpeedMode Speed;
    public static bool FullScreen;
    public static DialogCanvas Canvas;
    
    public static void Open(bool fullscreen=false)
    {
        Canvas=(DialogCanvas)CanvasManager.Open<DialogCanvas>();
    }

    public static void Close()
    {
        Canvas=null;
        CanvasManager.Close("DialogCanvas");
    }

    public static void LoadProfile(string speaker=null, string avatarPath=null, SpeedMode speed = SpeedMode.MEDIUM)
    {
        Speaker=speaker;
        AvatarPath=avatarPath;
        Speed=speed;
        Canvas.LoadProfile(speaker, avatarPath, speed);
    }

    public static void ShowText(string[] text, bool Immediately = false)
    {
        Signal.NEEDCLICK = true;
        Canvas.ShowText(text, Immediately);
    }

    public static void ShowPreTextImmediately()
    {
        Canvas.ShowPreTextImmediately();
    }

    public static bool IsDialogBusy()
    {
        return Canvas.IsDialogCanvasBusy();
    }
}
