/*
 * Each frame, vertical mouse movement pitches this object and horizontal movement yaws it.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
	void Start () {
	    
	}

    private void Update()
    {
        transform.Rotate(-Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0);


    }
}
