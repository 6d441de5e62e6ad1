/*
 * Runs when the animator leaves a state and acts on the current mission. For each listed mission
 * it spawns a fade object tagged fadein, calls FadeAndLoadLevel with black over one second, and
 * begins the mission through GameController. Some branches also show objective alerts, enable a
 * checkpoint or start music. All branches but the first stop and disable the animator. Missions
 * not listed here get no action at all.
 */
using UnityEngine;
using UnityEngine.Experimental.Director;

public class StartCameraAnimationEnd : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// This branch begins the mission before it creates the fade. It is the only branch that
		// leaves the animator running.
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners)
		{
			GameController.Instance.BeginMission();
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First)
		{
			// The first FindWithTag only checks that a checkpoint exists, so Enable is never
			// called on a missing object.
			if (GameObject.FindWithTag("Checkpoint"))
			{
				GameObject.FindWithTag("Checkpoint").GetComponent<Checkpoint>().Enable();
			}
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			GameController.Instance.BeginMission();
			LevelSoundManager.Instance.PlayBackGroundMusic();
			// Assumes missionObjectives has at least one entry, since index 0 throws on an empty
			// list. This branch uses the objective field, while later branches use
			// inMapObjective.text with a delay argument.
			ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[0].objective);
			animator.Stop();
			animator.enabled = false;
			// This is the only branch that deactivates the animator's whole GameObject, not just
			// the animator.
			animator.gameObject.SetActive(false);
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs)
		{
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text, 2f);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages)
		{
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text, 2f);
			// Queues two alerts with 2f and 9f arguments, so missionObjectives needs at least two
			// entries here.
			ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[1].inMapObjective.text, 9f);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss)
		{
			// The branches from here on are identical: fade in, stop and disable the animator,
			// then begin the mission.
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage)
		{
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst)
		{
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper)
		{
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemySnipers)
		{
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas)
		{
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
		{
			GameObject fade = Object.Instantiate(GameController.Instance.levelLoadFadeObject);
			fade.tag = "fadein";
			fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1f, false);
			animator.Stop();
			animator.enabled = false;
			GameController.Instance.BeginMission();
		}
	}

	private void SwitchCamAndFadeIn()
	{
	}
}
