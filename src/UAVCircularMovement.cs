/*
 * Spawns a drone prefab from Resources 50 units above and 20 behind a given centre, with the
 * centre's local rotation. Each frame it moves the drone forward with a small random turn. A
 * coroutine switches the indicators on after a delay and destroys the drone after a further delay.
 * The centre transform is read only during Initialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UAVCircularMovement : MonoBehaviour
{

    public Transform center;
    public GameObject[] indicators;
    public float timeToSwitchOnIndicatorAfterDrone = 2f;
    public float timeToSwitchOffIndicatorAfterDrone = 5f;

    public static UAVCircularMovement CreateDrone(Transform spawnPosition)
    {
        GameObject newDrone = Instantiate(Resources.Load("Drone")) as GameObject;

        UAVCircularMovement droneScript = newDrone.GetComponent<UAVCircularMovement>();
        droneScript.center = spawnPosition;
        droneScript.Initialize();
        return droneScript;
    }

    private void Initialize()
    {
        transform.position = new Vector3(0f, 0f, 0f);
        transform.position = new Vector3(center.position.x, center.position.y + 50f, center.position.z-20f);
        transform.localEulerAngles = center.localEulerAngles;
        StartCoroutine(SwitchOnIndicator());
    }
    private void LateUpdate()
    {

        // Speed is 1.2 units per frame, so it is not scaled by frame time.
        transform.Translate(Vector3.forward * 1.2f);        
        // Integer Random.Range(-1, 2) gives -1, 0 or 1, so the heading drifts by up to one degree
        // each frame.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x ,transform.eulerAngles.y+Random.Range(-1,2),transform.eulerAngles.z);
    }

    IEnumerator SwitchOnIndicator()
    {
        // With the default values, the indicators switch on 2 seconds after spawning and the drone
        // is destroyed 5 seconds after that, at 7 seconds in total.
        yield return new WaitForSeconds(timeToSwitchOnIndicatorAfterDrone);
        foreach (GameObject indicator in indicators)
        {
            indicator.SetActive(true);
        }
        yield return new WaitForSeconds(timeToSwitchOffIndicatorAfterDrone);
        Destroy(gameObject);
        yield return new WaitForSeconds(timeToSwitchOffIndicatorAfterDrone);
        foreach (GameObject indicator in indicators)
        {
            indicator.SetActive(false);
        }
    }
}
