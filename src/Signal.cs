/*
 * Holds global bool flags that other scripts poll each frame. SetSingal sets a flag by name,
 * either at once or after a delay; the delayed case uses a helper component on Root, because a
 * static class cannot start coroutines. IsMouseOnUI raycasts through the current EventSystem to
 * test what lies under the mouse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SignalForCoroutine : MonoBehaviour {
  /// <summary>
  /// Waits delay seconds of scaled time, then assigns the named flag. Unknown names are only
  /// logged.
  /// </summary>
  public IEnumerator _SetSingal(string varName, bool flag, float delay = 0) {
    yield return new WaitForSeconds(delay);

    switch(varName) {
      case "ACTIONPAUSE":
        Signal.ACTIONPAUSE = flag;
        break;
      case "GLOBALPAUSE":
        Signal.GLOBALPAUSE = flag;
        break;
      case "NEEDCLICK":
        Signal.NEEDCLICK = flag;
        break;
      default:
          Debug.Log("ERROR IN SetSignal");
          break;
    }
  }

  /// <summary>
  /// Always returns true; Signal.SetSingal has already checked the name.
  /// </summary>
  public bool SetSingal(string varName, bool flag, float delay = 0) {
      StartCoroutine(_SetSingal(varName, flag, delay));
      return true;
  }
}

/*
SetSignal: 传递一个字符串, 一个bool值；设置对应状态下是否要求数值为true
 */
public static class Signal {
  // 检查是否需要玩家点击触发的信号
  public static bool ACTIONPAUSE = false;
  // 全局暂停信号
  public static bool GLOBALPAUSE = false;

  public static bool NEEDCLICK = false;

  /// <summary>
  /// The helper is added when the Signal type is initialized, so an active "Root" object must exist
  /// by then.
  /// </summary>
  public static SignalForCoroutine coroutineHelper = GameObject.Find("Root").AddComponent<SignalForCoroutine>();

  /*
  设置信号量，传递一个字符串，一个bool值；设置对应状态下是否要求数值为true
   */
  public static bool SetSingal(string varName, bool flag, float delay = 0) {
    // A delay of exactly 0 sets the flag now. An unknown name returns false and changes nothing.
    if (delay == 0)
    {
      switch(varName) {
        case "ACTIONPAUSE":
          ACTIONPAUSE = flag;
          break;
        case "GLOBALPAUSE":
          GLOBALPAUSE = flag;
          break;
        case "NEEDCLICK":
          NEEDCLICK = flag;
          break;
        default:
          Debug.Log("ERROR IN SetSignal");
          return false;
      }
      return true;
    }
    else {
        // Names are checked here so that an unknown one returns false at once instead of only
        // being logged later inside the coroutine.
        switch(varName) {
          case "ACTIONPAUSE":
            break;
          case "GLOBALPAUSE":
            break;
          case "NEEDCLICK":
            break;
          default:
            Debug.Log("ERROR IN SetSignal");
            return false;
        }
        // Returns true as soon as the coroutine is scheduled. For example,
        // SetSingal("GLOBALPAUSE", false, 2f) returns now and the flag turns false about two
        // seconds later.
        return coroutineHelper.SetSingal(varName, flag, delay);
    }
  }
    //判断鼠标是否在某个物体(带某些脚本)上面
    public static bool IsMouseOnUI<T>(T item) where T : MonoBehaviour
    {
        //获取鼠标的位置
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        // Input.mousePosition is in screen pixels, and its z value is dropped.
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        //创建射线检测点击物体
        List<RaycastResult> results = new List<RaycastResult>();
        // This needs an EventSystem in the scene, because EventSystem.current is used directly.
        EventSystem.current.RaycastAll(eventData, results);
        //循环点击该UI
        for (int i = results.Count - 1; i >= 0; i--)
        {
            //如果该UI上存在该组件
            if (results[i].gameObject.GetComponent<T>())
            {
                // Components are compared by identity, so another object that carries the same
                // script type does not count.
                if (results[i].gameObject.GetComponent<T>() == item)
                {
                    //若物体脚本存在，则说明鼠标在此物体范围
                    return true;
                }
            }
        }

        return false;
    }
    
    //检测鼠标是否在UI上面
    public static bool IsMouseOnUI<T>(string[] ignoreTags = null) where T:MonoBehaviour
    {
        //获取鼠标的位置
        PointerEventData eventData = new PointerEventData(EventSystem.current);

        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        //ray：创建射线检测点击物体
        List<RaycastResult> results = new List<RaycastResult>();

        //参数1进行投射的参考事件系统数据，参数2投射结果的容器
        EventSystem.current.RaycastAll(eventData, results);

        for (int i = results.Count - 1; i >= 0; i--)
        {
            // Hits without a T component are removed, iterating backwards so RemoveAt does not
            // skip entries.
            if (results[i].gameObject.GetComponent<T>()==null)
            {
                results.RemoveAt(i);
            }
        }
        
        if (ignoreTags!=null)
        {
            if (results.Count>0)
            {
                List<string> ignoreTagList=new List<string>(ignoreTags);
                for (int i = results.Count - 1; i >= 0; i--)
                {
                    // For example, with ignoreTags {"Tip"}, if every remaining hit is tagged
                    // "Tip", the method returns false.
                    if (ignoreTagList.Contains(results[i].gameObject.tag))
                    {
                        results.RemoveAt(i);
                    }
                }
            }
        }

        
        return results.Count>0;

    }
       
  
}
