/*
 * Dragon enemy that fires a fireball in its facing direction every shoottimer seconds. hurt lowers
 * its health and plays the hurt and die animations. It destroys itself once the animator's isEnd
 * flag is set, and its timer and firing halt while the action pause signal is set.
 */
using UnityEngine;

public class DragonScript : MonoBehaviour
{
    public int maxhealth=5;
    Animator _animator;
    int health;
    Rigidbody2D _rigidbody2D;
    public Vector2 _lookDirection = new Vector2(1, 0);
    public GameObject projectilePrefab;
    public GameObject shootpos;

    public float shoottimer=1;
    float timer;
    
    private void Awake() {
        health=maxhealth;
    }
    void Start()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        // Only an x of exactly -1 mirrors the sprite; any other value keeps the default facing.
        if(_lookDirection.x == -1)
        {
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
        timer=shoottimer;
    }

    
    void die()
    {
        _animator.Play("die");
    }

    
    
    public void hurt(int damage)
    {
        // Hits after death are ignored, so die plays once; with 5 health, hurt(3) twice leaves -1
        // and triggers die on the second hit.
        if(health <= 0)
        {
            return;
        }
        _animator.Play("hurt");
        health -= damage;
        if(health <= 0)
        {
            die();
        }
        
    }
    void FixedUpdate()
    {
        if(Signal.ACTIONPAUSE)
        {
            return;
        }
        if(_animator.GetBool("isEnd"))
        {
            Destroy(gameObject);
        }
        timer-=Time.deltaTime;
        if(timer<=0)
        {
            LauchProjectile();
            timer=shoottimer;
        }

    }

    void LauchProjectile()
    {
        _animator.Play("attack");
        
        GameObject projectileObject=Instantiate(projectilePrefab, shootpos.transform.position, Quaternion.identity);
        FireBall projectiles = projectileObject.GetComponent<FireBall>();
        projectiles.Lauch(_lookDirection, 3);
    }
}
