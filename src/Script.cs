using UnityEngine;

public class Script : MonoBehaviour
{
    public static void Run(string path)
    {
        // when isFinish is false, Return
        if(Parser.IsFinish == false)
        {
            Debug.Log("ERROR: Another Script Is Running!");
            return;
        }

        // load script
        Parser.Load(path);
    }

    // Stop Script
    public static void Stop()
    {
        // when IsFinish is false, End It
        if (Parser.IsFinish == false)
        {
            Parser.IsFinish = true;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        CanvasManager.Init();
    }

    // Update is called once per frame
    void Update()
    {
        // Run Parser Unless Parser.IsFinish Is True
        if (Parser.IsFinish == false)
        {
            Parser.Run();
        }
    }
}
