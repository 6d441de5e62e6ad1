/*
 * Plays the intro movie full screen from persistent storage, then shows the loading UI and opens
 * the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ShowVideo : MonoBehaviour
{
    public GameObject loaderPanel;
    public GameObject loadingImage;
    public string movieName = "GameIntroSplash.mp4";
    public string sceneName = "Menu 1";

    void Start()
    {
        StartCoroutine("PlayVideoFromStorage");
    }

    IEnumerator PlayVideoFromStorage()
    {

        FullScreenMovieControlMode mode = FullScreenMovieControlMode.Hidden;

        // The first viewing hides controls, so it can't be skipped, and later viewings let any
        // input cancel it.
        int alreadySeen = PlayerPrefs.GetInt("AlreadySeenSplashVideo", 0);

        if (alreadySeen == 0)
        {
            mode = FullScreenMovieControlMode.Hidden;
        }
        else
        {
            mode = FullScreenMovieControlMode.CancelOnInput;
        }

        // The flag is saved before playback, so a first viewing that gets interrupted still counts
        // as seen.
        PlayerPrefs.SetInt("AlreadySeenSplashVideo", 1);
        PlayerPrefs.Save();

        movieName = "GameIntroSplash.mp4";


        Handheld.PlayFullScreenMovie("file://" + Application.persistentDataPath + "/" + movieName, Color.black, mode);

        // Full-screen playback pauses Unity on mobile, so this wait runs after the movie ends.
        yield return new WaitForSeconds(1.0f);

        LoadMenuScene();
    }

    public void LoadMenuScene()
    {
        if (this.loadingImage) {
            loadingImage.SetActive (true);
        }
        if (this.loaderPanel) {
            loaderPanel.SetActive (true);
        }
        SceneManager.LoadScene(sceneName);
    }
}
