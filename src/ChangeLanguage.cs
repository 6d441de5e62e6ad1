/*
 * Marks the active language in a list. A Language child shows its selected image when the current
 * language name contains its label text, and its unselected image otherwise. UpdateLanguage must
 * be called again after a language switch.
 */
using UnityEngine;

public class ChangeLanguage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UpdateLanguage ();
	}
	
	public void UpdateLanguage ()
	{
		Language[] languages = GetComponentsInChildren<Language> ();
		foreach (Language language in languages) {
			// This is a substring test, so a label contained in a longer language name also
			// matches.
			if(I2.Loc.LocalizationManager.CurrentLanguage.Contains(language.LanguageName.text)){
				language.selectedImage.gameObject.SetActive(true);
				language.unselectedImage.gameObject.SetActive(false);
			}else{
				language.selectedImage.gameObject.SetActive(false);
				language.unselectedImage.gameObject.SetActive(true);
			}
		}
	}


}
