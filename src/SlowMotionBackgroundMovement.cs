/*
 * Slides a UI element sideways each frame by the device's tilt, keeping its anchored x within -15
 * to 15 and its y unchanged.
 */
using UnityEngine;

public class SlowMotionBackgroundMovement : MonoBehaviour {
	public bool invert;
	private float speed = 5;
	// Update is called once per frame
	void Update () {
		Vector2 newPos = gameObject.GetComponent<RectTransform>().anchoredPosition;

		// invert flips the direction; with speed 5, a tilt of 0.4 moves x by 2 each frame.
		if(invert)
			newPos = new Vector2(Mathf.Clamp(newPos.x - speed * Input.acceleration.x, -15, 15),newPos.y);
		else
			newPos = new Vector2(Mathf.Clamp(newPos.x + speed * Input.acceleration.x, -15, 15),newPos.y);
		
		gameObject.GetComponent<RectTransform>().anchoredPosition = newPos;
	}
}
