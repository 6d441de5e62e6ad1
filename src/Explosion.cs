using System.Collections.Generic;
using UnityEngine;

public class Explosion : MonoBehaviour {

	public int Force;
	public int Radius;
	public AudioClip[] Sounds;

	/// <summary>
	/// Runs once on spawn: every Rigidbody within Radius is pushed once, with an upwards modifier
	/// of 3.
	/// </summary>
	void Start () {//This script shall be attached to explooding prefab 
		Vector3 pos = transform.position;
		Collider[] cols = Physics.OverlapSphere(pos, Radius);

		if(Sounds.Length>0)//play sound
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0,Sounds.Length)], transform.position);
		List<Rigidbody> pushed = new List<Rigidbody>();
		foreach (Collider c in cols)//Making explossion forces
		{				
			if(c.attachedRigidbody && !pushed.Contains(c.attachedRigidbody)) //not working on kinematic rigidbodies...
			{
				pushed.Add(c.attachedRigidbody);
				c.attachedRigidbody.AddExplosionForce(Force,pos,Radius,3.0f);
			}
		}
	}
	
	void Update () {
	}
}
