/*
 * Spins the object about its local z axis at rotationSpeed degrees per second, and flips the
 * direction when reverse is set; both values can be changed while running.
 */
using UnityEngine;

public class PowerUpRotation : MonoBehaviour
{
	public bool reverse = false;
	public float rotationSpeed = 99f;

    void Update()
    {
		if(reverse){
			transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * rotationSpeed);
		} else {
			transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * rotationSpeed);
		}
    }
	
	public void SetRotationSpeed(float speed){
		rotationSpeed = speed;
	}
	
	public void SetReverse(bool reverse){
		this.reverse = reverse;
	}
}
