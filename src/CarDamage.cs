/*
 * Tracks a vehicle's health and explodes it once health reaches zero. An enemy vehicle kills its
 * gunner, adds to the spawner manager's destroyed count, completes objective 0 when all cars are
 * gone and respawns after a delay. A friendly vehicle's loss kills the player and fails the
 * mission.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
public class CarDamage : MonoBehaviour {

	public bool isExploded;
	public CarAI carAI;

	public GameObject Car;
	public GameObject ExplosionPrefab;
	public GameObject Flame;
	public bool isFriendly;

	public Image healthBar;
	public float Health = 500.0f;
	float totalHealth;
	float hitDamage = 5.0f;

	public float destroyTimer = 3.0f;

	public void Start(){
		// Starting health is kept so the bar shows a ratio: 250 of 500 fills it to 0.5.
		totalHealth = Health;
	}
	public void Hit(float damage)
	{
		if (isExploded)
		{
			return;
		}

		Health -= damage;
	
		// Below 200 the flame turns on, and Update then drains 30 health per second, so the car
		// burns out without further hits.
		if (Health < 200.0f)
		{
			Flame.SetActive (true);
		}
	}

	void Update () {
		// At zero or below the fill is left at its last positive value.
		if (Health > 0f) {
			healthBar.fillAmount = (Health / totalHealth);
		}
		if (Flame.activeInHierarchy) {
			Health -= 30 * Time.deltaTime;
		}
		if (Health <= 0.0f && isExploded == false) {
			Explode ();
		}
	}

	public void Explode()
	{
		// This guard makes the explosion, the counter increment and the respawn happen once per
		// car.
		if (isExploded) {
			return;
		}
		Instantiate (ExplosionPrefab, transform.position, Quaternion.identity);
		isExploded = true;
	
		if (!isFriendly) {

			if (carAI.gunner) {
				carAI.gunner.GetComponentInChildren<EnemyGunnerAI> ().Die ();
			}

			StartCoroutine (DestroyDelay ());
			CarSpawnerManager.Instance.destroyedCars++;

			if (CarSpawnerManager.Instance.destroyedCars >= CarSpawnerManager.Instance.totalCars) {
				ObjectivesManager.Instance.ObjectiveCompleted (0);
				GameState.GetInstance.shouldFinishLevel = true;
			}

			string strVehiclesDestroyed = GameState.GetInstance.GetLocalizedString ("Vehicles Destroyed",I2.Loc.LocalizationManager.CurrentLanguage);
			ObjectivesManager.Instance.ShowNotificiationAlert ( strVehiclesDestroyed+ ": " + CarSpawnerManager.Instance.destroyedCars +"/"+ CarSpawnerManager.Instance.totalCars ,0f);

		} else {
			
			GameController.Instance.player1.GetComponent<FPSPlayer> ().ApplyDamage (1000f, false);
			GUIManagerInGame.Instance.FailMissionWithWait (2.0f);
			ObjectivesManager.Instance.ShowNotificiationAlert ("Vehicle has been destroyed",0f);
		}
	}


	/// <summary>
	/// After destroyTimer seconds this removes the car and its gunner's gun and tripod, then asks
	/// the car's own spawner for a replacement.
	/// </summary>
	private IEnumerator DestroyDelay() {

		yield return new WaitForSeconds(destroyTimer);

		Destroy(Car.gameObject);
		Destroy(carAI.gunnerGun);
		Destroy(carAI.gunnerTripod);

		Car.GetComponent<CarAI>().carSpawner.SpawnCar ();
	}

}
