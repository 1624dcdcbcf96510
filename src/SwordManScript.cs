/*
 * Controls the player's 2D body. Update reads axes and keys into fields, and FixedUpdate runs ray
 * checks, fires one-time scripts, applies horizontal velocity with a fall-speed cap, and jumps.
 * Ray hits set gettodoor, which Game reads for door transitions, and seeandesen, which together
 * with the R key calls Getwp to equip gear and set Data's getandesen flag. Traps call
 * ChangeHealth, and a death starts Respawn, which hands the screen sequence to
 * LoadingEffectScript. Signal.ACTIONPAUSE freezes the body in Idle in both loops.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class SwordManScript : MonoBehaviour
{
    /// <summary>
    /// 移动参数
    /// </summary>
    [Header("移动参数")]
    public float speed = 5;
    private Vector2 _lookDirection = Vector2.right;
    [SerializeField]
    public GameObject weapon;
    [SerializeField]
    private GameObject light;
    public LoadingEffectScript LoadingEffect;
    /// <summary>
    /// Weapon visibility state, toggled by Q; an attack also requires it to be true.
    /// </summary>
    private bool _changbool=true;
    public float maxyspeed = 6;
    public int maxhealth = 1;
    public float jumpForce = 600;
    public LayerMask groundLayer;
    public LayerMask doorLayer;
    public LayerMask andesenLayer;

    private Rigidbody2D _rigidbody2D;
    private Animator _animator;
    private Vector2 _currentInput;
    /// <summary>
    /// Light state, toggled by E; it only reaches the light objects once dian is true.
    /// </summary>
    private bool _changelight;

    private float _x;
    private bool isOnGround;
    private bool jumpPress;
    private float _y;
    /// <summary>
    /// Allows one jump: it is reset to 1 whenever the ground ray hits, so a jump works from the
    /// ground, or once in the air after leaving the ground without jumping.
    /// </summary>
    private int jumpCount = 1;
    /// <summary>
    /// Cleared on the first door contact, so the door script runs once per object lifetime.
    /// </summary>
    private bool doorsign = true;

    private int health;
    public GameObject respawn;

    public bool gettodoor = false;
    private bool seeandesen = false;

    private bool wanttogetwp =false;

    private bool showandesen = false;

    public GameObject Weapon;
    public GameObject Shield;
    public GameObject HatHelmet;
    public GameObject Light1;
    public GameObject Light2;
    public GameObject tishiui;
    /// <summary>
    /// Set by Getwp; until then E changes no lights.
    /// </summary>
    private bool dian = false;
    private bool Walldie = false;
    
    protected void Filp(bool bLeft)
    {
        // Facing left uses scale x 1 and facing right uses -1; an input of exactly 0 in FilpChange
        // keeps the current facing.
        transform.localScale = new Vector3(bLeft ? 1 : -1, 1, 1);
    }

    private void Start()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        health = maxhealth;
    }


    private void ChangeWeapon(bool changebool)
    {
        weapon.SetActive(changebool);
        
    }

    private void ChangeLight(bool changelight)
    {
        if(dian == true){
            light.SetActive(changelight);
            Light1.SetActive(changelight);
        }
        
    }

    public void FilpChange(float x)
    {
        if(x < 0)
        {
            Filp(true); 
        }
        if(x >0)
        {
            Filp(false); 
        }
    }

    public void Die()
    {
        _animator.SetBool("Isdead",true);
        Audio.StartAudio("Audio/die",false,false);
        
    }

    private void Update()
    {
        if (Signal.ACTIONPAUSE)
        {
            _rigidbody2D.velocity = Vector2.zero;
            _animator.SetFloat("speed", 0);
            _animator.Play("Idle");
            return ;
        }
        // Presses are only recorded while a jump remains; Jump consumes the flag in FixedUpdate.
        if(Input.GetButtonDown("Jump") && jumpCount>0)
        {
            jumpPress = true;
        }
        _x  = Input.GetAxis("Horizontal");
        _y = Input.GetAxis("Vertical");
        FilpChange(_x);
        // CanAttack is set false here and setcanattack restores it when the attack state exits, so
        // a new click is ignored mid-swing.
        if(Input.GetKeyDown(KeyCode.Mouse0) && _changbool==true && _animator.GetBool("CanAttack")==true)
        {
            _animator.SetBool("CanAttack",false);
            _animator.Play("Attack");
        }

        if(Input.GetKeyDown(KeyCode.R))
        {
            wanttogetwp = true;
        }

        if(Input.GetKeyDown(KeyCode.Q))
        {
            _changbool =! _changbool;
            ChangeWeapon(_changbool);
        }
        if(Input.GetKeyDown(KeyCode.E))
        {
            _changelight =! _changelight;
            ChangeLight(_changelight);
        }
        Vector2 move = new Vector2(_x, _y);
        // The look direction keeps its last non-zero value when input stops.
        if (!Mathf.Approximately(move.x, 0.0f) || !Mathf.Approximately(move.y, 0.0f))
        {
            _lookDirection.Set(move.x, move.y);
            _lookDirection.Normalize();
        }
        _animator.SetFloat("speed", move.magnitude); 
        _currentInput =move;
    }

    void FixedUpdate()
    {
        if (Signal.ACTIONPAUSE)
        {
            _rigidbody2D.velocity = Vector2.zero;
            _animator.SetFloat("speed", 0);
            _animator.Play("Idle");
            return ;
        }
        PhysicsCheck();
        if(gettodoor && doorsign == true)
        {
            doorsign = false;
            Script.Run("Scripts/door");
        }
        // The andesen script runs once, the first time the andesen ray hits.
        if(seeandesen == true && showandesen == false)
        {
            showandesen = true;
            Script.Run("Scripts/andesen");
        }
        // R only counts during the physics step after its press, because wanttogetwp is cleared at
        // the end of every FixedUpdate.
        if(wanttogetwp && seeandesen)
        {
            seeandesen = false;
            Getwp();

        }
        // Horizontal velocity is replaced each step: with speed 5 and an axis value of 0.5 it is
        // 2.5. A fall faster than maxyspeed, 6 by default, is clamped to -6.
        _rigidbody2D.velocity = new Vector2(_currentInput.x * speed,_rigidbody2D.velocity.y);
        if(_rigidbody2D.velocity.y < -maxyspeed)
        {
            _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x,-maxyspeed);
        }
        Jump();
        wanttogetwp = false;
    }

    RaycastHit2D Raycast(Vector2 offset,Vector2 rayDiraction,float length,LayerMask layer)
    {
        Vector2 pos = transform.position;

        return Physics2D.Raycast(pos + offset, rayDiraction, length, layer);
    }

    void Jump()
    {
        if(isOnGround == true)
        {
            jumpCount = 1;
        }
        // The ground case and the air case both use jumpForce and spend the single jump.
        if(jumpPress == true && isOnGround == true)
        {
            _rigidbody2D.AddForce(new Vector2(0,jumpForce));
            jumpCount--;
            jumpPress = false;
        }
        else if(jumpPress == true && jumpCount>0 && isOnGround == false)
        {
            _rigidbody2D.AddForce(new Vector2(0,jumpForce));
            jumpCount--;
            jumpPress = false;
        }
    }


    void PhysicsCheck()
    {
        // The ground ray starts 0.4 below the pivot and reaches 0.05 further down.
        if(Raycast(new Vector2(0,-0.4f),Vector2.down,0.05f,groundLayer))
        {
            isOnGround = true;
        }
        else{
            isOnGround = false;
        }

        // The door check casts 0.2 units to both sides from 0.1 below the pivot; the andesen check
        // below uses the same origin with 2 units.
        if((Raycast(new Vector2(0,-0.1f),Vector2.left,0.2f,doorLayer) || Raycast(new Vector2(0,-0.1f),Vector2.right,0.2f,doorLayer)) == true)
        {
            gettodoor = true;
        }
        else
        {
            gettodoor = false;
        }
        if((Raycast(new Vector2(0,-0.1f),Vector2.left,2f,andesenLayer) || Raycast(new Vector2(0,-0.1f),Vector2.right,2f,andesenLayer)) == true)
        {
            seeandesen = true;
        }
        else
        {
            seeandesen = false;
        }
    }


    /// <summary>
    /// Shows the helmet, weapon, shield and the tishiui object, unlocks T swaps in Game and lets E
    /// drive the lights.
    /// </summary>
    private void Getwp()
    {

        HatHelmet.SetActive(true);
        Weapon.SetActive(true);
        Shield.SetActive(true);
        tishiui.SetActive(true);
        Data.Instance().getandesen = true;
        dian = true;
    }


    public void ChangeHealth(int value,TrapType type)
    {

        // With the default maxhealth of 1 and traps passing -1, one hit brings health to 0; health
        // is refilled to maxhealth before the death is handled.
        health += value;
        Debug.Log(health);
        if(health <=0)
        {
            health = maxhealth;
            Die();
            StartCoroutine(Respawn(type));
        }
        
    }

    private IEnumerator Respawn(TrapType type)
    {
        yield return new WaitForSeconds(0.1f);
        _animator.SetBool("Isdead",false);
        // After 0.1 seconds the dead flag is cleared; then TrapType.normal leads to Die1 and any
        // other type to Die2.
        if(type == TrapType.normal)
        LoadingEffect.Die1();
        else
        LoadingEffect.Die2();
    }
}
