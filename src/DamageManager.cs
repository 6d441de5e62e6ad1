using UnityEngine;

public class DamageManager : MonoBehaviour {

	public AudioClip[] hitsound;
	public GameObject effect;
	public int HP = 100;//hp

	void Start () {
	
	}

//Calls when we apply damage
	public void ApplyDamage (int damage) {
		
		if (HP<=0) //If target is dead we shall don't damage her
			return;

		if(hitsound.Length>0)//play hitsound
		AudioSource.PlayClipAtPoint(hitsound[Random.Range(0,hitsound.Length)], transform.position);
		HP -= damage; //taking damage
		// Any hit leaving HP at zero or below calls Dead, e.g. 100 HP taking 40 three times dies
		// on the third.
		if (HP <=0 ) { //If out of hp calls Dead()
			Dead();
		}
		return;
	}

	//Calls when we dead
	void Dead() {
		// The effect spawns at this object's pose before the object is removed.
		if(effect)//if we have some effect like blood or other we can instantiate them
		Instantiate(effect,transform.position,transform.rotation);
		Destroy(gameObject);
	}
}
