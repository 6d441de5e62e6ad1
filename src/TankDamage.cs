/*
 * Keeps health mirrored on a slider and, on the first hit that takes it below zero, hides the
 * slider and asks GUIManagerInGame to fail the mission after 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class TankDamage : MonoBehaviour {

    public Slider healthSlider;
    public float maxHealth = 1000f;
    public float health = 1000f;
    bool destroyed;
    // Use this for initialization
    void Start()
    {
       
        health = maxHealth;
        healthSlider.maxValue = maxHealth;
        healthSlider.value = health;
    }
    public void ApplyDamage(float damage =10)
    { 
        Debug.Log("DAMAGE="+damage);
        if(destroyed)
        {
            return;
        }
        health -= damage;
        // Exactly zero survives: with 10 health a hit of 10 leaves 0 and only the next hit
        // destroys; later hits return early through destroyed.
        if (health < 0f)
        {
            destroyed = true;
            healthSlider.gameObject.SetActive(false);
            health = -9999f;
            GUIManagerInGame.Instance.FailMissionWithWait(2);

        }
        healthSlider.value = health;
    }
    // Update is called once per frame
    void Update () {
	   
	}
    public void OnControllerColliderHit()
    {

    }
    //Mission Failed
	void FailMission(){
		GUI_Controller.resume = false;
		GUI_Controller.missionfailed = true;
		GUIManagerInGame.Instance.stateGame = GUIManagerInGame.GamePlayState.FAILED;
	}
}
