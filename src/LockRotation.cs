using UnityEngine;

/**
 * Keeps this object's initial rotation every frame.
 * This way you can easilly keep an enemy health bar from turning when the enemy
   is spinning and rotating.
 **/

public class LockRotation : MonoBehaviour
{
	private Quaternion rotation;
	
	void Awake(){
		rotation = transform.rotation;
	}
	
    /// <summary>
    /// LateUpdate runs after the parent has moved, so the world rotation saved in Awake wins.
    /// </summary>
    void LateUpdate()
    {
		transform.rotation = rotation;
    }
}
