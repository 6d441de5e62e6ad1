/*
 * Plays an intro or end cutscene as a chain of animated objects. Start hides the banner ad and
 * applies the music and sound settings from PlayerPrefs. Each call to AnimateNextObject activates
 * the next entry of animationObjects. At the last entry it switches off every entry's Animator and
 * enables panelAnimator instead. StartGame then records the intro as watched and loads the mission
 * intro, or, in the end scene, returns to the splash scene after three seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroManager : MonoBehaviour
{
   public GameObject[] animationObjects;
   /// <summary>
   /// Index of the newest active entry in animationObjects; AnimateNextObject advances it by one
   /// each call until the last index.
   /// </summary>
   public int currentObject;
   public Animator panelAnimator;

   public AudioSource voiceOverSource;
   public AudioSource musicSource;

   public GameObject skipBtn;

   public bool gameEndScene;

   void Start()
   {
      AdsManagerRG.Instance.AdmobHideBanner();

      if (gameEndScene == false)
      {
         // Sound is muted unless the soundfx setting is exactly 1, so a missing key mutes it.
         if (PlayerPrefs.GetInt("soundfx") == 1)
         {
            voiceOverSource.mute = false;
         }
         else
         {
            voiceOverSource.mute = true;
         }

         // The skip button is used only in the intro, not in the end scene.
         skipBtn.SetActive(true);
         skipBtn.GetComponent<Animator>().SetBool("Animate", true);
      }

      // Music follows the same rule as sound: it plays only when the music setting is 1.
      if (PlayerPrefs.GetInt("music") == 1)
      {
         musicSource.mute = false;
      }
      else
      {
         musicSource.mute = true;
      }
   }

   public void AnimateNextObject()
   {
      // With four objects, the call made while currentObject is 3 ends the chain; earlier calls
      // activate entries 1 through 3.
      if (currentObject == animationObjects.Length - 1)
      {
         for (int i = 0; i < animationObjects.Length; i++)
         {
            animationObjects[i].GetComponent<Animator>().enabled = false;
         }

         panelAnimator.enabled = true;
      }
      else
      {
         // The voice-over starts on the first step, when moving from entry 0 to entry 1.
         if (currentObject == 0)
         {
            voiceOverSource.Play();
         }

         currentObject++;
         animationObjects[currentObject].SetActive(true);
      }
   }

   public void StartGame()
   {
      if (gameEndScene == false)
      {
         PlayerPrefs.SetInt("IntroWatched", 1);
         PlayerPrefs.Save();

         // The IntroWatched flag is saved before the scene changes, so it is already stored when
         // the next scene loads.
         SceneManager.LoadScene("MissionIntro");
      }
      else
      {
         // Invoke looks the method up by name, so renaming LoadFromStart would leave this call
         // doing nothing.
         Invoke("LoadFromStart", 3f);
      }
   }

   void LoadFromStart()
   {
      SceneManager.LoadScene("SplashScene");
   }
}
