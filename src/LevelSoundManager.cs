/*
 * Plays and mutes a level's voice overs, sound effects, background music and timer through four
 * AudioSources assigned in the Inspector. Awake stores the component in a static field so other
 * code can reach it through Instance. Start then applies the soundfx and music PlayerPrefs as mute
 * flags and picks a background clip from the current mission. The soundfx key governs the voice
 * over, effect and timer sources together, while music governs only the background source. Clips
 * are chosen by index into the three arrays, so every index used here needs a matching element in
 * the Inspector.
 */
using UnityEngine;
using System.Collections;

public class LevelSoundManager : MonoBehaviour
{
	public AudioSource voiceOverSource,soundEffectSource,backGroundSource,timerSource;

	public AudioClip[] LevelAVoiceOvers, LevelASoundEffects, LevelABackGroundMusic;

	static LevelSoundManager instance = null;

	public static LevelSoundManager Instance {
		get{ return instance; }
	}

	void Awake ()
	{
		// There is no check for an existing instance, so the last LevelSoundManager to run Awake
		// is the one Instance returns.
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// A missing key counts as on, as in PlayLevelAVoiceOver and PlayBackGroundMusic, so a fresh
		// install starts with sound effects and music heard.
		if (PlayerPrefs.GetInt ("soundfx", 1) == 1)
			SoundFxOn ();
		else
			SoundFxOff ();

		if (PlayerPrefs.GetInt ("music", 1) == 1)
			MusicOn ();
		else
			MusicOff ();


		// Worked case: k_Peochar_M1 takes background clip 0, k_Peochar_M2 takes clip 1, and every
		// other mission in this chain takes clip 2, so these missions need LevelABackGroundMusic
		// to hold at least three elements.
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1) {

			backGroundSource.clip = LevelABackGroundMusic [0];
			// Invoke finds PlayBackGroundMusic by its name string after one second, so renaming
			// that method stops the music without a compile error.
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2) {

			backGroundSource.clip = LevelABackGroundMusic [1];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M3) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M1) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M2) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2) {

			backGroundSource.clip = LevelABackGroundMusic [2];
			Invoke ("PlayBackGroundMusic", 1);
		}

		// This chain is tested independently of the one above. Its first two branches both use
		// clip 1, and only k_JungleNight_Getaway uses clip 2.
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Easy
						|| GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNightStealth_Legendary
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Documents
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelCollection
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDestruction
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBackwards_Part1
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part1
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBlockage
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSecond
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortCollection
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Endless
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Endless) {

			backGroundSource.clip = LevelABackGroundMusic [1];
			Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDaySniper_Legendary
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Bombers
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDark
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBackwards_Part2
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part2
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayDocuments
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Endless
		    || GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPort_Endless) {

						backGroundSource.clip = LevelABackGroundMusic [1];
						Invoke ("PlayBackGroundMusic", 1);
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Getaway) {
			backGroundSource.clip = LevelABackGroundMusic [2];
			// The getaway mission waits three seconds for music and, after one second, starts
			// sound effect 2 looping. The effect loops until StopLevelASoundEffect or another
			// effect call replaces it.
			Invoke ("PlayBackGroundMusic", 3f);

			PlayLevelASoundEffect (2, true, 1);
			
		}
	}

	public void MuteVoiceOverAudioSource ()
	{

		// Despite the name, this mutes the background source as well as the voice over source.
		backGroundSource.mute = true;
		voiceOverSource.mute = true;

	}

	public void UnMuteVoiceOverAudioSource ()
	{

		// Clears both mute flags without reading the soundfx or music preference.
		backGroundSource.mute = false;
		voiceOverSource.mute=false;

	}

	public void PlayLevelAVoiceOver (int index, float wait)
	{
		// Unlike the effect methods, this checks the soundfx preference itself and plays nothing
		// when it is off. The current voice over stops at once, not only when the delayed clip
		// starts.
		if (PlayerPrefs.GetInt ("soundfx", 1) == 1) {
			voiceOverSource.Stop ();
			StartCoroutine (PlayLevelAVoiceOverRoutine (index, wait));
		}
	}

	public void PlayLevelASoundEffect (int index, bool loop, float wait)
	{
		// Does not check preferences; effects are silenced only through the mute flag that
		// SoundFxOff sets.
		StartCoroutine (PlayLevelASoundEffectRoutine (index, loop, wait));
	}

	public void StopLevelASoundEffect ()
	{
		soundEffectSource.Stop ();
		// Loop is cleared so that a later Play, as in ResumeBgMusic, plays the old clip only once.
		soundEffectSource.loop = false;
	}

	public void PlayBackGroundMusic ()
	{
		// The preference is re-read at play time, so a delayed Invoke from Start still honours a
		// change made before it fires.
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			backGroundSource.Play ();	
		}
	}
	public void StopBackGroundMusic()
	{
		
		backGroundSource.Stop ();

	}

	public void PauseBgMusic()
	{
		backGroundSource.Pause ();
		soundEffectSource.Pause ();
	}

	public void ResumeBgMusic()
	{
		// Starts the background source without checking the music preference, though its mute flag
		// still applies.
		backGroundSource.Play ();
		soundEffectSource.Play ();
	}

	IEnumerator PlayLevelAVoiceOverRoutine (int index,float wait)
	{
		// A new call does not cancel coroutines that are already waiting, so several calls within
		// the wait each reach PlayOneShot in the order of their delays.
		yield return new WaitForSeconds (wait);
		voiceOverSource.Stop ();
		voiceOverSource.PlayOneShot (LevelAVoiceOvers [index]);
	}

	IEnumerator PlayLevelASoundEffectRoutine (int index, bool loop, float wait)
	{
		yield return new WaitForSeconds (wait);
		soundEffectSource.Stop ();
		soundEffectSource.loop = loop;
		if (loop) {
			soundEffectSource.clip = LevelASoundEffects [index];
			soundEffectSource.Play ();
		} else {
			// Clearing the clip in the one-shot case means a later Play on this source, such as in
			// ResumeBgMusic, does not restart an earlier looping effect.
			soundEffectSource.clip = null;
			soundEffectSource.PlayOneShot (LevelASoundEffects [index]);
		}
	}

	public void PlayTimerSound ()
	{
		timerSource.Play ();
	}

	public void StopTimerSound ()
	{
		timerSource.Stop ();
	}
	
	public void SoundFxOff ()
	{
		soundEffectSource.mute = true;
		voiceOverSource.mute = true;
		// The timer is grouped with the sound effects, so turning effects off also silences it.
		timerSource.mute=true;
	}
	
	public void SoundFxOn ()
	{
		soundEffectSource.mute = false;
		voiceOverSource.mute = false;
		timerSource.mute=false;

	}
	
	public void MusicOff ()
	{
		backGroundSource.mute=true;
	}
	
	public void MusicOn ()
	{
		backGroundSource.mute=false;
	}
}
