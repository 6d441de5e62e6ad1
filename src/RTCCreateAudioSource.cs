/*
 * Builds a child GameObject at another object's position and rotation, holding a fully 3D
 * AudioSource set from the arguments. It optionally plays the source, optionally schedules its
 * removal, and returns the source.
 */
using UnityEngine;

#region --- AudioSource ---

public class RTCCreateAudioSource : MonoBehaviour {

	#region --- Static ---
	public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
	{
		GameObject audioSource = new GameObject(audioName);
		audioSource.transform.position = go.transform.position;
		audioSource.transform.rotation = go.transform.rotation;
		audioSource.transform.parent = go.transform;
		audioSource.AddComponent<AudioSource>();
		audioSource.GetComponent<AudioSource>().minDistance = minDistance;
		audioSource.GetComponent<AudioSource>().volume = volume;
		audioSource.GetComponent<AudioSource>().clip = audioClip;
		audioSource.GetComponent<AudioSource>().loop = loop;
		audioSource.GetComponent<AudioSource>().spatialBlend = 1;
		
		if(playNow)
		{
			audioSource.GetComponent<AudioSource>().Play();
		}
		
		if(destroyAfterFinished)
		{						
			if(audioClip)
			{
				// The timer starts now, not at Play, so with playNow false the object can be
				// removed before the clip is heard; with no clip it is removed at once.
				Destroy (audioSource, audioClip.length);
			}
			else
			{
				Destroy (audioSource);
			}
		}
		
		return audioSource.GetComponent<AudioSource>();
	}
	#endregion
}
#endregion
