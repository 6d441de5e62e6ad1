using UnityEngine;
using UnityEngine.Experimental.Director;

public class StartCameraAnimationEnd : StateMachineBehaviour
{
	/// <summary>
	/// Runs when the intro camera state exits. Missions not listed below get no fade, no
	/// BeginMission and keep the animator running.
	/// </summary>
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners)
		{
			// Only this mission calls BeginMission before the fade object is spawned, and it
			// leaves the animator running.
			GameController.Instance.BeginMission();
			// Each branch spawns a fresh fade object tagged "fadein" that fades from black over 1
			// second.
			GameObject gameObject = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject.tag = "fadein";
			gameObject.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First)
		{
			// FindWithTag returns null when no object has the tag, so the checkpoint is optional
			// here.
			if ((bool)GameObject.FindWithTag("Checkpoint"))
			{
				GameObject.FindWithTag("Checkpoint").GetComponent<Checkpoint>().Enable();
			}
			GameObject gameObject2 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject2.tag = "fadein";
			gameObject2.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			GameController.Instance.BeginMission();
			LevelSoundManager.Instance.PlayBackGroundMusic();
			// Assumes missionObjectives has at least one entry; an empty list throws here.
			ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[0].objective);
			animator.Stop();
			animator.enabled = false;
			// Only this mission also deactivates the camera's GameObject, after stopping and
			// disabling the animator.
			animator.gameObject.SetActive(false);
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs)
		{
			GameObject gameObject3 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject3.tag = "fadein";
			gameObject3.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text, 2f);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages)
		{
			GameObject gameObject4 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject4.tag = "fadein";
			gameObject4.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text, 2f);
			// Two alerts are queued, passing 2 and 9 as the second argument; this needs at least
			// two objectives.
			ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[1].inMapObjective.text, 9f);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss)
		{
			GameObject gameObject5 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject5.tag = "fadein";
			gameObject5.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage)
		{
			GameObject gameObject6 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject6.tag = "fadein";
			gameObject6.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst)
		{
			GameObject gameObject7 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject7.tag = "fadein";
			gameObject7.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper)
		{
			GameObject gameObject8 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject8.tag = "fadein";
			gameObject8.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemySnipers)
		{
			GameObject gameObject9 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject9.tag = "fadein";
			gameObject9.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas)
		{
			GameObject gameObject10 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject10.tag = "fadein";
			gameObject10.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
		{
			GameObject gameObject11 = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			gameObject11.tag = "fadein";
			gameObject11.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
	}

	private void SwitchCamAndFadeIn()
	{
	}
}
