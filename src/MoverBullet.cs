using UnityEngine;

public class MoverBullet : MonoBehaviour {

	public float Speed = 80;
	public float SpeedMax=80;
	public float SpeedMult=1;
	public AudioClip[] Sounds;
	public int Lifetime; //If our projectile hit noting we can remove him by timer
	public bool Projectile = false; // Useing for adding Kinematic Rigidbody and Contact Sphere script (fireball for example 
							        // this optimization can give you better performance)
	void Start () {
		// Lifetime counts in seconds from spawn.
		Destroy(gameObject,Lifetime);
	}
	void Update () {

		//Moving bullets forward
		if(!Projectile)
			GetComponent<Rigidbody>().velocity += transform.forward*Time.deltaTime*Speed;
		
		// Speed rises by SpeedMult per frame, not per second, until it reaches SpeedMax.
		if (Speed<SpeedMax) //Use speedup gun ?
			Speed+=SpeedMult;
	
	}
}
