/*
 * On leaving its animator state, sets the state parameter to 115.
 */
using UnityEngine;

public class AnimateShootDown : StateMachineBehaviour
{
  override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
     animator.SetInteger("state", 115);
  }
}
