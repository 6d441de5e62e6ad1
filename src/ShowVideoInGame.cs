/*
 * After a quarter-second delay, plays a full-screen cutscene from persistent storage for missions
 * k_Peochar_M1 and k_Peochar_M4. It then shows a random loading image and loads the current
 * mission's scene. A PlayerPrefs flag keyed by "AlreadySeen" plus the scene name makes the first
 * viewing uncancellable and later viewings cancellable by input. Any other mission skips the video
 * and loads the scene directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class ShowVideoInGame : MonoBehaviour
{
	public List<GameObject> loadingImages = new List<GameObject>();
    public string movieName = "PeocharHeliCutScene.mp4";

    void Start()
    {
        StartCoroutine("PlayVideoFromStorage");

    }

    IEnumerator PlayVideoFromStorage()
    {
        yield return new WaitForSeconds(0.25f);

        FullScreenMovieControlMode mode = FullScreenMovieControlMode.Hidden;

        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
        {
            // On the first visit the flag is 0, so mode stays Hidden. The flag is set to 1 and
            // saved before playback, so later visits use CancelOnInput.
            int alreadySeen = PlayerPrefs.GetInt("AlreadySeen" + GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission), 0);
            if (alreadySeen == 0)
            {
                mode = FullScreenMovieControlMode.Hidden;
            }
            else
            {
                mode = FullScreenMovieControlMode.CancelOnInput;
            }
            PlayerPrefs.SetInt("AlreadySeen" + GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission), 1);
            PlayerPrefs.Save();

            string mName = "PeocharHeliCutScene.mp4";
            mName = "PeocharHeliCutScene.mp4";

            // Builds a file URL into Application.persistentDataPath. The one-second wait that
            // follows delays the scene load.
            Handheld.PlayFullScreenMovie("file://" + Application.persistentDataPath + "/" + mName, Color.black, mode);

            yield return new WaitForSeconds(1f);
        }
        else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4)
        {
            int alreadySeen = PlayerPrefs.GetInt("AlreadySeen" + GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission), 0);
            if (alreadySeen == 0)
            {
                mode = FullScreenMovieControlMode.Hidden;
            }
            else
            {
                mode = FullScreenMovieControlMode.CancelOnInput;
            }
            PlayerPrefs.SetInt("AlreadySeen" + GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission), 1);
            PlayerPrefs.Save();
            // Uses the same seen-flag logic as the k_Peochar_M1 branch, but plays a different
            // file.
            Handheld.PlayFullScreenMovie("file://" + Application.persistentDataPath + "/PeocharRawCutScene.mp4", Color.black, mode);
            yield return new WaitForSeconds(1f);
        }


        LoadMenuScene();
    }
    public void LoadMenuScene()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // On Android every image can be picked. Elsewhere the last one is left out because the
            // integer upper bound is exclusive: with 3 images, only index 0 or 1 is chosen. The
            // list must not be empty.
            loadingImages[Random.Range(0, loadingImages.Count)].gameObject.SetActive(true);
        }
        else
        {
            loadingImages[Random.Range(0, loadingImages.Count - 1)].gameObject.SetActive(true);
        }
        
		// Loads the scene whose name GameState returns for the current mission.
		SceneManager.LoadScene(GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission));
      
       
    }
}
