/*
 * A lazily created singleton that holds the primary and secondary character choices. It loads them
 * from PlayerPrefs on first access and writes each choice back whenever it is set. With nothing
 * saved, both default to index 0, so the constructor replaces the c_Qatalya initializer for
 * secondaryCharacter with c_Fredrico.
 */
using UnityEngine;

public class CharacterPreferences {   

    private static CharacterPreferences instance = null;

    public enum AllCharacters
    {
        c_Fredrico,
        c_Qatalya,
    }
    public AllCharacters primaryCharacter = AllCharacters.c_Fredrico;
    public AllCharacters secondaryCharacter = AllCharacters.c_Qatalya;

    public const string pp_primaryCharacter = "primaryCharacter";
    public const string pp_secondaryCharacter = "secondaryCharacter";

    private CharacterPreferences()
    {       
        SelectPrimaryCharacter(PlayerPrefs.GetInt(pp_primaryCharacter, 0));
        SelectSecondaryCharacter(PlayerPrefs.GetInt(pp_secondaryCharacter, 0));
    }

    public static CharacterPreferences GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new CharacterPreferences();
            }
            return instance;
        }
    }

    /// <summary>
    /// The int is cast straight to the enum and saved unchanged, so both select methods store
    /// whatever index they receive.
    /// </summary>
    public void SelectPrimaryCharacter(int index)
    {
        primaryCharacter = (AllCharacters)index;
        PlayerPrefs.SetInt(pp_primaryCharacter, index);
    }
    public void SelectSecondaryCharacter(int index)
    {
        secondaryCharacter = (AllCharacters)index;
        PlayerPrefs.SetInt(pp_secondaryCharacter, index);
    }
}
