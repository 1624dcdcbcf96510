/*
 * A UI element base class that loads its skin prefab from skinPath and makes sure the instance has
 * a CanvasGroup. Its stack hooks then show, hide or block input through that CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseBar : MonoBehaviour
{
    public string skinPath;
    public GameObject skin;
    public CanvasGroup canvasGroup;
    
    public Image PercentageControl;
     
    public void Init()
    {
        
        GameObject skinPrefab = ResManager.LoadPrefab(skinPath);
        skin = Instantiate(skinPrefab);
        canvasGroup = skin.transform.GetComponent<CanvasGroup>();
        // The hooks below all write to canvasGroup, so one is added when the prefab has none.
        if (canvasGroup == null)
        {
            canvasGroup = skin.AddComponent<CanvasGroup>();
        }
    }
    public virtual void OnInit(){}

    public virtual void OnShow(params object[] para){}
    
    
    
    public virtual void OnClose(){}

    /// <summary>
    /// 界面被压入，处于栈顶
    /// </summary>
    public virtual void OnEnter()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
    }

    public virtual void OnPause()
    {
        // The element stays visible but stops taking clicks while another element sits above it.
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = false;
       
    }
    
    /// <summary>
    /// 界面上层被弹出，处于栈顶
    /// </summary>
    public virtual void OnResume()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
    }
    
    public virtual void OnExit()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
    }

   
}
