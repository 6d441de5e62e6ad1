using UnityEngine;

/// <summary>
/// Animator state behaviour that flags an active transition and, on exit, advances the "state"
/// parameter from 10 to 11 or from 20 to 21.
/// </summary>
public class GunnerTransitionComplete : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// "inTransition" stays true while this state is being evaluated.
		animator.SetBool ("inTransition", true);
    }


	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

		animator.SetBool ("inTransition", false);
		// Any state value other than 10 or 20 is left unchanged.
		if (animator.GetInteger ("state") == 10) {
			animator.SetInteger("state",11);
		}
		else if (animator.GetInteger ("state") == 20) {
			animator.SetInteger ("state", 21);
		}

    }
}
