using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ads of the game, on the managers prefab: Unity Ads videos ("video" skippable, "rewardedVideo"
/// rewarded) and the AdMob banner and interstitial. A rewarded ad that plays to its end credits the
/// reward it was shown for.
/// </summary>
public class AdsManagerRG : MonoBehaviour
{
	private static AdsManagerRG instance = null;

	public static AdsManagerRG Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// There is no AdMob SDK in this build, so there is no banner to show or hide.
	/// </summary>
	public void AdmobShowBanner()
	{
	}

	public void AdmobHideBanner()
	{
	}

	/// <summary>
	/// With no AdMob SDK in this build, the interstitial is Unity Ads' skippable "video".
	/// </summary>
	public void AdmobShowForceInterstitial()
	{
		if (UnityAdAvailable("video"))
			UnityShowAd("video");
	}

	public bool UnityAdAvailable(string placement)
	{
		return Advertisement.IsReady(placement);
	}

	public void UnityShowAd(string placement)
	{
		Advertisement.Show(placement);
	}

	public bool UnityRewardedAdAvailable(string placement)
	{
		return Advertisement.IsReady(placement);
	}

	public void UnityShowRewardedAd(GameState.AdRewardType rewardType, string placement, int amount, System.Action onFinished = null)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = result => HandleRewardedAdResult(result, rewardType, amount, onFinished);
		Advertisement.Show(placement, options);
	}

	/// <summary>
	/// Only an ad watched to the end pays, and only then does onFinished (a caller's own reward,
	/// e.g. the gift box) run. A skipped or failed ad, and AdRewardType.none, credit nothing.
	/// </summary>
	private void HandleRewardedAdResult(ShowResult result, GameState.AdRewardType rewardType, int amount, System.Action onFinished)
	{
		if (result != ShowResult.Finished)
		{
			return;
		}
		if (onFinished != null)
		{
			onFinished();
		}

		switch (rewardType)
		{
		case GameState.AdRewardType.low_currency_cash:
			GameStatisticsManager.Instance.IncrementCash(amount);
			break;
		case GameState.AdRewardType.low_currency_medals:
			GameStatisticsManager.Instance.IncrementMedals(amount);
			break;
		}
	}
}
