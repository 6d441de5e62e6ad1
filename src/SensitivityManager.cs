/*
 * Keeps three control sensitivities in sync between the sliders and PlayerPrefs, and exposes the
 * most recently awakened instance through a static property. On Awake and OnEnable it loads the
 * stored values, writing the inspector defaults first if DefaultSettingsSet is unset, and pushes
 * them to the sliders. On OnDisable it reads the sliders back, saves the values and reapplies
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
public class SensitivityManager : MonoBehaviour
{
	static SensitivityManager instance;

	public static SensitivityManager Instance {
		get { return instance; }
	}

	public Slider senSlider;
	public Slider gyroSlider;
	public Slider enginePowerSlider;
	public Text sensLabel;
	public float sensitivity=2.5f;
	public float enginePowersensitivity=12f;
	public float gyrosensitivity=50f;

	void Awake ()
	{
		instance = this;
		SetDefaultValues ();
	}

	void OnDisable ()
	{
		SetSensitivities ();
	}

	void OnEnable ()
	{
		SetDefaultValues ();
	}

	void SetDefaultValues ()
	{
		// The flag means the defaults are written only on the first run; later runs keep whatever
		// the player saved.
		if (PlayerPrefs.GetInt ("DefaultSettingsSet", 0) == 0) {
			PlayerPrefs.SetFloat ("Sensitivity", sensitivity);
			PlayerPrefs.SetFloat ("gyroSensitivity", gyrosensitivity);
			PlayerPrefs.SetFloat ("enginePowerSensitivity", enginePowersensitivity);
			PlayerPrefs.SetInt ("DefaultSettingsSet", 1);
			PlayerPrefs.Save ();
		}
		sensitivity = PlayerPrefs.GetFloat ("Sensitivity");
		gyrosensitivity = PlayerPrefs.GetFloat ("gyroSensitivity");
		enginePowersensitivity = PlayerPrefs.GetFloat ("enginePowerSensitivity");
		UpdateSensitivity ();
	}

	void UpdateSensitivity ()
	{
		senSlider.value = sensitivity;
		gyroSlider.value = gyrosensitivity;
		enginePowerSlider.value = enginePowersensitivity;
	}

	public void saveSensitivity ()
	{
		sensitivity = senSlider.value;
		PlayerPrefs.SetFloat ("Sensitivity", sensitivity);
		enginePowersensitivity = enginePowerSlider.value;
		PlayerPrefs.SetFloat ("enginePowerSensitivity", enginePowersensitivity);

		gyrosensitivity = gyroSlider.value;
		PlayerPrefs.SetFloat ("gyroSensitivity", gyrosensitivity);
		PlayerPrefs.Save ();
	}

	public void SetSensitivities ()
	{
		// Because saving happens first, the sliders are then set to the very values just read from
		// them.
		saveSensitivity ();
		UpdateSensitivity ();
	}
}
