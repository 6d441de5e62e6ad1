using UnityEngine;

/// <summary>
/// Sends out Cars vehicles one after the other from this point: the next comes when the previous
/// one is destroyed.
/// </summary>
public class CarSpawner : MonoBehaviour
{
	public GameObject carPrefab;
	public int Cars = 1;
	public Transform[] waypoints;
	int spawnedCars;

	public void SpawnCar()
	{
		if(spawnedCars >= Cars)
			return;

		spawnedCars++;
		GameObject car = Instantiate(carPrefab, transform.position, transform.rotation);
		CarAI carAI = car.GetComponent<CarAI>();
		carAI.carSpawner = this;
		carAI.waypoints = waypoints;
	}
}
