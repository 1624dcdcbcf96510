/*
 * When the start button is clicked, loads the scene named "Start" through SceneManager; that scene
 * must be in the build settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class startcanvasscript : MonoBehaviour
{
    public Button startbtn;

    void Start()
    {
        startbtn.onClick.AddListener(click_start_btn);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void click_start_btn() {
        SceneManager.LoadScene("Start");
    }
}
