/*
 * Shows or hides a restricted-area text object, reached through a static Instance property.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestrictedAreaController : MonoBehaviour {
	
	private static RestrictedAreaController instance = null;
	public GameObject RestrictedAreaText;
	
	void Start () {
	
	}
	
	void Awake()
    {
		// Each Awake overwrites the reference, so Instance points to the most recently awakened
		// controller and is null before any has run.
		instance = this;
	}
	
	public static RestrictedAreaController Instance
    {
        get
        {
            return instance;
        }
    }
	
	public	void	ShowRestrictedArea(){
		RestrictedAreaText.SetActive(true);
	}
	
	public	void	HideRestrictedArea(){
		RestrictedAreaText.SetActive(false);
	}
	
}
