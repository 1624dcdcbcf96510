/*
 * Projectile started by Lauch, which sets its velocity and mirrors it toward the direction. It
 * passes through objects named Dragon or event and destroys itself on any other collision or
 * trigger. Touching sword_man also costs that object one health through ChangeHealth.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    Rigidbody2D _rigidbody2D;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Lauch(Vector2 direction, float speed)
    {
        // Scaling x by direction.x mirrors the sprite for a leftward shot; a (1,0) direction at
        // speed 3 gives a velocity of (3,0).
        transform.localScale = new Vector3(direction.x, 1, 1);
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _rigidbody2D.velocity = direction * speed;
    }
    //Destroy game obejct when hitting something;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //caust no effect to the enemies
        if (collision.gameObject.name == "Dragon" || collision.gameObject.name == "event")
        {
            return;
        }
        Destroy(gameObject);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Dragon" || collision.gameObject.name == "event")
        {
            return;
        }
        if(collision.gameObject.name == "sword_man")
        {
            SwordManScript swordmanscripr = collision.GetComponent<SwordManScript>();
            if(swordmanscripr != null)
            {
                swordmanscripr.ChangeHealth(-1,TrapType.normal);
            }
        }
        Destroy(gameObject);
    }
}
