/*
 * Overlay canvas with a single pause button; when shown, it finds the button and makes its click
 * open the pause panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraCanvas: BaseCanvas
{
    Button PauseButton;
    /// <summary>
    /// Static helpers let other scripts open or close this canvas by type and name without holding
    /// a reference.
    /// </summary>
    public static void Open()
    {
        CanvasManager.Open<ExtraCanvas>();
    }
    public static void Close()
    {
        CanvasManager.Close("ExtraCanvas");
    }
    public override void OnInit()
    {
        skinPath = "Canvas/ExtraCanvas";
    }
    public void PauseButtonOnClick()
    {
        PausePanel.Open();
    }
    public override void OnShow(params object[] para)
    {
        PauseButton=skin.transform.Find("PauseButton").GetComponent<Button>();
        PauseButton.onClick.AddListener(PauseButtonOnClick);
    }
}
