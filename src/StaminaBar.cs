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
        
    }

    public static void Close()
    {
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
