using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// The pickup notice on the HUD (the object tagged "PowerUp"): shows what was picked up for a
/// moment.
/// </summary>
public class PowerUpNotifier : MonoBehaviour
{
	public Text notifyText;
	public float showTime = 2f;

	void Start()
	{
		notifyText.gameObject.SetActive(false);
	}

	public void Picked(string text)
	{
		notifyText.text = GameState.GetInstance.GetLocalizedString(text, LocalizationManager.CurrentLanguage);
		notifyText.gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	void Hide()
	{
		notifyText.gameObject.SetActive(false);
	}
}
