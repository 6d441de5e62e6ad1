/*
 * Relay for animation events: TransitionToNext asks introManager to advance after delay seconds,
 * and EndScene forwards to its StartGame.
 */
using UnityEngine;

public class IntroTransition : MonoBehaviour
{
   public IntroManager introManager;
   public float delay;

   public void TransitionToNext()
   {
      // Invoke looks StartNextAnimation up by name, so the method must keep that name.
      Invoke("StartNextAnimation", delay);
   }

   void StartNextAnimation()
   {
      introManager.AnimateNextObject();
   }

   public void EndScene()
   {
      introManager.StartGame();
   }

}
