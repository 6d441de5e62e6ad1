/*
 * When the animator leaves this state, the upgrade animation stops on the shop manager that sits
 * on the GUI manager's object.
 */
using UnityEngine;

public class PreviewGlowAnimation : StateMachineBehaviour
{

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		GUIManager.Instance.gameObject.GetComponent<ShopManagerNew>().StopUpgradeAnimation();
    }
}
