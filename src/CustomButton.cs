/*
 * On click it waits delay seconds, then sends the message named by functionname to the object
 * named MenuController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CustomButton : MonoBehaviour {

	public string functionname;
    public float delay;
	// Use this for initialization
	void Start () {
	
	}

    void OnMouseDown()
    {
        Invoke("Delay", delay);
    }
    void Delay()
    {
        // Find runs at call time, so MenuController must exist when the delay ends.
        GameObject.Find("MenuController").SendMessage("" + functionname);
    }

    void Update()
    {
    }
}
