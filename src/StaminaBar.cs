using UnityEngine;
using UnityEngine.UI;
public class StaminaBar:BaseBar
{
	Text MusicPercentageText;
	Text SoundPercentageText;
	Slider MusicSlider;
	Slider SoundSlider;
	Button CloseButton;
	Button MainButton;
	public static bool isActive;
	public static void Open()
    {
        // Open, Show And Activate The Bar If It Is Not Active
        if (isActive == false)
        {
            BarManager.Open<StaminaBar>();
            BarManager.ShowBar("StaminaBar");
            isActive = true;
        }
    }

    public static void Close()
    {
        // Hide And Deactivate The Bar If It Is Active
        if (isActive == true)
        {
            BarManager.HideBar("StaminaBar");
            isActive = false;
        }
    }

	public override void OnInit(){
        skinPath = "Bars/StaminaBar";
	}

	public override void OnShow(params object[] para)
    {
        PercentageControl = skin.transform.Find("StaminaBarFg").GetComponent<Image>();
    }
	void Update() {
        if (Input.GetKeyDown("i")){
            PercentageControl.fillAmount -= 10 * 0.01f;
        }
        if (Input.GetKeyDown("o")){
            PercentageControl.fillAmount += 10 * 0.01f;
        }
    }
}
