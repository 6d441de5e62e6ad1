/*
 * Exports the enemy layout of one mission's waves to a text plist. GetWaveChildParameters goes
 * through each wave root in inGameEnemyWaves and collects four enemy component kinds among its
 * children. It turns each enemy into a Hashtable of mostly string values. Waves become ArrayLists,
 * nested under "Terrorists" and then under the mission name. LoadGameConfigurations hands that
 * tree to PlistManager to write under Application.dataPath.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class TemperoryEnemyConfiguration : MonoBehaviour {

	public GameState.AllMissions mission;


	private class Enemy {
		private Vector3 position;
		private Vector3 rotation;
		private string targetTag;
		private string difficulty;
		private bool isStatic;
		private bool isStealth;
		private bool isGunner;
		private bool isSuicide;
		private float viewAngle; 
		private string index;
		private Vector3[] allPostions;
	}
	
	/// <summary>
	/// Rebuilt on each GetWaveChildParameters call. It holds one ArrayList per wave, in the order
	/// of inGameEnemyWaves, and each of those holds one Hashtable per enemy.
	/// </summary>
	public ArrayList EnemyWaves;


	/// <summary>
	/// Each entry is a wave root. GetComponentsInChildren searches the root and its descendants
	/// and, by default, skips inactive objects.
	/// </summary>
	public GameObject[] inGameEnemyWaves;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void GetWaveChildParameters ()
	{
		EnemyWaves = new ArrayList ();
		for ( int i = 0; i < inGameEnemyWaves.Length; ++i ) {
			
			// Inside a wave, entries go in a fixed order: EnemyAI, then EnemyAINew, then gunners,
			// then snipers.
			ArrayList _thisWave = new ArrayList ();
			
			//Normal Enemies
			
			EnemyAI[] enemies = inGameEnemyWaves [i].GetComponentsInChildren<EnemyAI> ();
			foreach ( EnemyAI enemy in enemies ) {		
				Hashtable _enemy = new Hashtable ();
				// Position is world x,y,z joined by commas. Invariant culture keeps 1.5 as "1.5"
				// rather than "1,5", which would clash with the comma separators under a
				// comma-decimal locale.
				_enemy.Add ("position", enemy.gameObject.transform.position.x.ToString (CultureInfo.InvariantCulture) + "," + enemy.gameObject.transform.position.y.ToString (CultureInfo.InvariantCulture) + "," + enemy.gameObject.transform.position.z.ToString (CultureInfo.InvariantCulture));
				// Rotation uses world euler angles, which Unity reports from 0 to 360, so a tilt
				// of -90 is written as 270.
				_enemy.Add ("rotation", enemy.gameObject.transform.eulerAngles.x.ToString (CultureInfo.InvariantCulture) + "," + enemy.gameObject.transform.eulerAngles.y.ToString (CultureInfo.InvariantCulture) + "," + enemy.gameObject.transform.eulerAngles.z.ToString (CultureInfo.InvariantCulture));
				_enemy.Add ("targetTag", enemy.targetTag);
				// viewAngle is stored as its own value, not turned into a string like the other
				// fields.
				_enemy.Add ("viewAngle", enemy.viewAngle);
				_enemy.Add ("difficulty", enemy.enemyDifficulty.ToString ());
				// Boolean fields are written as the strings "1" or "0".
				_enemy.Add ("isStatic", enemy.isStaticEnemy ? (1).ToString () : (0).ToString ());
				_enemy.Add ("isStealth", enemy.isStealthMode ? (1).ToString () : (0).ToString ());
				_enemy.Add ("isGunner", (0).ToString ());
				// Suicide comes from the difficulty name: any difficulty whose name contains
				// "Suicide" gives "1".
				_enemy.Add ("isSuicide", enemy.enemyDifficulty.ToString ().Contains ("Suicide") ? (1).ToString () : (0).ToString ());
				_thisWave.Add (_enemy);
				Debug.Log (_enemy);
			}

			
			//New Enemies
			
			EnemyAINew[] newenemies = inGameEnemyWaves [i].GetComponentsInChildren<EnemyAINew> ();
			foreach ( EnemyAINew newenemy in newenemies ) {		
				Hashtable _newenemy = new Hashtable ();
				_newenemy.Add ("position", newenemy.gameObject.transform.position.x.ToString (CultureInfo.InvariantCulture) + "," + newenemy.gameObject.transform.position.y.ToString (CultureInfo.InvariantCulture) + "," + newenemy.gameObject.transform.position.z.ToString (CultureInfo.InvariantCulture));
				_newenemy.Add ("rotation", newenemy.gameObject.transform.eulerAngles.x.ToString (CultureInfo.InvariantCulture) + "," + newenemy.gameObject.transform.eulerAngles.y.ToString (CultureInfo.InvariantCulture) + "," + newenemy.gameObject.transform.eulerAngles.z.ToString (CultureInfo.InvariantCulture));
				_newenemy.Add ("targetTag", newenemy.targetTag);
				_newenemy.Add ("viewAngle", newenemy.viewAngle);
				_newenemy.Add ("difficulty", newenemy.enemyDifficulty.ToString ());
				_newenemy.Add ("isStatic", newenemy.isStaticEnemy ? (1).ToString () : (0).ToString ());
				// EnemyAINew entries carry staticType and no isStealth key, so a reader must not
				// assume that every entry has the same keys.
				_newenemy.Add ("staticType", newenemy.staticEnemyType.ToString ());
				_newenemy.Add ("isGunner", (0).ToString ());
				_newenemy.Add ("isSuicide", (0).ToString ());
				_thisWave.Add (_newenemy);
				Debug.Log (_newenemy);

			}


			//Gunner Enemies
			
			EnemyGunnerAI[] gunners = inGameEnemyWaves [i].GetComponentsInChildren<EnemyGunnerAI> ();
			foreach ( EnemyGunnerAI gunner in gunners ) {		
				Hashtable _gunner = new Hashtable ();
				_gunner.Add ("position", gunner.gameObject.transform.position.x.ToString (CultureInfo.InvariantCulture) + "," + gunner.gameObject.transform.position.y.ToString (CultureInfo.InvariantCulture) + "," + gunner.gameObject.transform.position.z.ToString (CultureInfo.InvariantCulture));
				_gunner.Add ("rotation", gunner.gameObject.transform.eulerAngles.x.ToString (CultureInfo.InvariantCulture) + "," + gunner.gameObject.transform.eulerAngles.y.ToString (CultureInfo.InvariantCulture) + "," + gunner.gameObject.transform.eulerAngles.z.ToString (CultureInfo.InvariantCulture));
				_gunner.Add ("targetTag", gunner.targetTag);
				_gunner.Add ("viewAngle", gunner.viewAngle);
				_gunner.Add ("difficulty", gunner.enemyDifficulty.ToString ());
				// Gunners always write isGunner "1" and every other flag "0".
				_gunner.Add ("isStatic", (0).ToString ());
				_gunner.Add ("isStealth", (0).ToString ());
				_gunner.Add ("isGunner", (1).ToString ());
				_gunner.Add ("isSuicide", (0).ToString ());
				_thisWave.Add (_gunner);
				Debug.Log (_gunner);
				
			}


			//Sniper Enemies
			
			EnemySniperAI[] snipers = inGameEnemyWaves [i].GetComponentsInChildren<EnemySniperAI> ();
			foreach ( EnemySniperAI sniper in snipers ) {		
				Hashtable _sniper = new Hashtable ();
				_sniper.Add ("position", sniper.gameObject.transform.position.x.ToString (CultureInfo.InvariantCulture) + "," + sniper.gameObject.transform.position.y.ToString (CultureInfo.InvariantCulture) + "," + sniper.gameObject.transform.position.z.ToString (CultureInfo.InvariantCulture));
				_sniper.Add ("rotation", sniper.gameObject.transform.eulerAngles.x.ToString (CultureInfo.InvariantCulture) + "," + sniper.gameObject.transform.eulerAngles.y.ToString (CultureInfo.InvariantCulture) + "," + sniper.gameObject.transform.eulerAngles.z.ToString (CultureInfo.InvariantCulture));
				_sniper.Add ("targetTag", sniper.targetTag);
				_sniper.Add ("viewAngle", sniper.viewAngle);
				_sniper.Add ("difficulty", sniper.enemyDifficulty.ToString ());
				// Snipers write every flag as "0", so no key in the entry marks them apart from a
				// normal enemy.
				_sniper.Add ("isStatic", (0).ToString ());
				_sniper.Add ("isStealth", (0).ToString ());
				_sniper.Add ("isGunner", (0).ToString ());
				_sniper.Add ("isSuicide", (0).ToString ());
				_thisWave.Add (_sniper);
				Debug.Log (_sniper);
				
			}


			Debug.Log(_thisWave);
			EnemyWaves.Add (_thisWave);
		}
		// The final shape is: mission name -> "Terrorists" -> list of waves -> list of enemy
		// tables.
		Hashtable missionTable = new Hashtable ();
		missionTable.Add ("Terrorists", EnemyWaves);
		Hashtable mainReference = new Hashtable ();
		// The enum member's name becomes the top-level key.
		mainReference.Add (mission.ToString (), missionTable);
		LoadGameConfigurations (mainReference);
	}

	public void LoadGameConfigurations (Hashtable hashTable)
	{
		
		var levelPlist = (TextAsset)Resources.Load("Plists/TemperoryEnemyConfiguartion");
		Debug.LogError(Application.dataPath);
		// In the editor, dataPath is the Assets folder, so the file lands under Resources/Plists
		// next to the path loaded above.
		if(PlistManager.SavePlistToFile(Application.dataPath + "/Resources/Plists/" + "TemperoryEnemyConfiguartion" + ".txt", hashTable))
		{
		}
	}

}
