/*
 * Restores the animator's CanAttack flag when the attached state exits.
 */
using UnityEngine;

public class setcanattack : StateMachineBehaviour
{   
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("CanAttack",true);
    }
}
