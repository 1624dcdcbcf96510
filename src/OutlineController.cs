/*
 * Gives each UI Image its own copy of a shared outline material and toggles the outline through
 * the "_Thickness" float, where zero means hidden.
 */
using UnityEngine;
using UnityEngine.UI;


public class OutlineController : MonoBehaviour
{
    public static string outlineMaterialPath = "Material/Outline";
    public static Material outlineMaterial = ResManager.LoadMaterial(outlineMaterialPath);
    
    public static void SetOutlineMaterial(Image image) {
        // Each image gets its own copy, so changing one image's thickness leaves the others
        // unchanged. Call this before the other helpers.
        image.material = Object.Instantiate(outlineMaterial);
        HideOutline(image);
    }
    
    public static void ShowOutline(Image image, int thickness = 30) {
        image.material.SetFloat("_Thickness", thickness);
    }
    
    public static void HideOutline(Image image) {
        image.material.SetFloat("_Thickness", 0);
    }
    
    public static bool IsOutlineShow(Image image) {
        return image.material.GetFloat("_Thickness") > 0;
    }
    
}
