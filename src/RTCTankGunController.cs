using UnityEngine;

/// <summary>
/// One gun of the tank. While enabled (TankManager enables the gun of the current mode) the turret
/// turns toward the heading of aimCamera and the barrel takes its pitch, each at most turnSpeed
/// degrees per second. Fire sends a bullet out of barrelOut along the barrel, once per reloadTime.
/// </summary>
public class RTCTankGunController : MonoBehaviour {

	public Transform aimCamera;
	public Transform turret;
	public Transform barrel;
	public Transform barrelOut;
	public GameObject bullet;
	public float bulletVelocity = 250f;
	public float reloadTime = 3f;
	public float turnSpeed = 30f;
	public AudioClip fireSoundClip;

	float nextFireTime;

	void Update () {
		Vector3 aim = turret.parent.InverseTransformDirection (aimCamera.forward);
		float yaw = Mathf.Atan2 (aim.x, aim.z) * Mathf.Rad2Deg;
		turret.localRotation = Quaternion.RotateTowards (turret.localRotation, Quaternion.Euler (0f, yaw, 0f), turnSpeed * Time.deltaTime);

		aim = turret.InverseTransformDirection (aimCamera.forward);
		float pitch = -Mathf.Atan2 (aim.y, new Vector2 (aim.x, aim.z).magnitude) * Mathf.Rad2Deg;
		barrel.localRotation = Quaternion.RotateTowards (barrel.localRotation, Quaternion.Euler (pitch, 0f, 0f), turnSpeed * Time.deltaTime);
	}

	public void Fire () {
		if (Time.time < nextFireTime) {
			return;
		}
		nextFireTime = Time.time + reloadTime;
		GameObject shell = Instantiate (bullet, barrelOut.position, barrelOut.rotation);
		shell.GetComponent<Rigidbody> ().velocity = barrelOut.forward * bulletVelocity;
		RTCCreateAudioSource.NewAudioSource (gameObject, "Fire Sound", 10f, 1f, fireSoundClip, false, true, true);
	}
}
