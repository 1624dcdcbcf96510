/*
 * Runs the dialog script "Scripts/" + dialogname once, the first time a collider named sword_man
 * enters this trigger; an empty dialogname disables it.
 */
using UnityEngine;

public class eventscript : MonoBehaviour
{
    public string dialogname = "";
    private bool runover = false;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.name == "sword_man") {
            if (!runover && dialogname != "")
            {
                // runover is set before Run, so another entry during the dialog does not start it
                // again.
                runover = true;
                Script.Run("Scripts/" + dialogname);
            }
        }
    }
}
