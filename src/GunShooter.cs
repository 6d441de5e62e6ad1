using UnityEngine;

public class GunShooter : MonoBehaviour {

	public GameObject[] Guns;//all guns array with rockets, bullets and others 
	public int CurrentGun = 0;
	public bool Shooting = false;
	public int CoolDown;

	void Start () {
		CurrentGun = 0;
		// Looks up the infotext object by name, so it must exist when this starts.
		GameObject.Find("infotext").GetComponent<GUIText>().text="Heat Seeker Missile";	
	}


	
	void OnGUI() {
		// Lists guns 1-based, one row every 20 pixels starting at y 30.
		for (int i = 0; i<Guns.Length; i++)
		GUI.Label(new Rect(30,20*i+30 , 200, 20), (i+1)+". "+Guns[i].name);
	}
	
	void Update () {
		//Here we choose gun with 1 2 3 4 ...
		if (Input.GetKeyDown("1")) {
			CurrentGun = 0;
			GameObject.Find("infotext").GetComponent<GUIText>().text="Heat Seeker Missile";
		}
		if (Input.GetKeyDown("2")) {
			CurrentGun = 1;
			GameObject.Find("infotext").GetComponent<GUIText>().text="Minigun";
		}
		if (Input.GetKeyDown("3")) {
			CurrentGun = 2;
			GameObject.Find("infotext").GetComponent<GUIText>().text="Storm Rocket";
		}
		if (Input.GetKeyDown("4")) {
			CurrentGun = 3;
			GameObject.Find("infotext").GetComponent<GUIText>().text="Cannon";
		}
		if (Input.GetKeyDown("5")) {
			CurrentGun = 4;
			GameObject.Find("infotext").GetComponent<GUIText>().text="Napalm Missile";
		}	if (Input.GetKeyDown("6")) {
			CurrentGun = 5;
			GameObject.Find("infotext").GetComponent<GUIText>().text="Grenade Launcher";
		}	if (Input.GetKeyDown("7")) {
			CurrentGun = 6;
			GameObject.Find("infotext").GetComponent<GUIText>().text="Shotgun";
		}
		
		// Release is checked before press, so press and release in one frame leaves Shooting true.
		if(Input.GetMouseButtonUp(0))
			Shooting = false;
		
		if(Input.GetMouseButtonDown(0))
			Shooting = true;
		
		if(Shooting){ //example how to make some cooldown or you can give this ability to your prefabs, u choose this

		}
	}
}
