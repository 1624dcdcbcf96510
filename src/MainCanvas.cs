/*
 * Title menu that starts the title music when shown and wires its four buttons; OnClose stops that
 * music. Start closes the menu, runs the main script, loads the Game scene and opens the pause
 * overlay. Settings opens the settings panel, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainCanvas: BaseCanvas
{
    Button StartButton;
    Button RestartButton;
    Button SettingButton;
    Button ExitButton;
    /// <summary>
    /// The same path is used to start and stop playback, so both calls refer to one track.
    /// </summary>
    string MainBGMPath = "Audio/hello";
    public static void Open()
    {
        CanvasManager.Open<MainCanvas>();
    }
    public static void Close()
    {
        CanvasManager.Close("MainCanvas");
    }
    public override void OnInit()
    {
        skinPath = "Canvas/MainCanvas";
    }
    public void StartButtonOnClick()
    {
        Debug.Log("开始游戏");
        Close();
        Script.Run("Scripts/main");
        SceneManager.LoadScene("Game");//切换场景
        ExtraCanvas.Open();//打开额外的canvas
        StaminaBar.Open();
    }
    public void RestartButtonOnClick()
    {
        Debug.Log("继续游戏");
    }
    public void SettingButtonOnClick()
    {
        SettingPanel.Open();
    }
    public void ExitButtonOnClick()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }
    public override void OnShow(params object[] para)
    {
        Audio.StartAudio(MainBGMPath);
        StartButton=skin.transform.Find("StartButton").GetComponent<Button>();
        RestartButton=skin.transform.Find("RestartButton").GetComponent<Button>();
        SettingButton=skin.transform.Find("SettingButton").GetComponent<Button>();
        ExitButton=skin.transform.Find("ExitButton").GetComponent<Button>();
        StartButton.onClick.AddListener(StartButtonOnClick);
        RestartButton.onClick.AddListener(RestartButtonOnClick);
        SettingButton.onClick.AddListener(SettingButtonOnClick);
        ExitButton.onClick.AddListener(ExitButtonOnClick);
    }
    public override void OnClose()
    {
        Audio.EndAudio(MainBGMPath);
    }
}
