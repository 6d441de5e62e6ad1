/*
 * Animator state behaviour whose state-exit callback has an empty body, so leaving the state
 * triggers nothing.
 */
using UnityEngine;

public class IntroAnimationEnd : StateMachineBehaviour
{
   public GameObject sequentialObjectsToLoad;

   override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {

   }
}
