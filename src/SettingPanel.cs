using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{
    // Text
    private Text MusicPercentageText;
    private Text SoundPercentageText;

    // Slider
    private Slider MusicSlider;
    private Slider SoundSlider;

    // Button
    private Button CloseButton;

    // SettingPanel Is Active
    public static bool IsActive = false;

    // External Open
    public static void Open()
    {
        // Activate SettingPanel If Setting Panel Is Not Active
        if (IsActive == false)
        {
            // Open SettingPanel
            PanelManager.PushPanel("SettingPanel");

            // Activate SettingPanel
            IsActive = true;
        }

    }

    // External Close
    public static void Close()
    {
        // Deactivate SettingPanel If Setting Panel Is Active
        if (IsActive == true)
        {
            // Close SettingPanel
            PanelManager.PopPanel();

            // Deactivate SettingPanel
            IsActive = false;
        }
    }

    public override void OnInit()
    {
        // skin
        skinPath = "Panel/SettingPanel";
    }

    // Close Button
    public void CloseButtonOnClick()
    {
        Close();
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

        // Close Button
        CloseButton.onClick.AddListener(CloseButtonOnClick);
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
