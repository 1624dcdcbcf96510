/*
 * Runs the scene flow and an on-screen clock. Each frame, Update writes a zero-padded date and
 * time into five Text fields, shifted per scene, then reads keys. H sets a door request that
 * FixedUpdate turns into ChangeScene only when the player reports standing at a door. ChangeScene
 * hands the next scene to LoadingEffectScript, which fades the screen and loads it. Once
 * Data.Instance().getandesen is set, T swaps directly between paired scenes with no fade, and
 * Signal.ACTIONPAUSE stops key handling but not the clock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;
using UnityEngine.UI;
using UnityEngine.Events;



public class Game : MonoBehaviour
{

    [SerializeField]
    private Vector3 splayerSpeed = new Vector3 (0, 0, 0);

    public SwordManScript player;

    /// <summary>
    /// Scene loaded once by Start; set in the Inspector, defaulting to "Game".
    /// </summary>
    public string startscene = "Game";
    public LoadingEffectScript LoadingEffect;

    private bool turn = true;

    /// <summary>
    /// Set by the H key in Update and cleared at the end of every FixedUpdate, so a press only
    /// counts for the next physics step.
    /// </summary>
    private bool wantgetintodoor = false;

    public GameObject camera;

    public GameObject CM;

    public GameObject bg1;
    public GameObject bg2;

    public GameObject sea;

    public GameObject ice;

    public CinemachineVirtualCamera cv;

    public Button exit;

    public Text Year;
    public Text Month;
    public Text Day;
    public Text Hour;
    public Text Minute;
    /// <summary>
    /// Lets the starticeworld script run only the first time T moves from seaworld to iceworld.
    /// </summary>
    private bool showiceworld = false;
    private bool startgame = false;
    
    // Start is called before the first frame update
    void Start()
    {
        // startgame begins false, so the first Start loads startscene and runs the games0 script,
        // then marks this as done.
        if(!startgame)
        {
            SceneManager.LoadScene(startscene);
            Script.Run("Scripts/games0");
            startgame = true;
        }
        // The exit button quits the application through EndGame.
        exit.onClick.AddListener(EndGame);
    }

    public void StartGame()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        // Each field is padded to two digits by hand, so hour 7 becomes "07" while 14 stays "14";
        // minute, month and day are handled the same way.
        string hour;
        if(System.DateTime.Now.Hour<10){
            hour = "0" + System.DateTime.Now.Hour;
        }
        else{
            hour = System.DateTime.Now.Hour.ToString();
        }
        string minute;
        if(System.DateTime.Now.Minute<10){
            minute = "0" + System.DateTime.Now.Minute;
        }
        else{
            minute = System.DateTime.Now.Minute.ToString();
        }

        // The displayed year is the real year plus 30; some scenes subtract from it below, so
        // Game0 and seaworld show the real year plus 20 and Game3 shows plus 29.
        int year = System.DateTime.Now.Year + 30;
        string month;
        if(System.DateTime.Now.Month < 10)
        {
            month = "0" + System.DateTime.Now.Month;
        }
        else
        {
            month = System.DateTime.Now.Month.ToString();
        }
        string day;
        if(System.DateTime.Now.Day < 10)
        {
            day = "0" + System.DateTime.Now.Day;
        }
        else
        {
            day = System.DateTime.Now.Day.ToString();
        }


        // Start shows all zeros and city shows question marks; a scene name not listed here leaves
        // the texts as they were on the last frame.
        Scene currentScene = SceneManager.GetActiveScene();
        switch(currentScene.name)
        {
            case "Start":
                Year.text = "0000";
                Month.text = "/00/";
                Day.text = "00";
                Hour.text = "00:";
                Minute.text = "00";
                break;
            case "Game":
                Year.text = year.ToString();
                Month.text = "/"+month+"/";
                Day.text = day+"";
                Hour.text = hour+":";
                Minute.text = minute+"";
                break;
            case "Game0":
                Year.text = (year-10).ToString();
                Month.text = "/"+month+"/";
                Day.text = day+"";
                Hour.text = hour+":";
                Minute.text = minute+"";
                break;
            case "Game2":
                Year.text = year.ToString();
                Month.text = "/"+month+"/";
                Day.text = day+"";
                Hour.text = hour+":";
                Minute.text = minute+"";
                break;
            case "Game3":
                Year.text = (year-1).ToString();
                Month.text = "/"+month+"/";
                Day.text = day+"";
                Hour.text = hour+":";
                Minute.text = minute+"";
                break;
            case "iceworld":
                Year.text = (year).ToString();
                Month.text = "/"+month+"/";
                Day.text = day+"";
                Hour.text = hour+":";
                Minute.text = minute+"";
                break;
            case "seaworld":
                 Year.text = (year-10).ToString();
                Month.text = "/"+month+"/";
                Day.text = day+"";
                Hour.text = hour+":";
                Minute.text = minute+"";
                break;
            case "city":
                 Year.text = ("????");
                Month.text = "/??/";
                Day.text = "??";
                Hour.text = "??:";
                Minute.text = "??";
                break;
        }
        // The clock above is still refreshed while paused; only key handling stops.
        if(Signal.ACTIONPAUSE)
        {
            return ;
        }

        if(Input.GetKeyDown(KeyCode.H))
        {
            wantgetintodoor = true;
        }

        // T needs the getandesen flag that SwordManScript.Getwp sets; each press plays the tp
        // sound before the swap.
        if(Input.GetKeyDown(KeyCode.T) && Data.Instance().getandesen)
        {
            Debug.Log("change");
            Audio.StartAudio("Audio/tp",false,false);
            Scene currentscene = SceneManager.GetActiveScene();
            // From Start, T goes to Game0 through the fade; Start has no case in the switch below,
            // so nothing else happens.
            if(currentscene.name == "Start")
            {
                LoadingEffect.RunLoadingEffect("Game0");
            }
            // Swaps are symmetric pairs: Game and Game0, Game2 and Game3, iceworld and seaworld,
            // each loaded directly with no fade.
            switch(currentscene.name)
            {
                case "Game":
                    SceneManager.LoadScene("Game0");
                    break;
                case "Game0":
                    SceneManager.LoadScene("Game");
                    break;
                case "Game2":
                    SceneManager.LoadScene("Game3");
                    break;
                case "Game3":
                    SceneManager.LoadScene("Game2");
                    break;
                // The ice and sea objects are toggled to match the world being entered.
                case "iceworld":
                    ice.SetActive(false);
                    SceneManager.LoadScene("seaworld");
                    sea.SetActive(true);
                    break;
                case "seaworld":
                    sea.SetActive(false);
                    SceneManager.LoadScene("iceworld");
                    ice.SetActive(true);
                    // Only the first seaworld-to-iceworld swap runs starticeworld.
                    if(showiceworld == false)
                    {
                        showiceworld = true;
                        Script.Run("Scripts/starticeworld");
                    }
                    break;
            }
        }

    }

    void FixedUpdate()
    {
        if(Signal.ACTIONPAUSE)
        {
            return ;
        }
        // gettodoor comes from SwordManScript's ray checks; it and the H press must both hold in
        // the same physics step.
        if(player.gettodoor && wantgetintodoor == true)
        {
            ChangeScene();
        }
        wantgetintodoor = false;
    }

    public void EndGame()
    {
        Application.Quit();
    }

    public void ChangeScene()
    {
        Scene currentscene = SceneManager.GetActiveScene();
        // The respawn position is reset to the origin before every scene change;
        // LoadingEffectScript's death sequences later read it.
        Data.Instance().respawnpos = new Vector3 (0,0,0);
        if(currentscene.name == "Start")
        {
            LoadingEffect.RunLoadingEffect("Game0");
        }
        // Forward progression: Game or Game0 leads to Game2, Game2 or Game3 to seaworld, and
        // iceworld or seaworld to city; unlisted names, city included, do nothing.
        switch(currentscene.name)
        {
            case "Game":
                LoadingEffect.RunLoadingEffect("Game2");
                break;
            case "Game0":
                LoadingEffect.RunLoadingEffect("Game2");
                break;
            case "Game2":
                LoadingEffect.RunLoadingEffect("seaworld");
                break;
            case "Game3":
                LoadingEffect.RunLoadingEffect("seaworld");
                break;
            case "iceworld":
                LoadingEffect.RunLoadingEffect("city");
                break;
            case "seaworld":
                LoadingEffect.RunLoadingEffect("city");
                break;
        }
    }
}
