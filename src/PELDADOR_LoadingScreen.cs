/*
 * Runs the loading step for the current mission: Start records FirstPlay and opens the mission's
 * scene by name. Another path copies the mission's scene and resource bundles from streaming
 * assets into persistent storage one at a time, then starts LoadLocalGame. When loadLocalComplete
 * arrives, it opens the first scene inside the loaded scene bundle.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;


public class PELDADOR_LoadingScreen : MonoBehaviour
{
	private int counter;
	private bool isGameLoaded;
	private System.Collections.ArrayList assetBundleNames = new System.Collections.ArrayList();

	public bool testBundleLocal = true;
	private string fileName;

	void OnDisable()
	{
		LoadLocalGame.loadLocalComplete -= OnLoadGameComplete;
		LoadLocalGame.loadLocalFailed -= OnLoadGameFailed;
	}

	void OnEnable()
	{
		LoadLocalGame.loadLocalComplete += OnLoadGameComplete;
		LoadLocalGame.loadLocalFailed += OnLoadGameFailed;
	}

	void LoadFullGame()
	{
		Debug.Log("Game Load Complete");
		string[] sceneFilePaths = LoadLocalGame.CurrentLoadedGame.sceneLoadFile.assetBundle.GetAllScenePaths();
		// Takes the first scene path in the bundle and strips its folder and extension, so
		// "Assets/Scenes/Level1.unity" opens "Level1".
		string sceneName = System.IO.Path.GetFileNameWithoutExtension(sceneFilePaths[0]);
		Debug.Log("Scene Name = " + sceneName);
		SceneManager.LoadScene(sceneName);
	}

	void OnLoadGameComplete()
	{
		isGameLoaded = true;
		// The scene switch waits half a second after the bundles report in.
		Invoke("LoadFullGame", 0.5f);
	}

	void OnLoadGameFailed()
	{
		isGameLoaded = false;
		Debug.Log("Game Load Failed");
	}

	// Use this for initialization
	void Start()
	{
		string sceneName =  GameState.GetInstance.SceneName((int) GameState.GetInstance.currentMission);
		PlayerPrefs.SetInt("FirstPlay", 1);
		SceneManager.LoadScene(sceneName);
	}

	//Copies the bundles from streaming assets to persistent storage
	void CopyAssetBundles(string fileName)
	{
		// The counter indexes assetBundleNames and should start at 0 with the list already filled.
		// A file that already exists is skipped, and the next name is handled by recursion.
		string bundleFileName = fileName;
		if (!doesFileExist(bundleFileName)){
			StartCoroutine(WriteAssetBundles(bundleFileName));
		} else {
			counter++;
			if (counter < assetBundleNames.Count) {
				CopyAssetBundles((string)assetBundleNames[counter]);
			} else {
				Invoke ("CopyComplete", 0.5f);
			}
		}
	}
	
	IEnumerator WriteAssetBundles(string fileName)
	{
		string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
		// A streaming-assets path with a URL scheme, as inside an Android package, has to be read
		// through WWW; otherwise it is read as a plain file.
		if (filePath.Contains("://")){
			
			WWW www = new WWW(filePath);
			yield return www;
			SaveBytesAsFile(Application.persistentDataPath + "/" + fileName, www.bytes);
			Debug.Log ("Copied = " + fileName);
		}
		else {
			SaveBytesAsFile(Application.persistentDataPath + "/" + fileName, System.IO.File.ReadAllBytes(filePath));
			Debug.Log ("Copied = " + fileName);
		}
		// After each copy the next name is processed, and after the last one CopyComplete runs
		// half a second later.
		counter++;
		if (counter < assetBundleNames.Count) {
			CopyAssetBundles((string)assetBundleNames[counter]);
		} else {
			Invoke ("CopyComplete", 0.5f);
		}
	}

	private void SaveBytesAsFile(string _path, byte[] _data)
	{
		System.IO.File.WriteAllBytes (_path, _data);
	}

	private void AssignAssetBundleNames()
	{
		string level = GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission);
		// The scene bundle is added first, and copies run in list order.
		string scenePrefix = string.Format("{0}scene.unity3d", level.ToLower());
		string resourcePrefix = string.Format("{0}resources.unity3d", level.ToLower());

		assetBundleNames.Add (scenePrefix);
		assetBundleNames.Add (resourcePrefix);
	}

	/// <summary>
	/// Checks only the persistent data folder, not streaming assets.
	/// </summary>
	public static bool doesFileExist(string fileName)
	{
		System.IO.FileInfo file = new System.IO.FileInfo(Application.persistentDataPath + "/" + fileName);
		bool exists = true;
		if (file == null || !file.Exists) {
			exists = false;
		}
		return exists;
	}

	public static void DeleteIfFileExist(string fileName)
	{
		System.IO.FileInfo file = new System.IO.FileInfo(Application.persistentDataPath + "/" + fileName);
		if (file == null || !file.Exists) {

		} else {
			file.Delete ();
		}
	}
	
	void CopyComplete()
	{
		LoadLocalGame.LoadGame ();
	}
}
