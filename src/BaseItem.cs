/*
 * Plain item data whose Clone copies the fields, so the copy shares the same Sprite object.
 */
using UnityEngine;

public class BaseItem
{
    public string itemId;//道具Id
    
    public string itemName;//道具名称

    public Sprite itemImage;//道具图片

    public int itemNum;//道具数量

    [TextArea] 
    public string itemInfo;//信息
    
    /// <summary>
    /// 浅拷贝Clone方法，只拷贝对象，而对象的引用仍然指向原来的对象
    /// </summary>
    /// <returns></returns>
    public BaseItem Clone()
    {
        return this.MemberwiseClone() as BaseItem;
    }
}
