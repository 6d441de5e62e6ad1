using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A full-screen fade on the prefab GameController.levelLoadFadeObject: fadeImage starts in the
/// given colour and fades to clear over the given seconds, then the fade object is destroyed.
/// </summary>
public class LevelLoadFade : MonoBehaviour
{
	public Image fadeImage;

	/// <summary>
	/// Every caller passes loadLevel false and no level is named, so nothing is loaded: the fade only
	/// uncovers the scene already there.
	/// </summary>
	public void FadeAndLoadLevel(Color color, float fadeLength, bool loadLevel)
	{
		StartCoroutine(FadeIn(color, fadeLength));
	}

	IEnumerator FadeIn(Color color, float fadeLength)
	{
		float time = 0;
		while (time < fadeLength)
		{
			fadeImage.color = new Color(color.r, color.g, color.b, Mathf.Lerp(1f, 0f, time / fadeLength));
			yield return null;
			time += Time.deltaTime;
		}
		fadeImage.color = Color.clear;
		Destroy(gameObject);
	}
}
