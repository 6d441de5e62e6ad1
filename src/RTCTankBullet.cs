/*
 * A projectile that explodes on its first collision or once it has lived lifeTimeOfTheBullet
 * seconds. An explosion spawns explosionPrefab unless the bullet is tagged TankBullet, collects
 * every collider within 10 units, hands each to the first matching handler, then destroys the
 * bullet. Handlers are tried in a fixed order: destroyableHouse tag, Hit, Rigidbody,
 * BreakableObject, TargetDamage, DestructableObject, CarDamage. Each collider therefore gets at
 * most one.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class RTCTankBullet : MonoBehaviour {
	
	public GameObject explosionPrefab;
    public float power = 50f;
    public float radius = 15f;
    public float explosionForce = 300000;
	public float explosionRadius = 5;

	public int lifeTimeOfTheBullet = 5;
	
	private float lifeTime;
	
	public bool isAntiAirCraftBullet = false;
	
	
	void Start()
	{
		// Continuous detection keeps a fast bullet from passing through thin colliders between
		// physics steps; interpolation smooths its drawn motion.
		GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
		GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
	}
	
	void Update(){
	
		// With the default of 5, the first frame after 5 seconds of accumulated time triggers the
		// explosion.
		lifeTime += Time.deltaTime;
		if (gameObject.activeSelf && lifeTime > lifeTimeOfTheBullet) {
			Explosion();
		}

	}
	
	void	OnCollisionEnter(Collision   col){
        Debug.Log(col.gameObject.name);
        // Any collision explodes the bullet, whatever it hits.
        Explosion();
	}
	
	void	Explosion(){

		if(!tag.Equals("TankBullet")){
		    Instantiate(explosionPrefab, transform.position, transform.rotation);
		}

		// The sphere radius is fixed at 10 and does not use radius, which only bounds the
		// knockback from AddExplosionForce.
		Collider[] objectsInRange = Physics.OverlapSphere(transform.position, 10f);
		ApplyDamagesToObjectsInRange(objectsInRange);
	
		Destroy(this.gameObject);
	}
	
	private void ApplyDamagesToObjectsInRange(Collider[] objectsInRange)
	{
		float distance = 0;
	
		if(objectsInRange != null)
		{
			foreach (var o in objectsInRange)
			{
                if (o != null)
                {
                    if(o && o.tag == "destroyableHouse")
                    {
                        Debug.Log("Hit house: " + o.name);
                        // Anti-aircraft rounds log the hit but leave houses standing.
                        if(!isAntiAirCraftBullet && o.gameObject.GetComponent<DestroyableHouse>())
                            o.gameObject.GetComponent<DestroyableHouse>().DestroyHouse();
                        }
                        else 
                        {
                            if(o.GetComponent<Hit>())
                            {
                                // A Hit collider under a WeaponRepository destroys the whole
                                // repository instead of calling DestroyIt.
                                if(o.GetComponentInParent<WeaponRepository>())
                                {
                                    Debug.LogError("Destroy WR - 0");
                                    o.GetComponentInParent<WeaponRepository>().DestroyWeaponRepository();
                                }
                                else
                                    o.GetComponent<Hit>().DestroyIt();
                            }
                            else if(o.GetComponent<Rigidbody>())
                            {
                            Rigidbody attachedBody = o.GetComponent<Rigidbody>();
			                // Matches bodies named Bip01_Spine2, Bip01_Spine or Bip001 Spine1. A
			                // Rigidbody with any other name besides Bip001 Spine2 gets nothing,
			                // and does not fall through to the later handlers.
			                if(attachedBody != null && (attachedBody.name == "Bip01_Spine2" || attachedBody.name == "Bip01_Spine") || attachedBody.name == "Bip001 Spine1")
			                {
				                //	Apply damage to a character.
				                CharacterDamage cDamange = attachedBody.transform.root.GetComponent<CharacterDamage>();
				                // A CharacterDamage on the root takes precedence. Otherwise the
				                // root name selects the sniper, and failing that a BossAI below
				                // the root supplies the CharacterDamage. Each path deals a flat
				                // 1000 hit points whatever the distance.
				                if (cDamange)
				                {				
					                distance = Vector3.Distance(transform.position, o.transform.position);
					                if(distance < 1f){
						                distance = 1f;
					                }				
					                float hitPoints = 0;
					                hitPoints = 1000.0f;
					                cDamange.ApplyDamage(hitPoints, transform.position, transform.position, false);			
				                }
				                else if(attachedBody.transform.root.name.Contains("EnemySniper")) //	Apply Damage to sniper
				                {
					                EnemySniperAI cDamange2 = attachedBody.transform.root.GetComponentInChildren<EnemySniperAI>();
					                float hitPoints = 0;
					                hitPoints = 1000.0f;
					                cDamange2.ApplyDamage(hitPoints, transform.position, transform.position, false);
				                }
                                    else if (attachedBody.transform.root.GetComponentInChildren<BossAI>()) //	Apply Damage to boss
                                    {
                                        CharacterDamage cDamange2 = attachedBody.transform.root.GetComponentInChildren<BossAI>().gameObject.GetComponent<CharacterDamage>();
                                        distance = Vector3.Distance(transform.position, o.transform.position);
                                        if (distance < 1f)
                                        {
                                            distance = 1f;
                                        }
                                        float hitPoints = 0;
                                        hitPoints = 1000.0f;
                                        cDamange2.ApplyDamage(hitPoints, transform.position, transform.position, false);
                                    }
				                // Knockback is applied whichever damage path ran, or if none did.
				                // AddExplosionForce gives no push beyond radius 15, weakens it
				                // with distance and adds an upward lift of 3.
				                attachedBody.AddExplosionForce(power, transform.position, radius, 3.0F, ForceMode.Impulse);
			                }
			                else if(attachedBody != null && attachedBody.name == "Bip001 Spine2")
			                {
				                //	Hostage								
				                if(attachedBody.transform.root.name == "HostageManager")
				                {
					                HostageScript[] hs = attachedBody.transform.root.gameObject.GetComponentsInChildren<HostageScript>();
					                // Every active hostage under HostageManager dies, and the
					                // struck body gets one impulse per hostage killed, so three
					                // active hostages give it three pushes.
					                foreach(var h in hs)
					                {
						                if(h.gameObject.activeSelf)
						                {								
							                h.Die();
							                attachedBody.AddExplosionForce(power, transform.position, radius, 3.0F, ForceMode.Impulse);
						                }
					                }
				                }
				                else if(attachedBody.transform.root.name.Contains("EnemyGunner")) //	Apply Damage to gunner
				                {
					                EnemyGunnerAI cDamange2 = attachedBody.transform.root.GetComponentInChildren<EnemyGunnerAI>();
					                if(distance < 1f){
						                distance = 1f;
					                }
					                float hitPoints = 0;										
					                hitPoints = 1000.0f;
					                cDamange2.ApplyDamage(hitPoints, transform.position, transform.position, false);
					                attachedBody.AddExplosionForce(power, transform.position, radius, 3.0F, ForceMode.Impulse);
				                }
			                }									
                        }
					    else if(o.GetComponent<BreakableObject>())
					    {
						    o.GetComponent<BreakableObject>().ApplyDamage (1000f);
					    }
					    else if(o.GetComponent<TargetDamage>())
					    {
						    o.GetComponent<TargetDamage>().ApplyDamage();
						    objectsInRange = null;
					    }
					    else if(o.GetComponentInParent<DestructableObject>())
					    {
						    // Already destructed objects are skipped, so a second explosion
						    // neither destructs nor pushes them again.
						    if(!o.GetComponentInParent<DestructableObject>().destructed){
							    o.GetComponentInParent<DestructableObject>().Destruct();
							
							    // Every Rigidbody under the collider's parent gets the impulse,
							    // not just the one that was hit.
							    Rigidbody[] rbs = o.transform.parent.GetComponentsInChildren<Rigidbody>();
							    foreach(Rigidbody rb in rbs)
							    {
								    rb.AddExplosionForce(power, transform.position, radius, 3.0F, ForceMode.Impulse);
							    }
						    }						
					    }
					    else if(o.GetComponent<CarDamage>())
					    {											
						    // Cars take 300 rather than the 1000 used by the other handlers.
						    o.GetComponent<CarDamage>().Hit(300f);
					    }
                    }
                }
            }
        }
	}
}
