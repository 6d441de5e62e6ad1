/*
 * Aims an airstrike: once OpenDesignator has chosen a camera, each frame casts a ray from its
 * screen centre up to 2000 units, stores the hit point and colours the reticle. CallAirStrike,
 * from the T key or the airstrike button, passes that point to GameController only if the latest
 * ray hit, then closes the designator view.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaserDesignator : MonoBehaviour {

	public Image laserDesignator;						
	public Color unlockStateColor = Color.green;						
	public Color lockStateColor = Color.red;
	float rayRange = 2000f;					// ray range
	public Vector3 hitPoint;						
	public bool hitSuccess;						
	public LayerMask searchmask;
    public Button airstrikeButton;
    public Transform outerCircle;
    public Transform innerCircle;
    public Camera[] overrideCams;
    public Camera cam;

	public void CallAirStrike(){
        if (hitSuccess == true)
        {
            print("AIRSTRIKE PASS");
            GameController.Instance.CallAirStrike(hitPoint);
            GUIManagerInGame.Instance.DisableLaserDesignaterView();
        }
        else
        {
            print("AIRSTRIKE FAIL");
        }
	}
    public void CloseDesignator()
    {
        GUIManagerInGame.Instance.DisableLaserDesignaterView();
    }

    public void OpenDesignator()
    {
        // Camera.main is the fallback; of the enabled override cameras, the last in the array with
        // no parent or an active parent wins.
        cam = Camera.main;
        if (overrideCams.Length > 0)//check if theere are overrideCams
        {
            foreach (Camera c in overrideCams)//iterate through overrideCams 
            {
                if (c && c.GetComponent<Camera>().enabled == true)
                {
                    if (c.transform.parent)
                    {
                        if (c.transform.parent.gameObject.activeSelf)
                        {
                            cam = c;
                        }
                    }
                    else
                    {
                        cam = c;
                    }
                }
            }
        }
    }

	void Update () {
        // cam stays null until OpenDesignator runs, so nothing updates before then.
        if (gameObject.activeSelf && cam)
        {
            Vector3 rayOrigin = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f)).origin;	// get center screen origin

            Vector3 rayDirection = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f)).direction;	// get ray screen direction

            Debug.DrawRay(rayOrigin, rayDirection, Color.blue);

            RaycastHit hit;
            if (Physics.Raycast(rayOrigin, rayDirection, out hit, rayRange, searchmask))
            {	// check
                hitPoint = hit.point;
                hitSuccess = true;
                laserDesignator.color = lockStateColor;
                airstrikeButton.enabled = true;
            }
            else
            {		// if target not found

                laserDesignator.color = unlockStateColor;				// target not found 
                // hitPoint keeps its previous value on a miss, and the button stays enabled; the
                // hitSuccess check in CallAirStrike rejects the call instead.
                hitSuccess = false;
                airstrikeButton.enabled = true;
            }

            if (Input.GetKeyDown(KeyCode.T))
            {
                CallAirStrike();

            }

            if (GUIManagerInGame.Instance.fpsPlayer)
            {
                // The inner ring turns with the FPS player's yaw and the outer ring against it.
                innerCircle.localEulerAngles = new Vector3(innerCircle.localEulerAngles.x, innerCircle.localEulerAngles.y, GUIManagerInGame.Instance.fpsPlayer.transform.eulerAngles.y);
                outerCircle.localEulerAngles = new Vector3(outerCircle.localEulerAngles.x, outerCircle.localEulerAngles.y, -GUIManagerInGame.Instance.fpsPlayer.transform.eulerAngles.y);

            }
        }
	}
}
