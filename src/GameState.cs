/*
 * Holds the game's shared session state behind a lazily created singleton. The first access
 * through GetInstance seeds first-run PlayerPrefs values, loads the mission configuration plist
 * and the localization table, restores the chosen weapons, and creates several other singletons.
 * Other code then uses the per-mission lookups here: scene name, resource strings, and level or
 * endless-sector data taken from the loaded configuration. It also calls the mission-type
 * predicates, which test currentMission. Weapons persist in PlayerPrefs as AllGuns integers, and
 * rewards as one JSON string that GetRewards seeds with zero counts when it is absent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using ArabicSupport;


public class GameState
{
    #region Constructor
    /// <summary>
    /// Private, so the only way to build one is through GetInstance. It runs before
    /// LoadGameConfigurations and SelectWeapons, so the weapon keys written here are already in
    /// PlayerPrefs when SelectWeapons reads them.
    /// </summary>
    GameState()
    {
        // The flag is stored only after the defaults are written, so this block runs once per
        // device. On that first run M1911 and Mp5 are marked purchased and equipped, matching the
        // fallbacks SelectWeapons uses when the keys are missing.
        if(PlayerPrefs.GetInt("firstTimeLoadedSetWeapons", 0) == 0)
        {
            PlayerPrefs.SetInt("WeaponPurchased" + AllGuns.M1911.ToString(), 1);
            PlayerPrefs.SetInt("WeaponPurchased" + AllGuns.Mp5.ToString(), 1);

            PlayerPrefs.SetInt("primaryWeaponGun", (int)AllGuns.Mp5);
            PlayerPrefs.SetInt("secWeaponGun", (int)AllGuns.M1911);

            PlayerPrefs.SetInt("firstTimeLoadedSetWeapons", 1);
            PlayerPrefs.Save(); 
        }

        // Raises a stored count of 0, or a missing one, to 1. A larger saved value is never
        // lowered.
        if (PlayerPrefs.GetInt("MissionsCompleted", 0) < 1 )
        {
            PlayerPrefs.SetInt("MissionsCompleted", 1);
            PlayerPrefs.Save(); 
        }
    }
    #endregion
    #region Class and Enum Declaration
    /// <summary>
    /// One sector of an endless mission, built by GetEndlessData from one entry of the mission's
    /// "Sectors" array in the configuration.
    /// </summary>
    public class SectorData
    {
        public Vector3 cornerPosition;
        /// <summary>
        /// The sector's raw "Terrorists" entry from the configuration, kept as an ArrayList without
        /// conversion.
        /// </summary>
        public ArrayList randomWaves;
    }

    public enum AdRewardType
    {
        /// <summary>
        /// Only armor_buy is numbered explicitly. The others follow in order from 1, so inserting a
        /// member shifts the value of every member after it.
        /// </summary>
        armor_buy=0, grenade_buy, autofire_enable, hp_refill, ammo_refill, timer_refill, cash_multiplier,
        IAP_cash, IAP_medals,
        low_currency_cash, low_currency_medals, additional_cash,
        armor_equip, mission_unlock, none
    }

    public enum GameMode
    {
        Heroic, Legendary
    }

    #endregion
    
    #region Variables

    /// <summary>
    /// Stays null until LoadGameConfigurations runs. It is keyed by mission name, such as
    /// "k_Tutorial", and each value is that mission's Hashtable of settings. The Get*Data methods
    /// index into it.
    /// </summary>
    public Hashtable allGamesConfiguration = null;


    public string googlePlayURL = "https://play.store.example/apps/details?id=com.example.game";
    public string appleAppStoreURL = "https://apps.store.example/app/id0000000000";
    public string otherURL = "https://apps.store.example/app/id0000000000";
    public string supportEmail = "support@games.example";
    public string leaderboardServerURL = "http://203.0.113.10:8090/LeaderBoard/";
    public string downloadServerURL = "https://downloads.example/LeaderBoard/";

    public enum AllMissions 
    {
        /// <summary>
        /// With k_None at -1, k_Tutorial is 0 and each later member counts up by one. SceneName,
        /// SceneHash and ResourcesHash cast plain ints to this enum, so reordering members changes
        /// what those numbers select.
        /// </summary>
        k_None = -1,
        k_Tutorial,
        k_Peochar_M1,
        k_Peochar_M2,
        k_Peochar_M3,
        k_Peochar_M4,
        k_Sherdil_M1,
        k_Sherdil_M2,
        k_Sherdil_M3,
        k_Sherdil_M4,
        k_Ladha_M1,
        k_Ladha_M2,
        k_JungleDay_Easy,
        k_JungleDay_Hostages,
        k_PathwayToTunnel_Part1,
        k_PathwayToTunnel_Part2,
        k_TunnelBombs,
        k_TunnelDark,
        k_JungleNight_First,
        k_JungleNight_Sniper,
        k_JungleNight_Getaway,
        k_CompoundNight_Boss,
        k_CompoundDay_Gunners,
        k_CompoundDay_Bombers,
        k_PathwayBackwards_Part1,
        k_PathwayBackwards_Part2,
        k_TunnelHostages_Legendary,
        k_JungleDaySniper_Legendary,
        k_JungleNightStealth_Legendary,
        k_CompoundNight_StealthHostage,
        k_CompoundNight_Documents,
        k_TunnelCollection,
        k_TunnelDestruction,
        k_PathwayRescue_Hostage,
        k_PathwayDocuments,
        k_PathwayBlockage,
        k_SeaPortFirst,
        k_SeaPortSecond,
        k_SeaPortCollection,
        k_SeaPortSniper,
        k_SeaPortEnemySnipers,
        k_SeaPortSniper2,
        k_SeaPortEnemyBazookas,
        k_SeaPortNight_CarGunners,
        k_SeaPortNight_CarProtect,
        k_SeaPortNight_Flares,
        k_SeaPortNight_Thunder,
        k_SeaPortNight_Escape,
        k_JungleDay_Endless,
        k_JungleNight_Endless,
        k_SeaPort_Endless,
        k_SeaPortNight_Endless
    };

    /// <summary>
    /// Guns are saved to PlayerPrefs as these integer values, under "primaryWeaponGun" and
    /// "secWeaponGun". Inserting or reordering members makes saved values name different guns.
    /// GetGun and GetIndex use their own 0–10 numbering, not these values.
    /// </summary>
    public enum AllGuns { Unarmed, Knife, M1911, Shotgun, Mp5, AK47, M4, Sniper, Katana, AK47_1, AK47_2, 
        M4_4, M4_1, Sniper_1, Katana_1, Shotgun_1, M4_3, Katana_2, Sniper_2, M4_2, M1911S, G3, MachineGun };

    /// <summary>
    /// Only primaryWeapon and secondaryWeapon are overwritten by SelectWeapons. currentWeapon and
    /// tertiaryWeapon keep these initial values until other code sets them. The weapon predicates
    /// below all test currentWeapon.
    /// </summary>
    public AllGuns currentWeapon = AllGuns.Knife;
    public AllGuns primaryWeapon = AllGuns.M4;
    public AllGuns secondaryWeapon = AllGuns.G3;
    public AllGuns tertiaryWeapon = AllGuns.Sniper_2;
    public ArrayList playerWeaponsInInventory = new ArrayList();
    public bool shouldAllowWeaponSwitch = true;

    public enum MissionStartStatus { mss_FreshStart, mss_NormalRestart, mss_SavedRestart };
    public enum EnemyDifficulty 
    {
        Normal1, Normal2, Normal3, Normal4, Normal5,
        Gunner1, Gunner2, Gunner3, Gunner4,
        Static1, Static2, Static3, Static4, Static5,
        Stealth1, Stealth2, Stealth3, Stealth4, Stealth99,
        Sniper1, Sniper2, Sniper3, Sniper4,
        Suicide1, Suicide2, Suicide3, Suicide4,
        Grenade1, Grenade2, Grenade3, Grenade4,
        Cover05, Cover07, Cover1, Cover2, Cover3, Cover4, Cover99, CoverE,
        Bazooka1
    };

    public int medalsRewardAmount = 2;
    public int cashRewardAmount = 15;
    /// <summary>
    /// Serves twice in GetTotalStarsForCurrentMode: as the number of star keys summed, and as the
    /// offset where legendary level numbers begin.
    /// </summary>
    public int totalMissionsHeroic = 36;

    /// <summary>
    /// Stored as the name of a GameMode member, not the enum itself. SelectWeapons sets it to
    /// "Heroic", and GetTotalStarsForCurrentMode compares it with GameMode.Legendary.ToString().
    /// </summary>
    public string currentGameMode;

    public int lastSelectedChapter = -1;
    public AllMissions currentMission = AllMissions.k_Ladha_M2;
    public int lastMission = 10;

    public MissionStartStatus missionStartStatus;
    public int overrideCurrentWaveIndex;
    public Vector3 overridePlayerPosition;
    public bool isInTutorial;
    public bool isBonusGiven;
    public bool shouldFinishLevel;
    public bool showAllWeapons;
    public bool openMissionScreen; 

    /// <summary>
    /// Assigned only inside GetInstance.
    /// </summary>
    static GameState instance = null;
    
    public string currentMissionTitle = "not available";

    /// <summary>
    /// One dictionary per localization row, keyed by column. GetLocalizedString reads the "Term"
    /// column and a column named after the requested language.
    /// </summary>
    public List<Dictionary<string, object>> allLocalizationData;
    
    #endregion
    
    #region Property
    public static GameState GetInstance
    {
        get
        {
            // The new object is stored in instance before the calls that follow. So if any of
            // them, or the singletons touched after them, read GameState.GetInstance, they get
            // this object rather than building another. The locals below are not used afterwards;
            // reading each GetInstance only creates those singletons here.
            if (instance == null)
            {
                instance = new GameState();
                instance.LoadGameConfigurations();
                instance.SelectWeapons();

                AnalyticsManager analyticsManager = AnalyticsManager.GetInstance;

                WeaponProperties weaponProperties = WeaponProperties.GetInstance;

                MissionDetails missionDetails = MissionDetails.GetInstance;

                Achievements.AchievementsManager achievementsManager = Achievements.AchievementsManager.GetInstance;

                BookingInterface bookingInterface = BookingInterface.GetInstance;
            }

            return instance;
        }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Casts the number to AllMissions and returns a fixed string for the compound, tunnel, jungle
    /// and pathway groups. Every other mission, including 0 (k_Tutorial) and any number outside the
    /// enum, gets the first string.
    /// </summary>
    public string ResourcesHash(int missionNum)
    {
        AllMissions mission = (AllMissions)missionNum;

        string value = "e6e305f43fd5af1a2d4e1d43ded0f722";

        switch (mission)
        {
            case AllMissions.k_CompoundDay_Gunners:
            case AllMissions.k_CompoundDay_Bombers:
                value = "e756085e53dd552563776a1140e30847";
                break;
            case AllMissions.k_CompoundNight_Boss:
            case AllMissions.k_CompoundNight_StealthHostage:
            case AllMissions.k_CompoundNight_Documents:
                value = "60cbc0eaecb6e71255f2e4fbee191beb";
                break;

            case AllMissions.k_TunnelBombs:
            case AllMissions.k_TunnelDark:
            case AllMissions.k_TunnelCollection:
                value = "199db1c484d57bd582644f7b0630834b";
                break;

            case AllMissions.k_JungleDay_Easy:
            case AllMissions.k_JungleDay_Hostages:
            case AllMissions.k_JungleDaySniper_Legendary:
            case AllMissions.k_JungleDay_Endless:
                value = "da726e8c59d00d7689a5bf68d0f5da4a";
                break;
            case AllMissions.k_JungleNight_First:
            case AllMissions.k_JungleNight_Sniper:
            case AllMissions.k_JungleNight_Getaway:
            case AllMissions.k_JungleNightStealth_Legendary:
            case AllMissions.k_JungleNight_Endless:
                value = "9172fed6167d7cf6fe00345ad273bd9c";
                break;

            case AllMissions.k_PathwayToTunnel_Part1:
            case AllMissions.k_PathwayToTunnel_Part2:
            case AllMissions.k_PathwayBackwards_Part1:
            case AllMissions.k_PathwayBackwards_Part2:
            case AllMissions.k_PathwayRescue_Hostage:
            case AllMissions.k_PathwayDocuments:
            case AllMissions.k_PathwayBlockage:
                value = "eb3343e3a8280fa3b4479c1d6f048d5f";
                break;

        }

        return value;
    }

    /// <summary>
    /// Works like ResourcesHash but with its own set of strings and groups. Any mission not listed
    /// returns the first string.
    /// </summary>
    public string SceneHash(int missionNum)
    {
        AllMissions mission = (AllMissions)missionNum;

        string value = "97e4735f6455a97f8c8a3ea66b0e26bc";

        switch (mission)
        {
            case AllMissions.k_CompoundDay_Gunners:
            case AllMissions.k_CompoundDay_Bombers:
                value = "1a9e986c571c2957750cb977c1b6233c";
                break;

            case AllMissions.k_CompoundNight_Boss:
            case AllMissions.k_CompoundNight_StealthHostage:
            case AllMissions.k_CompoundNight_Documents:
                value = "970246731d90528000540d41d6077929";
                break;

            case AllMissions.k_TunnelBombs:
            case AllMissions.k_TunnelDark:
            case AllMissions.k_TunnelCollection:
            case AllMissions.k_TunnelDestruction:
                value = "8ba6380aacce3f8529d1f97bfc983435";
                break;

            case AllMissions.k_JungleDay_Easy:
            case AllMissions.k_JungleDay_Hostages:
            case AllMissions.k_JungleDaySniper_Legendary:
                value = "f9cf195099d93e3c016fcae85f2e4eca";
                break;
            case AllMissions.k_JungleNight_First:
            case AllMissions.k_JungleNight_Sniper:
            case AllMissions.k_JungleNight_Getaway:
                value = "6fe0b9ce564c68d67c0d366239cf45a6";
                break;

            case AllMissions.k_PathwayToTunnel_Part1:
            case AllMissions.k_PathwayToTunnel_Part2:
            case AllMissions.k_PathwayBackwards_Part1:
            case AllMissions.k_PathwayBackwards_Part2:
            case AllMissions.k_PathwayRescue_Hostage:
            case AllMissions.k_PathwayDocuments:
            case AllMissions.k_PathwayBlockage:
                value = "b1044fa3767b3b2fdae943a5efe2f2f1";
                break;

        }

        return value;
    }

    /// <summary>
    /// Maps a mission number to the Unity scene it plays in. For example, 3 casts to k_Peochar_M3
    /// and gives "PeocharScene3", while 0 (k_Tutorial) is not listed and falls back to "GamePlay4",
    /// as do the jungle-night missions.
    /// </summary>
    public string SceneName(int missionNum)
    {
        AllMissions mission = (AllMissions)missionNum;

        string value = "GamePlay4";

        switch (mission)
        {
            case AllMissions.k_CompoundDay_Gunners:
            case AllMissions.k_CompoundDay_Bombers:
                value = "GamePlay2";
                break;
            case AllMissions.k_CompoundNight_Boss:
            case AllMissions.k_CompoundNight_StealthHostage:
            case AllMissions.k_CompoundNight_Documents:
                value = "GamePlay3";
                break;

            case AllMissions.k_TunnelBombs:
            case AllMissions.k_TunnelDark:
            case AllMissions.k_TunnelHostages_Legendary:
            case AllMissions.k_TunnelCollection:
            case AllMissions.k_TunnelDestruction:
                value = "GamePlay5";
                break;

            case AllMissions.k_JungleDay_Easy:
            case AllMissions.k_JungleDay_Hostages:
            case AllMissions.k_JungleDaySniper_Legendary:
            case AllMissions.k_JungleDay_Endless:
                value = "GamePlay1";
                break;
            case AllMissions.k_JungleNight_First:
            case AllMissions.k_JungleNight_Sniper:
            case AllMissions.k_JungleNight_Getaway:
            case AllMissions.k_JungleNightStealth_Legendary:
            case AllMissions.k_JungleNight_Endless:
                value = "GamePlay4";
                break;

            case AllMissions.k_PathwayToTunnel_Part1:
            case AllMissions.k_PathwayToTunnel_Part2:
            case AllMissions.k_PathwayBackwards_Part1:
            case AllMissions.k_PathwayBackwards_Part2:
            case AllMissions.k_PathwayRescue_Hostage:
            case AllMissions.k_PathwayDocuments:
            case AllMissions.k_PathwayBlockage:
                value = "GamePlay6";
                break;
            case AllMissions.k_SeaPortFirst:
            case AllMissions.k_SeaPortSecond:
            case AllMissions.k_SeaPortCollection:
            case AllMissions.k_SeaPortSniper:
            case AllMissions.k_SeaPortEnemySnipers:
            case AllMissions.k_SeaPortSniper2:
            case AllMissions.k_SeaPortEnemyBazookas:
            case AllMissions.k_SeaPort_Endless:
                value = "GamePlay7";
                break;
            case AllMissions.k_SeaPortNight_CarGunners:
            case AllMissions.k_SeaPortNight_CarProtect:
            case AllMissions.k_SeaPortNight_Flares:
            case AllMissions.k_SeaPortNight_Thunder:
            case AllMissions.k_SeaPortNight_Escape:
            case AllMissions.k_SeaPortNight_Endless:
                value = "GamePlay8";
                break;
            case AllMissions.k_Peochar_M1:
                value = "PeocharScene";
                break;
            case AllMissions.k_Peochar_M2:
                value = "PeocharScene2";
                break;
            case AllMissions.k_Peochar_M3:
                value = "PeocharScene3";
                break;
            case AllMissions.k_Peochar_M4:
                value = "PeocharScene4";
                break;

            case AllMissions.k_Sherdil_M1:
                value = "SherdilScene1";
                break;
            case AllMissions.k_Sherdil_M2:
                value = "SherdilScene2";
                break;
            case AllMissions.k_Sherdil_M3:
                value = "SherdilScene3";
                break;
            case AllMissions.k_Sherdil_M4:
                value = "SherdilScene4";
                break;

            case AllMissions.k_Ladha_M1:
                value = "LadhaScene1";
                break;
            case AllMissions.k_Ladha_M2:
                value = "LadhaScene2";
                break;
        }
        return value;
    }

    public string MissionName(AllMissions missionNum)
    {
        string value = "No Name";

        value = GameState.GetInstance.currentMissionTitle;

        return value;
    }

    #region Weapons Handler
    /// <summary>
    /// Reads the saved primary and secondary guns, using Mp5 and M1911 when the keys are missing.
    /// It resets the mode to Heroic and appends twelve guns to playerWeaponsInInventory. The list
    /// is not cleared first, so each extra call appends the same twelve again.
    /// </summary>
    public void SelectWeapons()
    {
        primaryWeapon = (AllGuns)PlayerPrefs.GetInt("primaryWeaponGun", (int)AllGuns.Mp5);
        secondaryWeapon = (AllGuns)PlayerPrefs.GetInt("secWeaponGun", (int)AllGuns.M1911);
        currentGameMode = GameMode.Heroic.ToString();

        playerWeaponsInInventory.Add(AllGuns.M1911);
        playerWeaponsInInventory.Add(AllGuns.Shotgun);
        playerWeaponsInInventory.Add(AllGuns.Mp5);
        playerWeaponsInInventory.Add(AllGuns.AK47);
        playerWeaponsInInventory.Add(AllGuns.M4);
        playerWeaponsInInventory.Add(AllGuns.Sniper);
 
        playerWeaponsInInventory.Add(AllGuns.AK47_2);
        playerWeaponsInInventory.Add(AllGuns.Sniper_1);
        playerWeaponsInInventory.Add(AllGuns.Shotgun_1);
        playerWeaponsInInventory.Add(AllGuns.M4_3);
        playerWeaponsInInventory.Add(AllGuns.Sniper_2);
        playerWeaponsInInventory.Add(AllGuns.G3);
    }
    /// <summary>
    /// Maps a 0–10 position to a gun, in an order separate from the AllGuns values. Any other
    /// index, negative or above 10, returns M1911, the same as 0.
    /// </summary>
    public AllGuns GetGun(int index)
    {
        if (index == 0)
        {
            return AllGuns.M1911;
        }
        if (index == 1)
        {
            return AllGuns.Mp5;
        }   
        if (index == 2)
        {
            return AllGuns.AK47;
        }
        if (index == 3)
        {
            return AllGuns.Shotgun;
        }
        if (index == 4)
        {
            return AllGuns.M4;
        }
        if (index == 5)
        {
            return AllGuns.Sniper;
        }
        if (index == 6)
        {
            return AllGuns.AK47_2;
        }
        if (index == 7)
        {
            return AllGuns.Sniper_1;
        }
        if (index == 8)
        {
            return AllGuns.Shotgun_1;
        }
        if (index == 9)
        {
            return AllGuns.M4_3;
        }
        if (index == 10)
        {
            return AllGuns.Sniper_2;
        }
        else
        {
            return AllGuns.M1911;
        }
    }

    /// <summary>
    /// Inverse of GetGun for the eleven guns it lists, so GetGun(GetIndex(AllGuns.AK47)) is AK47 by
    /// way of index 2. Any other gun, such as G3 or Knife, returns 0 and so maps back to M1911.
    /// </summary>
    public int GetIndex(AllGuns guns)
    {
        if (guns == AllGuns.M1911)
        {
            return 0;
        }
        if (guns == AllGuns.Mp5)
        {
            return 1;
        }
        if (guns == AllGuns.AK47)
        {
            return 2;
        }
        if (guns == AllGuns.Shotgun)
        {
            return 3;
        }
        if (guns == AllGuns.M4)
        {
            return 4;
        }
        if (guns == AllGuns.Sniper)
        {
            return 5;
        }
        if (guns == AllGuns.AK47_2)
        {
            return 6;
        }
        if (guns == AllGuns.Sniper_1)
        {
            return 7;
        }
        if (guns == AllGuns.Shotgun_1)
        {
            return 8;
        }
        if (guns == AllGuns.M4_3)
        {
            return 9;
        }
        if (guns == AllGuns.Sniper_2)
        {
            return 10;
        }
        return 0;
    }
    #endregion

    #region Game Configuration Handler

    /// <summary>
    /// Replaces allGamesConfiguration with a fresh table each call and fills it from the
    /// "Plists/GameConfigurations" text asset in Resources. It also reloads allLocalizationData
    /// from the localization CSV, which GetLocalizedString needs.
    /// </summary>
    public void LoadGameConfigurations()
    {
        allGamesConfiguration = new Hashtable();

        TextAsset plistAsset = Resources.Load("Plists/GameConfigurations") as TextAsset;

        if (PlistManager.ParsePListFile(plistAsset.text, ref allGamesConfiguration))
        {
            
        }

        allLocalizationData = PRIDERIX_CSVReader.Read("YALGHARLocalizationFile");
    }

     /// <summary>
     /// Returns null when the configuration has not been loaded, when the name is not a key, or
     /// when its value is not a Hashtable.
     /// </summary>
     public Hashtable GetLevelData(string missionName)
    {
        Hashtable missionHashTable=null;
        if (allGamesConfiguration != null)
        {
            missionHashTable = allGamesConfiguration[missionName] as Hashtable;
        }

        return missionHashTable;
    }

     /// <summary>
     /// Same lookup as GetLevelData with the key fixed to "k_Tutorial".
     /// </summary>
     public Hashtable GetLevelDataTutorial()
     {
         Hashtable missionHashTable = null;
         if (allGamesConfiguration != null)
         {
             missionHashTable = allGamesConfiguration["k_Tutorial"] as Hashtable;
         }

         return missionHashTable;
     }

    /// <summary>
    /// Builds one SectorData per entry of the mission's "Sectors" array, keeping the array's order.
    /// Each entry must be a Hashtable with a "cornerPosition" string in ParseVector3's format. Its
    /// "Terrorists" value must be an ArrayList or null.
    /// </summary>
    public List<SectorData> GetEndlessData(string missionName)
    {
        Hashtable missionHashTable = null;
        if (allGamesConfiguration != null)
        {
            missionHashTable = allGamesConfiguration[missionName] as Hashtable;
        }

        ArrayList SectorsArray = (ArrayList)missionHashTable["Sectors"];

        List<SectorData> allSectors = new List<SectorData>();

        foreach(Hashtable sector in SectorsArray)
        {
            SectorData newSectorData = new SectorData();
            newSectorData.cornerPosition = ParseVector3((string)sector["cornerPosition"]);
            newSectorData.randomWaves = (ArrayList) sector["Terrorists"];

            allSectors.Add(newSectorData);
        }
        return allSectors;
    }

    /// <summary>
    /// Expects three comma-separated numbers, for example "1.5,0,-2" gives (1.5, 0, -2). Fewer than
    /// three parts throws IndexOutOfRange. The numbers take a decimal point whatever the device's
    /// culture.
    /// </summary>
    public Vector3 ParseVector3(string sourceString)
    {
        string[] newStringArray = null;
        Vector3 returnVector = Vector3.zero;

        newStringArray = new string[0];
        // Splits on the single comma character. Parts beyond the third are ignored, so "1,2,3,4"
        // still gives (1, 2, 3).
        newStringArray = (sourceString.Split(","[0]));

        returnVector = new Vector3(float.Parse(newStringArray[0], CultureInfo.InvariantCulture), float.Parse(newStringArray[1], CultureInfo.InvariantCulture), float.Parse(newStringArray[2], CultureInfo.InvariantCulture));
        return returnVector;
    }
    #endregion

    /// <summary>
    /// False only for Knife and the three sniper guns. Every other value, including Unarmed and
    /// MachineGun, returns true.
    /// </summary>
    public bool AutoFireValid()
    {
        if (currentWeapon != AllGuns.Sniper_1 && currentWeapon != AllGuns.Sniper_2 && 
            currentWeapon != AllGuns.Sniper && currentWeapon != AllGuns.Knife)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Covers Sniper, Sniper_1 and Sniper_2, the same snipers that AutoFireValid excludes.
    /// </summary>
    public bool CurrentWeaponIsSniper()
    {
        if (currentWeapon == AllGuns.Sniper_1 || currentWeapon == AllGuns.Sniper_2 ||
            currentWeapon == AllGuns.Sniper)
        {
            return true;
        }
        return false;
    }

    public bool CurrentWeaponIsMachineGun()
    {
        if (currentWeapon == AllGuns.MachineGun)
        {
            return true;
        }
        return false;
    }

    public int GetTotalStarsForCurrentMode()
    {
        int totalStars = 0;

        
        // Sums the keys "rewards" + mode + level for totalMissionsHeroic levels. In Heroic mode that
        // is "rewardsHeroic1" through "rewardsHeroic36"; legendary levels are numbered after the
        // heroic ones, "rewardsLegendary37" on. Absent keys add 0.
        int first = GameState.GetInstance.currentGameMode == GameMode.Legendary.ToString() ? GameState.GetInstance.totalMissionsHeroic : 0;
        for (int i = 0; i < GameState.GetInstance.totalMissionsHeroic; i++)
        {
            totalStars += PlayerPrefs.GetInt("rewards" + GameState.GetInstance.currentGameMode + (first + i + 1), 0);

        }

        // In debug mode an integer typed into the GUI's additionalStars field is added to the
        // total, and the text is saved under "additionalStarsField". For example, 20 stored stars
        // plus "5" gives 25. Text that does not parse as an integer adds nothing and is not saved.
        if (GUIManager.Instance && GUIManager.Instance.debugMode)
        {
            int converted = 0;
            if (int.TryParse(GUIManager.Instance.additionalStars.text, out converted))
            {
                totalStars += int.Parse (GUIManager.Instance.additionalStars.text);
                PlayerPrefs.SetString("additionalStarsField", GUIManager.Instance.additionalStars.text);
            }
        }

        return totalStars;
    }

    /// <summary>
    /// True for exactly twelve missions: the three jungle-night ones, the jungle-night stealth
    /// legendary, all five tunnel missions and the three compound-night missions. Every other value
    /// of currentMission returns false.
    /// </summary>
    public bool IsNightMission()
    {
        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper || 
            GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Getaway ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDark ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelCollection ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDestruction ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNightStealth_Legendary ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Documents)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// These three missions are also the first, second and fourth in IsHostageMission. So whenever
    /// this returns true, IsHostageMission does too.
    /// </summary>
    public bool IsHostageStealthMission()
    {
        if (GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage ||
            GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary)
        {
            return true;
        }
        return false;
    }

    public bool IsHostageMission()
    {
        if (GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage ||
           GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage ||
           GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages ||
           GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary)
        {
            return true;
        }
        return false;
    }

    public bool CheckIsGameDownloaded(int _gameID)
    {
        return true;
    }

    #region NonSpecific
    /// <summary>
    /// Sorts the list in place, in ascending order, by swapping. Each pass i swaps in any later
    /// element that is smaller than slot i. For example, [3, 1, 2] becomes [1, 3, 2] after i = 0
    /// and [1, 2, 3] after i = 1. Every element must be a boxed int, or the casts throw. An empty
    /// list is left unchanged.
    /// </summary>
    public void SortArray(ArrayList arr)
    {
        for (int i = 0; i < arr.Count; i++)
        {
            for (int j = i + 1; j < arr.Count; j++)
            {
                if ((int)arr[j] < (int)arr[i])
                {
                    int temp = (int)arr[j];
                    arr[j] = arr[i];
                    arr[i] = temp;
                }
            }
        }
    }
    #endregion

    #region Timer Available
    /// <summary>
    /// True when either the bomb manager or the hostage manager exists and reports activeInScene.
    /// The bomb manager is checked first.
    /// </summary>
    public bool TimerAvailable()
    {
        if (BombManager.Instance && BombManager.Instance.activeInScene)
        {
            return true;
        }

        if (HostageManager.Instance && HostageManager.Instance.activeInScene)
        {
            return true;
        }
        return false;
    }

    #endregion

    /// <summary>
    /// Searches the rows in order, ignoring dots and letter case on both sides, so "Main.Menu"
    /// matches a term "mainmenu". On a match, "English" returns the code term with its dots removed
    /// ("MainMenu"). Other languages return that row's column for the language; Arabic and Persian
    /// text goes through ArabicFixer.Fix first. If the column is missing, or no row matches, the
    /// original argument comes back, dots included. An empty term returns at once without
    /// searching.
    /// </summary>
    public string GetLocalizedString(string termFromCode, string language)
    {
        
        if (termFromCode == string.Empty)
        {
            return termFromCode;
        }

        string finalString = termFromCode;

        for (int i = 0; i < allLocalizationData.Count; i++)
        {

            Dictionary<string, object> dict = allLocalizationData[i];
            if (dict.ContainsKey("Term"))
            {
                    string term = (string)dict["Term"];

                    term = term.Replace(".", string.Empty);
                    termFromCode = termFromCode.Replace(".", string.Empty);

                    if (term.ToLower() == termFromCode.ToLower())
                    {

                        if (language == "English")
                        {
                            finalString = termFromCode;
                        }
                        else
                        {
                            
                            if (dict.ContainsKey(language))
                            {
                                finalString = (string)allLocalizationData[i][language];
                                if (language == "Arabic" || language == "Persian")
                                {
                                    finalString = ArabicFixer.Fix(finalString);
                                }
                            }
                            else
                            {
                                Debug.Log("Language not found");
                            }
                        }
                       
                        return finalString;
                    }

                    // Logs only when the last row has a "Term" key. If that row lacks one, an
                    // unmatched term goes unlogged.
                    if (i == allLocalizationData.Count - 1)
                    {
                        Debug.Log("LOCALIZATION KEY NOT FOUND = " + termFromCode);
                    }

                    
            }
        }
        return finalString;
    }
    #endregion

    #region Rewards Saving
    /// <summary>
    /// A non-empty string is stored as given, without decoding it. Null or empty stores the six
    /// reward keys at zero instead. Whatever is stored here is later decoded by GetRewards.
    /// </summary>
    public void SaveRewardsFromWebService(string _rewards)
    {
        string str = null;

        if (_rewards != null && _rewards != string.Empty)
        {
            Debug.Log("Rewards = " + _rewards);
            str = _rewards;
        }
        else
        {
            Hashtable allRewards = new Hashtable();

            allRewards.Add("RedStripe", 0);
            allRewards.Add("GoldenStripe", 0);
            allRewards.Add("Sitara_e_Basalat", 0);
            allRewards.Add("Tamgha_e_Basalat", 0);
            allRewards.Add("CommendationCard", 0);
            allRewards.Add("ImtiaziSanad", 0);

            str = easy.JSON.JsonEncode(allRewards);
        }

        PlayerPrefs.SetString("TGR_Rewards", str);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Encodes the table as JSON under "TGR_Rewards". Null stores the same six zero-count keys as
    /// SaveRewardsFromWebService.
    /// </summary>
    public void SaveRewards(Hashtable _rewards)
    {
        string str = null;

        if (_rewards != null)
        {
            str = easy.JSON.JsonEncode(_rewards);
        }
        else
        {
            Hashtable allRewards = new Hashtable();

            allRewards.Add("RedStripe", 0);
            allRewards.Add("GoldenStripe", 0);
            allRewards.Add("Sitara_e_Basalat", 0);
            allRewards.Add("Tamgha_e_Basalat", 0);
            allRewards.Add("CommendationCard", 0);
            allRewards.Add("ImtiaziSanad", 0);

            str = easy.JSON.JsonEncode(allRewards);
        }
        
        

        PlayerPrefs.SetString("TGR_Rewards", str);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// When nothing has been saved, this writes the zero-count defaults through SaveRewards(null)
    /// first. The decode then always works on a stored string. The result is cast to Hashtable, so
    /// the stored JSON must be an object.
    /// </summary>
    public Hashtable GetRewards()
    {
        Hashtable allRewards = null;

        string str = null;

        if (PlayerPrefs.HasKey("TGR_Rewards"))
        {
            str = PlayerPrefs.GetString("TGR_Rewards");
            allRewards = (Hashtable)easy.JSON.JsonDecode(str);
        }
        else
        {
            SaveRewards(null);
            str = PlayerPrefs.GetString("TGR_Rewards");
            allRewards = (Hashtable)easy.JSON.JsonDecode(str);
        }

        Debug.Log(str);
        return allRewards;
    }

    /// <summary>
    /// Returns the stored JSON without decoding it. Before any save this is PlayerPrefs'
    /// empty-string default, because it does not seed defaults the way GetRewards does.
    /// </summary>
    public string GetRewardsForWebService()
    {
        return PlayerPrefs.GetString("TGR_Rewards");
    }
    #endregion
}
