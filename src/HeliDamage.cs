using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class HeliDamage : MonoBehaviour {

	public Slider healthSlider;
	public float maxHealth = 1000f;
	public float health = 1000f;
    public Vector3 followPoint;
	// Use this for initialization
	void Start () {
		health = maxHealth;
		healthSlider.maxValue = maxHealth;
		healthSlider.value = health;
	}
	
	public void ApplyDamage(float damage = 10f){
        
		health -= damage;
		// This is true only on the hit that takes health from positive to zero or below; for example,
		// health 5 and damage 10 gives -5, which lies in (-10, 0].
		if (health <= 0f && health > -damage){
			healthSlider.gameObject.SetActive(false);
			GetComponent<GrenadeScript>().ExplodeCar();
			// -9999 keeps later hits outside the window above, so the death runs once.
			health=-9999f;
            Destroy(this.gameObject, 5);

            // FailMission at 3 seconds runs before the 5-second Destroy removes this object.
            Invoke ("FailMission",3f);
            // A Target3 object falls under physics and plays voice-over 18; anything else is
            // marked dead through HelicopterController and plays 17.
            if(this.gameObject.tag=="Target3")
            {
                this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                LevelSoundManager.Instance.PlayLevelAVoiceOver(18, 0.0f);
            }
            else
            {
                this.gameObject.GetComponent<HelicopterController>().EnableIsDead();
                LevelSoundManager.Instance.PlayLevelAVoiceOver(17, 0.0f);
            }
		}
		healthSlider.value = health;
	}
	
	// Update is called once per frame
	void Update () {
        NavMeshHit hit;
        // Samples within 50 units; when nothing is found, followPoint keeps its last value.
        if (NavMesh.SamplePosition(transform.position, out hit, 50, NavMesh.AllAreas))
        {
            followPoint = hit.position;
        }
	}
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(followPoint, 1.0f);
    }

	void FailMission(){
		GUI_Controller.resume = false;
		GUI_Controller.missionfailed = true;
		GUIManagerInGame.Instance.stateGame = GUIManagerInGame.GamePlayState.FAILED;
	}
}
