/*
 * Fires the Animator's spotterAnim trigger on start if an Animator exists, and forwards
 * EnableSpotter to GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpotterButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (GetComponent<Animator> ())
			GetComponent<Animator> ().SetTrigger ("spotterAnim");
	}
	
	public void SpotterAnim(){
	}
	public void EnableSpotter(){
		GameController.Instance.EnableSpotter();
	}
}
