/*
 * Sets the suicideAttackActive flag to true when the animator leaves this state.
 */
using UnityEngine;

public class SuicideAttackActive : StateMachineBehaviour
{
  override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
     animator.SetBool("suicideAttackActive", true);
  }
}
