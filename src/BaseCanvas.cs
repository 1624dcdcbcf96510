/*
 * A canvas base class that instantiates its skin prefab from skinPath; Close asks CanvasManager to
 * close it by its runtime type name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseCanvas : MonoBehaviour
{
    public string skinPath;
    public GameObject skin; //面板皮肤

    public void Init()
    {
        GameObject skinPrefab = ResManager.LoadPrefab(skinPath);
        skin = Instantiate(skinPrefab);
    }

    public void Close()
    {
        // This name matches the key that CanvasManager.Open<T> stores, because AddComponent<T>
        // creates an object whose runtime type is T.
        string name = this.GetType().ToString();
        CanvasManager.Close(name);
    }

    public virtual void OnInit(){}

    public virtual void OnShow(params object[] para){}
    
    public virtual void OnClose(){}
    
}
