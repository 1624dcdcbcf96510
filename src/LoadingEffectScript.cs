/*
 * Plays full-screen fades on a black Image and drives what happens while the screen is dark: scene
 * loads for Game.ChangeScene, respawns after SwordManScript deaths, and a two-step ending. Each
 * fade steps alpha by 0.03 every 0.03 seconds. loadingDone is true from the moment the screen is
 * fully dark until the fade-out ends. One instance survives scene loads as the static
 * loadingEffect, and FadeImage also reaches into the object named "Game" to toggle scene
 * backdrops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class LoadingEffectScript : MonoBehaviour
{
    public Image blackImage;

    public Text Die;

    public Text andesenword;

    public GameObject final1;

    public GameObject final2;

    public static LoadingEffectScript loadingEffect;

    public SwordManScript player;

    public CinemachineVirtualCamera cv;

    /// <summary>
    /// True while the screen is covered; cleared once the fade-out loop finishes.
    /// </summary>
    public bool loadingDone = false;

    private void Awake() {
        // The first instance keeps itself across loads; a later copy in a newly loaded scene
        // destroys its own object.
        if(loadingEffect == null){
            loadingEffect = this;
            DontDestroyOnLoad(gameObject);
        }
        else if(loadingEffect != this){
            Destroy(gameObject);
        }
    }

    public void RunLoadingEffect(string scene)
    {

        StartCoroutine(FadeImage(scene));
    }

    public void Die1()
    {
        StartCoroutine(Die1work());
    }
    public void Die2()
    {
        StartCoroutine(Die2work());
    }

    public void End()
    {
        StartCoroutine(Endwork());
    }

    /// <summary>
    /// Shows final1 for six seconds, swaps to final2 for six more, then sets Data's endgame flag.
    /// </summary>
    IEnumerator Endwork()
    {
        final1.SetActive(true);
        Debug.Log(1);
        yield return new WaitForSeconds(6);
        final1.SetActive(false);
        final2.SetActive(true);
        Debug.Log(2);
        yield return new WaitForSeconds(6);
        Data.Instance().endgame = true;
    }

    IEnumerator Die1work()
    {
        // Loops until alpha passes 1: starting at 0 that takes 34 steps (alpha about 1.02),
        // roughly a second plus frame time.
        while(blackImage.color.a<=1)
        {
            
            Color color = blackImage.color;
            color.a += 0.03f;
            blackImage.color = color;

            yield return new WaitForSeconds(0.03f);
        }

        while(Die.color.a<=1)
        {
            Color color = Die.color;
            color.a += 0.03f;
            Die.color = color;
            yield return new WaitForSeconds(0.03f);
        }
        // The player is moved to Data's respawnpos only while both the black image and the Die
        // text are fully shown.
        loadingDone = true;
        yield return new WaitForSeconds(0.03f);
        player.transform.position = Data.Instance().respawnpos;

        // Fade-outs stop once alpha drops under 0.01, reversing the same 0.03 steps.
        while(Die.color.a>=0.01)
        {
            Color color = Die.color;
            color.a -= 0.03f;
            Die.color = color;
            yield return new WaitForSeconds(0.03f);
        }

        while(blackImage.color.a>=0.01)
        {
            
            Color color = blackImage.color;
            color.a -= 0.03f;
            blackImage.color = color;
            
            yield return new WaitForSeconds(0.03f);
        }
        yield return new WaitForSeconds(0.03f);
        loadingDone = false;
    }

    IEnumerator Die2work()
    {
        while(blackImage.color.a<=1)
        {
            
            Color color = blackImage.color;
            color.a += 0.03f;
            blackImage.color = color;

            yield return new WaitForSeconds(0.03f);
        }

        while(Die.color.a<=1)
        {
            
            Color color = Die.color;
            color.a += 0.03f;
            Die.color = color;
            // andesenword receives Die's whole Color, so it takes Die's RGB as well as its alpha
            // and fades in lockstep with it.
            andesenword.color = color;
            
            yield return new WaitForSeconds(0.03f);
        }
        loadingDone = true;
        // Holds the dark screen for 0.7 seconds before the respawn, longer than the 0.03 in
        // Die1work.
        yield return new WaitForSeconds(0.7f);
        player.transform.position = Data.Instance().respawnpos;

        while(Die.color.a>=0.01)
        {
            Color color = Die.color;
            color.a -= 0.03f;
            Die.color = color;
            andesenword.color = color;

            yield return new WaitForSeconds(0.03f);
            
        }

        while(blackImage.color.a>=0.01)
        {
            
            Color color = blackImage.color;
            color.a -= 0.03f;
            blackImage.color = color;

            
            
            yield return new WaitForSeconds(0.03f);
        }
        loadingDone = false;
    }

    IEnumerator FadeImage(string scene)
    {
        Audio.EndAudio(null,true);

        while(blackImage.color.a<=1)
        {
            
            Color color = blackImage.color;
            color.a += 0.03f;
            blackImage.color = color;

            yield return new WaitForSeconds(0.03f);
        }
        loadingDone = true;
        // The load is issued only after the screen is black; SceneManager.LoadScene finishes it on
        // a later frame, not at this line.
        SceneManager.LoadScene(scene);
        Game game = GameObject.Find("Game").GetComponent<Game>();
        // Per-scene setup on entry: Game2 turns off both player lights, seaworld shows sea, and
        // city hides sea and ice and shows both backgrounds.
        switch(scene)
        {
            case "Game2":
            player.Light1.SetActive(false);
            player.Light2.SetActive(false);
            break ;
            case "seaworld":
            game.sea.SetActive(true);
            break;
            case "city":
            game.sea.SetActive(false);
            game.ice.SetActive(false);
            game.bg1.SetActive(true);
            game.bg2.SetActive(true);
            break;
        }
        
        yield return new WaitForSeconds(0.7f);
        // The player is placed at the origin between two 0.7 second waits while the screen is
        // still dark, and placed there again after the fade-out if it has moved.
        player.transform.position = new Vector3 (0,0,0);
        yield return new WaitForSeconds(0.7f);
        
        while(blackImage.color.a>=0.01)
        {
            Color color = blackImage.color;
            color.a -= 0.03f;
            blackImage.color = color;

            
            
            yield return new WaitForSeconds(0.03f);
        }
        loadingDone = false;
        if(player.transform.position != new Vector3 (0,0,0))
        {
            player.transform.position = new Vector3(0,0,0);
        }
        // The entry script for each scene runs only after the screen is visible again; seaworld
        // also sets the camera's vertical damping to 10.
        switch(scene)
        {
            case "Game2":
                Script.Run("Scripts/startdown");
            break;
            case "seaworld":
                 cv.GetCinemachineComponent<CinemachineTransposer>().m_YDamping = 10;
                Script.Run("Scripts/startseaworld");
                break;
            case "city":
                Script.Run("Scripts/startcityworld");
                break;
        }
        
    }
   
}
