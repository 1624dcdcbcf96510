/*
 * Sets the animator's isEnd flag when the attached state exits.
 */
using UnityEngine;

public class setisendtrue : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("isEnd",true);
    }
}
