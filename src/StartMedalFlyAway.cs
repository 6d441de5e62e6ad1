/*
 * On leaving this animator state, starts the claim animation of the AdRewardPopup on the animated
 * object's parent.
 */
using UnityEngine;

public class StartMedalFlyAway : StateMachineBehaviour {
	
	 public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.transform.parent.gameObject.GetComponent<AdRewardPopup>().PlayClaimAnimation();
	}
}
