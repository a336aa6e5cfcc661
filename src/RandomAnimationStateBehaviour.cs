/*
 * When its animator state is entered, sets the named integer parameter to a random value from 0 to
 * count - 1, since the max is exclusive. On exit, it clears the Attack and Revive bools.
 */
using UnityEngine;
public class RandomAnimationStateBehaviour : StateMachineBehaviour
{
    public string parameter;
    public int count;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.SetInteger(parameter, Random.Range(0, count));
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Attack", false);
        animator.SetBool("Revive", false);
    }
}
