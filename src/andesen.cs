/*
 * Hides the helmet, weapon and shield objects while Data.Instance().getandesen is true. It checks
 * at start and every frame, so they stay hidden if something reactivates them.
 */
using UnityEngine;
using UnityEngine.UI;

public class andesen : MonoBehaviour
{
    public GameObject Weapon;
    public GameObject Shield;
    public GameObject HatHelmet;
    void Start()
    {
        if(Data.Instance().getandesen)
        {
            HatHelmet.SetActive(false);
            Weapon.SetActive(false);
            Shield.SetActive(false);
        }
    }
    void Update()
    {
        if(Data.Instance().getandesen)
        {
            HatHelmet.SetActive(false);
            Weapon.SetActive(false);
            Shield.SetActive(false);
        }
    }
}
