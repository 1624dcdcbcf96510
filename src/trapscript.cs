using UnityEngine;

public class trapscript : MonoBehaviour
{
    public TrapType traptype = TrapType.normal;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name == "sword_man")
        {
            SwordManScript player = collision.GetComponent<SwordManScript>();
            if(player!=null)
            {
                player.ChangeHealth(-1,traptype);
            }
        }
    }

}
