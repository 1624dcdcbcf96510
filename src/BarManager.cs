using System.Collections.Generic;
using UnityEngine;

public static class BarManager
{
    // Bar Buffer
    public static Dictionary<string, BaseBar> Bars = new Dictionary<string, BaseBar>();

    // Mounted Node
    public static Transform Root = null;
    public static Transform Canvas = null;

    public static void Init()
    {
        // Set Mounted Node Of Bar
        Root = GameObject.Find("Root").transform;
        Canvas = Root.Find("Canvas");
    }

    // Show Bar With Type T
    public static BaseBar Open<T>(params object[] para) where T:BaseBar
    {
        // Get Type Name
        string name = typeof(T).ToString();

        // If The Bar Has Been Opened One More Time, Return The Bar.
        if (Bars.ContainsKey(name))
        {
            return Bars[name];
        }

        // Create An Bar And Add It To Scene
        BaseBar bar = Root.gameObject.AddComponent<T>();

        // Initialize And Add Skin To The Scene
        bar.OnInit();
        bar.Init();
        bar.skin.transform.SetParent(Canvas, false);

        // Insert Into Dictionary
        Bars.Add(name, bar);

        // Display
        bar.OnShow(para);

        // OnExit. The Bar Starts Hidden.
        bar.OnExit();

        // return this bar
        return bar;
    }


    // Return Specified Bar
    public static BaseBar GetBar(string name)
    {
        // if Bar List Does Not Contain The Bar, Return Null.
        if (Bars.ContainsKey(name))
        {
            return Bars[name];
        }
        return null;
    }

    // Close An Bar
    public static void Close(string name)
    {
        // If Bar Does Not Exist, Return
        BaseBar bar = GetBar(name);
        if (bar == null)
        {
            return;
        }

        // OnClose
        bar.OnClose();

        // Remove Its Information From Dictionary
        Bars.Remove(name);

        // Destory The Object
        Object.Destroy(bar.skin);
        Object.Destroy(bar);
    }

    // Show Bar
    public static void ShowBar(string name)
    {
        GetBar(name).OnEnter();
    }

    // Hide Bar
    public static void HideBar(string name)
    {
        GetBar(name).OnExit();
    }
}
