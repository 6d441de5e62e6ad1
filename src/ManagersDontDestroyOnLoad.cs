/*
 * Spawns the managers prefab unless a GameStatisticsManager already exists in the scene.
 */
using UnityEngine;

public class ManagersDontDestroyOnLoad : MonoBehaviour
{
	public GameObject managers;
	void  Awake(){
		
		if(FindObjectOfType<GameStatisticsManager>()==null)
			Instantiate(managers);

	}
}
