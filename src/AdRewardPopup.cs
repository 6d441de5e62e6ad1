using UnityEngine;

/// <summary>
/// The popup that offers a reward for watching an ad. It sits on the popup panel itself; the medal
/// inside it, when its appear animation ends (StartMedalFlyAway), has the popup play its claim
/// animation.
/// </summary>
public class AdRewardPopup : MonoBehaviour
{
	public Animator claimAnimator;

	public void HidePopup()
	{
		gameObject.SetActive(false);
	}

	public void PlayClaimAnimation()
	{
		claimAnimator.SetTrigger("Claim");
	}
}
