/*
 * Thin static wrappers over Resources.Load. Each path is relative to a Resources folder and has no
 * file extension, and the result is null when no asset of that type is found.
 */
using UnityEngine;
using UnityEngine.UI;


public class ResManager : MonoBehaviour
{
    //Resource资源加载
    //加载预制体
    public static GameObject LoadPrefab(string path)
    {
        return Resources.Load<GameObject>(path);
    }
        
    //加载CSV
    public static TextAsset LoadCSV(string path)
    {
        return Resources.Load<TextAsset>(path);
    }

    //加载精灵图片
    public static Sprite LoadSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>
    /// Does exactly the same as LoadSprite.
    /// </summary>
    public static Sprite LoadImage(string path)
    {
        return Resources.Load<Sprite>(path);
    }
    
    //加载材质
    public static Material LoadMaterial(string path)
    {
        return Resources.Load<Material>(path);
    }

    public static AudioClip LoadAudio(string path) {
        return Resources.Load<AudioClip>(path);
    }
}
