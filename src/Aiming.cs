/*
 * Turns the drag of one finger into a per-frame delta in MouseInput, which RTCCamera reads to
 * orbit. A finger is claimed when it begins inside a _touchRect. _TouchFingerId holds that finger,
 * with -1 meaning none, and _lastTouch holds its previous position. Both reset, along with
 * MouseInput, when that finger ends or is cancelled.
 */
using UnityEngine;

public class Aiming : MonoBehaviour 
{
	#region --- Vars ---

	#endregion

    #region --- Public ---
    /// <summary>
    /// Holds the drag delta in screen pixels times 0.1, so moving 20 px right in one frame gives x
    /// = 2. It updates only while the finger is inside the rect, and otherwise keeps its last value
    /// until the finger lifts.
    /// </summary>
    public Vector2 MouseInput;
    #endregion

    #region --- Private ---
    private Vector2 _lastTouch = Vector2.zero;
    #endregion

    #region --- MonoBehaviour && GUI ---

    #region Multi-Touch (Recomended)
    private int _TouchFingerId;
    public Rect[] _touchRect = null;
    #endregion
    #region -Multi-Touch-
    void Start()
    {
        _touchRect = new Rect[1];
        _touchRect[0] = new Rect(0, 0, 0.75f, 1f);


        for (int i = 0; i < _touchRect.Length; i++)
        {
            _TouchFingerId = -1;
            // Each rect becomes the right half of the screen in pixels, so on a 1920x1080 screen
            // it spans x 960 to 1920. The normalized rect set above is overwritten.
            _touchRect[i] = new Rect(Screen.width / 2, 0, (Screen.width / 2), Screen.height);
        }
    }
    void OnGUIs()
    {
        for (int i = 0; i < _touchRect.Length; i++)
        {
            if (GUI.Button(new Rect(_touchRect[i].x, _touchRect[i].y, _touchRect[i].width, _touchRect[i].height), string.Empty))
            {
                
            }
        }
    }
    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            //invert_y
            Vector2 t = touch.position;
            t.y = Screen.height - t.y;

            for (int i = 0; i < _touchRect.Length; i++)
            {
                if (_touchRect[i].Contains(touch.position))
                {
                    // Began Touch
                    if (touch.phase == TouchPhase.Began)
                    {
                        // A new touch is claimed only when no finger is tracked, so a second
                        // finger inside the area is ignored.
                        if (_TouchFingerId == -1)
                        {
                            _lastTouch = touch.position;
                            _TouchFingerId = touch.fingerId;
                        }
                    }
                    else if (_TouchFingerId == touch.fingerId && touch.phase == TouchPhase.Moved)
                    {
                        Vector2 p = touch.position;
                        Vector2 df = p - _lastTouch;
                        _lastTouch = p;
                        MouseInput = new Vector2(df.x * 0.1f, df.y * 0.1f);
                    }
                }
                // Release is checked outside the Contains test, so lifting the finger after
                // dragging it out of the area still frees it.
                if (_TouchFingerId == touch.fingerId)
                {
                    if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                    {
                        _lastTouch = Vector2.zero;
                        _TouchFingerId = -1;
                        MouseInput = new Vector2(0, 0);
                    }
                }
            }
        } 
    }
    #endregion
    #endregion
}
