/*
 * Derives from TouchLogic and holds rotation settings, but its own Start and touch handlers have
 * empty bodies.
 */
using UnityEngine;

public class Camera_Rotation : TouchLogic {

    public float rotateSpeed = 100.0f;
    public Transform player;
	
	private float pitch;
	private float yaw;
    public int invertPitch = 1;

    private Vector3 oRotation;
	
	void Start () {
		
	}

    void OnTouchBegan()
    {
    }
    public void OnTouchMoved() {
    }
	
    void OnTouchEndedAnywhere()
    {
    }
}
