/*
 * Moves missiles and bullets and steers them each frame. Bullets translate straight ahead, while
 * missiles are driven by physics velocity and turned toward either a fixed target (FNF) or the
 * helicopter crosshair hit point (Guided).
 */
using UnityEngine;

[AddComponentMenu("Javelin/Missile Controller")]

public class MissileController : MonoBehaviour {
	Rigidbody rigidbody;
	public enum MissileType {FNF,Guided};
	public bool isBullet;
	//for targeting source
	public HelicopterController heli;
	//for both
	public MissileType type=MissileType.FNF;
	public Transform target;
	public Transform PreTarget;
	// Use this for initialization
	void Start () {
		rigidbody=GetComponent<Rigidbody>();
		// Every projectile self-destructs 9s after spawning, plus the 1s delay passed to Destroy.
		Invoke("DestroyMissile",9);
	}
	void DestroyMissile(){
		Destroy(gameObject,1);
		if(!isBullet)
			GetComponent<Missilecollision>().Explode();
	}
	void FixedUpdate() {

		// In FixedUpdate Time.deltaTime returns the fixed step, so with the default 0.02s this is
		// 60 units/s along the facing.
		if(!isBullet)
			rigidbody.velocity = transform.forward*Time.deltaTime*3000;
	}

	// Update is called once per frame
	void Update () {
		if(isBullet)
		{
			transform.Translate(Vector3.forward*Time.deltaTime*50);
		}
		else if(type==MissileType.FNF)
		{
			if(target)
				RotateTowards(target.position);
			

		}
		else if(heli)//heli ai 
		{
			// Guided missiles home on the crosshair's last hit point only while it reports a hit;
			// otherwise they nudge forward at 10 units/s on top of their velocity.
			if(heli.crossHairTargeting.hitSuccess)
			{
				Vector3 point=heli.crossHairTargeting.lastPoint;
				RotateTowards(point);
			}
			else
			{
				transform.Translate(Vector3.forward*Time.deltaTime*10);
			}
		}

	}
	void RotateTowards(Vector3 position){
		Quaternion rotation = Quaternion.LookRotation(position - transform.position);
		// Turns at most 60 degrees per second toward the point.
		transform.rotation = Quaternion.RotateTowards(transform.rotation,rotation,Time.deltaTime*60);


	}
}
