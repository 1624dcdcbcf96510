/*
 * Background canvas that, when shown, finds its image child, loads a sprite from the path given as
 * the first show argument, and tints it white.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundCanvas:BaseCanvas
{
    Image BackgroundImage;
    public override void OnInit()
    {
        skinPath = "Canvas/BackgroundCanvas";
    }
    public override void OnShow(params object[] para)
    {
        BackgroundImage = skin.transform.Find("BackgroundImage").GetComponent<Image>();
         BackgroundImage.sprite=ResManager.LoadImage(para[0].ToString());
         // A white tint shows the sprite in its own colours.
         BackgroundImage.color=Color.white;
    }
    
}
