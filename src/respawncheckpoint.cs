/*
 * When a collider named sword_man enters this trigger, this object's position becomes
 * Data.Instance().respawnpos; the last checkpoint touched wins.
 */
using UnityEngine;

public class respawncheckpoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.name == "sword_man") {
            Data.Instance().respawnpos = transform.position;
        }
    }
}
