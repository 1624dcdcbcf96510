/*
 * Keeps one BaseCanvas per type, keyed by the type name. Open adds the component to Root, builds
 * its skin, registers it and calls OnShow. Close and CloseAll call OnClose, then destroy both the
 * skin and the component. Init must run first so that Root is set.
 */
using System.Collections.Generic;
using UnityEngine;



public static class CanvasManager
{
    //Canvas根节点
    public static Transform Root;


    //Canvas容器
    public static Dictionary<string, BaseCanvas> Canvases=new Dictionary<string, BaseCanvas>();


    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        // GameObject.Find returns null when no active object named "Root" exists, and reading
        // .transform would then throw.
        Root = GameObject.Find("Root").transform;
    }

    /// <summary>
    /// 打开界面,泛型T代表BaseCanvas的子类
    /// </summary>
    /// <param name="para"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static BaseCanvas Open<T>(params object[] para) where T : BaseCanvas
    {
        //检查是否已经在栈中（已被打开）
        string name = typeof(T).ToString();
        //如果已经打开，则不会重复打开
        if (Canvases.ContainsKey(name))
        {
            // This returns null instead of the existing instance, so callers must check the
            // result.
            return null;
        }
        //在Root下创建Canvas组件
        var canvas = Root.gameObject.AddComponent<T>();
        // OnInit runs before Init, so a subclass can set skinPath there before Init loads the
        // prefab.
        canvas.OnInit();
        //初始化
        canvas.Init();
        //将克隆体的TF（transform)设为某TF的子物体
        canvas.skin.transform.SetParent(Root);
        
        //放入集合中
        Canvases.Add(name, canvas);
        //运行OnShow函数
        canvas.OnShow(para);
        
        return canvas;
    }
    
    /// <summary>
    /// 获取在栈中的界面
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static BaseCanvas GetCanvas(string name)
    {
        // The indexer throws KeyNotFoundException for a name that is not currently open.
        return Canvases[name];
    }
    
    
    
        
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="name">界面的类名</param>
    public static void Close(string name)
    {
        //获取需要关闭的界面
        Canvases.TryGetValue(name, out BaseCanvas canvas);

        if (canvas == null)
        {
            return;
        }
        //运行该界面的OnClose函数
        canvas.OnClose();
        //从字典中移除该界面
        Canvases.Remove(name);

        //销毁界面的预制体，和脚本
        GameObject.Destroy(canvas.skin);
        GameObject.Destroy(canvas);
        
    }
    
        
    /// <summary>
    /// 关闭所有界面
    /// </summary>
    public static void CloseAll()
    {
     
        foreach (var item in Canvases)
        {
            BaseCanvas canvas = item.Value;
            if (canvas == null)
            {
                continue;
            }

            canvas.OnClose();
            GameObject.Destroy(canvas.skin);
            GameObject.Destroy(canvas);
        }
        
        // The dictionary is cleared after the loop, because removing entries while enumerating it
        // would throw.
        Canvases.Clear();
        
    }
    
    
}
