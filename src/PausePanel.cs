using UnityEngine;
using UnityEngine.UI;

public class PausePanel : BasePanel
{
    // Text
    private Text MusicPercentageText;
    private Text SoundPercentageText;

    // Slider
    private Slider MusicSlider;
    private Slider SoundSlider;

    // Button
    private Button CloseButton;
    private Button MainButton;

    // PauseMenu Is Active
    public static bool IsActive = false;

    // External Open
    public static void Open()
    {
        // Activate PauseMenu If Global Pause Signal Is Off And Pause Menu Is Not Active
        if (Signal.GLOBALPAUSE == false && IsActive == false)
        {
            // Turn On Global Pause Signal
            Signal.SetSingal("GLOBALPAUSE", true, 0.0f);

            // Open PauseMenu
            PanelManager.PushPanel("PausePanel");

            // Activate PauseMenu
            IsActive = true;
        }

    }

    // External Close
    public static void Close()
    {
        // Deactivate PauseMenu If Pause Menu Is Active
        if (IsActive == true)
        {
            // Close PauseMenu
            PanelManager.PopPanel();

            // Turn Off Global Pause Signal With Delay 1.0f
            Signal.SetSingal("GLOBALPAUSE", false, 1.0f);

            // Deactivate PauseMenu
            IsActive = false;
        }
    }

    public override void OnInit()
    {
        // skin
        skinPath = "Panel/PausePanel";
    }

    // Close Button
    public void CloseButtonOnClick()
    {
        Close();
    }

    // Main Button
    public void MainButtonOnClick()
    {
        // Close All Pause Menu And Canvas
        PanelManager.PopAllPanel();
        CanvasManager.CloseAll();
        StaminaBar.Close();

        // Close All Audio
        AudioManager.StopAllAudio();

        // End Script
        Script.Stop();

        // Return To Main Canvas
        MainCanvas.Open();

        // Turn Off All Signal
        Signal.SetSingal("GLOBALPAUSE", false);
        Signal.SetSingal("ACTIONPAUSE", false);
        Signal.SetSingal("NEEDCLICK", false);

        // Make IsActive Be False
        IsActive = false;
    }

    public override void OnShow(params object[] para)
    {
        // Text
        MusicPercentageText = skin.transform.Find("MusicSlider").Find("Percentage").GetComponent<Text>();
        SoundPercentageText = skin.transform.Find("SoundSlider").Find("Percentage").GetComponent<Text>();

        // Slider
        MusicSlider = skin.transform.Find("MusicSlider").GetComponent<Slider>();
        SoundSlider = skin.transform.Find("SoundSlider").GetComponent<Slider>();

        //Button
        CloseButton = skin.transform.Find("CloseButton").GetComponent<Button>();
        MainButton = skin.transform.Find("MainButton").GetComponent<Button>();

        // Close Button
        CloseButton.onClick.AddListener(CloseButtonOnClick);

        // Main Button
        MainButton.onClick.AddListener(MainButtonOnClick);
    }

    private void Update()
    {
        // Settings Change
        if (IsActive == true)
        {
            // Music Volume
            if (!Mathf.Approximately(AudioManager.MusicVolume, MusicSlider.value))
            {
                AudioManager.ChangeMusicVolume(MusicSlider.value);
                MusicPercentageText.text = (MusicSlider.value * 100.0f).ToString("F0") + "%";
            }

            // Sound Volume
            if (!Mathf.Approximately(AudioManager.SoundVolume, SoundSlider.value))
            {
                AudioManager.ChangeSoundVolume(SoundSlider.value);
                SoundPercentageText.text = (SoundSlider.value * 100.0f).ToString("F0") + "%";
            }
        }

        // UI Update
        else
        {
            // Update Percentage Text
            MusicPercentageText.text = (AudioManager.MusicVolume * 100.0f).ToString("F0") + "%";
            SoundPercentageText.text = (AudioManager.SoundVolume * 100.0f).ToString("F0") + "%";

            // Update Slider Value
            MusicSlider.value = AudioManager.MusicVolume;
            SoundSlider.value = AudioManager.SoundVolume;
        }
    }
}
