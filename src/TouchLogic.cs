using UnityEngine;

/// <summary>
/// Base of touch-driven scripts: each frame passes every touch on the screen to the object's
/// OnTouchBegan, OnTouchMoved and OnTouchEndedAnywhere by name, as its phase says. The subclass
/// declares only the handlers it needs.
/// </summary>
public class TouchLogic : MonoBehaviour {

	void Update () {
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				SendMessage ("OnTouchBegan", SendMessageOptions.DontRequireReceiver);
			} else if (touch.phase == TouchPhase.Moved) {
				SendMessage ("OnTouchMoved", SendMessageOptions.DontRequireReceiver);
			} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				SendMessage ("OnTouchEndedAnywhere", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
