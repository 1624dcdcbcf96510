using UnityEngine;

public class swordtrigger : MonoBehaviour
{
    private GameObject root;

    private Animator _animator;
    [SerializeField]
    private int damage = 1;
    // Start is called before the first frame update
    void Start()
    {
        root = gameObject.transform.root.gameObject;
        Debug.Log(root);
        _animator = root.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        DragonScript dragon = col.GetComponent<DragonScript>();
        if(dragon != null && _animator.GetBool("CanAttack") == false)
        {
            dragon.hurt(damage);
        }
    }
}
