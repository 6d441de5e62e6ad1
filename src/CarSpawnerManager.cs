/*
 * Acts as a singleton set in Start. It sums each spawner's Cars into totalCars, triggers every
 * spawner's first car, and half a second later adds the total to the enemies-to-kill count.
 */
using UnityEngine;

public class CarSpawnerManager : MonoBehaviour {

	static CarSpawnerManager instance;
	public static CarSpawnerManager Instance{
		get{ return instance;}
	}

	public CarSpawner[] carSpawners;
	public int totalCars;
	public int destroyedCars;
	void Start () {
		instance = this;
		foreach (CarSpawner carSpawner in carSpawners) {
			totalCars += carSpawner.Cars;
			carSpawner.SpawnCar ();
		}
		Invoke("TotalEnemiesAdd",0.5f);
	}

	void TotalEnemiesAdd ()
	{
		GameController.enemiesShouldDie = GameController.enemiesShouldDie + totalCars;
	}

}
