using UnityEngine;

/// <summary>
/// On leaving its animator state, sets the state parameter to 125.
/// </summary>
public class AnimateShootUp : StateMachineBehaviour
{
  override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
     animator.SetInteger("state", 125);
  }
}
