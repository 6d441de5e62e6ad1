using UnityEngine;
using System.Collections;

/// <summary>
/// On the splash screen: copies the movies that ShowVideo and ShowVideoInGame play from streaming
/// assets to persistent storage (those already there are kept), then tells the splash screen.
/// </summary>
public class PELDADOR_LoadingScreenVideo : MonoBehaviour
{
	public SplashScreen splashScreen;

	private string[] movieNames = { "GameIntroSplash.mp4", "PeocharHeliCutScene.mp4", "PeocharRawCutScene.mp4" };

	public void StartCopying()
	{
		StartCoroutine(CopyMovies());
	}

	IEnumerator CopyMovies()
	{
		foreach (string movieName in movieNames)
		{
			if (PELDADOR_LoadingScreen.doesFileExist(movieName))
				continue;

			// Android keeps streaming assets inside the package, readable only through WWW.
			string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, movieName);
			if (filePath.Contains("://"))
			{
				WWW www = new WWW(filePath);
				yield return www;
				System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + movieName, www.bytes);
			}
			else
			{
				System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + movieName, System.IO.File.ReadAllBytes(filePath));
			}
			Debug.Log("Copied = " + movieName);
		}
		splashScreen.VideoCopyComplete();
	}
}
