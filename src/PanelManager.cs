/*
 * Holds two things: the Panels dictionary of created panels keyed by type name, and a stack that
 * drives their enter, pause, resume and exit hooks. The call order is Init, then Open<T> to create
 * the panel and parent its skin under its layer, then PushPanel with the same type name. PushPanel
 * pauses the old top panel and enters the new one. PopPanel exits the top panel and resumes the
 * one below it. Closing destroys the panel, while popping only calls hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public static class PanelManager
{
    //Panel根节点
    public static Transform Root;
        
    //Canvas节点
    public static Transform Canvas;
        
    //层级字典
    private static Dictionary<Layer, Transform> Layers=new Dictionary<Layer, Transform>();
        
    //界面栈
    private static Stack<BasePanel> PanelStack;
    
    //界面容器
    public static Dictionary<string, BasePanel> Panels=new Dictionary<string, BasePanel>();

    //用枚举的方式来获取层级
    public enum Layer
    {
        Panel,//战斗系统
        Tip,//提示信息
    }
        
        
    
    /// <summary>
    /// 初始化，得到Root，Canvas，初始化层级
    /// </summary>
    public static void Init()
    {
        // Init needs an active "Root" object with a child "Canvas" that has "Panel" and "Tip"
        // children. Calling Init twice throws, because Layers.Add rejects keys that already exist.
        Root = GameObject.Find("Root").transform;
        Canvas = Root.Find("Canvas");
        
        //这里登记Layer
        Transform panel = Canvas.Find("Panel");
        Transform tip = Canvas.Find("Tip");
        
        Layers.Add(Layer.Panel,panel);
        Layers.Add(Layer.Tip,tip);
    }
        
        
    /// <summary>
    /// 打开界面,泛型T代表BasePanel的子类
    /// </summary>
    /// <param name="para"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static BasePanel Open<T>(params object[] para) where T : BasePanel
    {
        string name = typeof(T).ToString();
        //检查是否已经在栈中（已被打开），如果已经打开，则不会重复打开
        if (Panels.ContainsKey(name))
        {
            // Unlike CanvasManager, a second Open of the same type returns the existing panel.
            return Panels[name];
        }
        //创建Panel组件
        var panel = Root.gameObject.AddComponent<T>();
        // OnInit runs before Init and before panel.layer is read, so values a subclass sets there
        // apply to both.
        panel.OnInit();
        //初始化
        panel.Init();
        //将皮肤与所在的层级绑定
        Transform layer = Layers[panel.layer];
        // Passing false keeps the skin's local position, rotation and scale relative to the layer.
        panel.skin.transform.SetParent(layer,false);
        //保存
        Panels.Add(name, panel);
        //调用OnShow函数
        panel.OnShow(para);
        // OnExit is called right after OnShow, so a newly opened panel starts in its exit state
        // until PushPanel calls OnEnter.
        panel.OnExit();
        return panel;
    }

    /// <summary>
    /// 获取在容器里面存的面板
    /// </summary>
    /// <param name="name">面板脚本的名称</param>
    /// <returns></returns>
    public static BasePanel GetPanel(string name)
    {
        //如果panel在容器中存在，则获取它
        if (Panels.ContainsKey(name))
        {
            return Panels[name];
        }

        // Names that were never opened, or are already closed, give null.
        return null;
    }
        
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="name">界面的类名</param>
    public static void Close( string name)
    {
        //获取需要关闭的界面
        Panels.TryGetValue(name, out BasePanel panel);

        if (panel == null)
        {
            return;
        }
        
        //运行该界面的OnClose函数
        panel.OnClose();
        //从字典中移除该界面
        Panels.Remove(name);
        
        //关闭该界面的预制体和脚本
        GameObject.Destroy(panel.skin);
        GameObject.Destroy(panel);
        
    }
        
    /// <summary>
    /// 将界面压入栈
    /// </summary>
    /// <param name="name"></param>
    public static void PushPanel(string name)
    {
        // The stack is created lazily here and in both pop methods, so Init does not need to run
        // first for the stack.
        if (PanelStack==null)
            PanelStack=new Stack<BasePanel>();
        
        //判断一下栈里面是否有Panel
        if (PanelStack.Count>0)
        {
            BasePanel topPanel=PanelStack.Peek();
            topPanel.OnPause();
        }

        // The name must already be opened with Open<T>. Otherwise GetPanel returns null and the
        // OnEnter call below throws.
        BasePanel panel = GetPanel(name); //此时的panel需要钩子被挂载
        PanelStack.Push(panel);
        
        panel.OnEnter();
    }

    /// <summary>
    /// 弹栈
    /// </summary>
    public static void PopPanel()
    {
        if (PanelStack==null)
            PanelStack=new Stack<BasePanel>();
        
        if (PanelStack.Count<=0)
        {
            return;
        }
        //关闭栈顶界面显示
        BasePanel panel= PanelStack.Pop();
        panel.OnExit();
        
        // When the popped panel was the last one, there is nothing to resume.
        if (PanelStack.Count<=0)
        {
            return;
        }
        //栈顶界面显示
        BasePanel topPanel= PanelStack.Peek();
        topPanel.OnResume();
    }
    
    
    /// <summary>
    /// 关闭整个的面板栈
    /// </summary>
    public static void PopAllPanel()
    {
        if (PanelStack==null)
            PanelStack=new Stack<BasePanel>();

        // Each panel gets OnExit from the top down and none gets OnResume. The panels stay in
        // Panels and are not destroyed.
        while (PanelStack.Count>0)
        {
            //关闭栈顶界面显示
            BasePanel panel= PanelStack.Pop();
            panel.OnExit();
        }
        
    }
}
