/*
 * Picks the localization language once from the device's system language, maps ten languages by
 * name, and falls back to English for any other.
 */
using UnityEngine;
using I2.Loc;

public class DefaultLanguageSelector : MonoBehaviour {

    /// <summary>
    /// This runs in Awake, so the language is set before Start runs on objects loaded with it.
    /// </summary>
    void Awake()
    {

        if (Application.systemLanguage == SystemLanguage.Arabic)
        {	
             // Arabic and English are given as literals, while the other branches use the enum
             // member name, so French becomes the string French.
             LocalizationManager.CurrentLanguage = "Arabic";
		}
		else if (Application.systemLanguage == SystemLanguage.English)	
		{
			LocalizationManager.CurrentLanguage = "English";
		}
        else if(Application.systemLanguage == SystemLanguage.French)
        {
            LocalizationManager.CurrentLanguage = SystemLanguage.French.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            LocalizationManager.CurrentLanguage =SystemLanguage.German.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            LocalizationManager.CurrentLanguage = SystemLanguage.Japanese.ToString();
            
        }

        else if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            // ChineseSimplified and ChineseTraditional are separate enum members that are not
            // matched here, so they reach the English fallback.
            LocalizationManager.CurrentLanguage = SystemLanguage.Chinese.ToString();
        }

        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {

            LocalizationManager.CurrentLanguage = SystemLanguage.Portuguese.ToString();
        }

        else if(Application.systemLanguage == SystemLanguage.Spanish)
        {
            LocalizationManager.CurrentLanguage = SystemLanguage.Spanish.ToString();

        }

        else if(Application.systemLanguage == SystemLanguage.Turkish)
        {
            LocalizationManager.CurrentLanguage = SystemLanguage.Turkish.ToString();

        }
         else if(Application.systemLanguage == SystemLanguage.Russian)
        {
            LocalizationManager.CurrentLanguage = SystemLanguage.Russian.ToString();

        }

		else
		{ 
			// Any system language not listed above, including Unknown, lands here and selects
			// English.
			LocalizationManager.CurrentLanguage = SystemLanguage.English.ToString();
 		}

     
    }

	// Update is called once per frame
	void Update () {
		
	}
}
