/*
 * Logs an app-launch event on start, starts copying the loading video when asked, and loads the
 * video scene 0.1 seconds after the copy reports completion.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public PELDADOR_LoadingScreenVideo loadVideoObject;

	private void Start()
	{
		AnalyticsManager.GetInstance.AppLaunchedWithBundleCode();
	}

	public void StartVideoLoadingFromStreamingAssets()
	{
		loadVideoObject.StartCopying();
	}

	public void VideoCopyComplete()
	{
		Invoke("PlayVideo", 0.1f);
	}

	public void FadeOut()
	{
		GetComponent<Animator>().SetTrigger("fadeout");
	}

	public void PlayVideo()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("VideoScene");
	}
}
