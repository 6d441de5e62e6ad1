/*
 * Owns the pair of bundle loaders for the current mission. LoadGame removes any previous loader
 * object and builds a persistent new one holding scene and resource AssetBundleLoaders, subscribed
 * to their static events. Start then loads both files with hashes taken from GameState. The
 * completion event fires only once both bundles have arrived, and a failure unsubscribes and
 * raises loadLocalFailed. CurrentLoadedGame is static shared state, and asset lookups fall back to
 * Resources when no resource bundle is loaded.
 */
using UnityEngine;

public class LoadLocalGame : MonoBehaviour
{
	public delegate void OnLoadGameComplete();
	public delegate void OnLoadGameFailed();
	public static event OnLoadGameComplete loadLocalComplete;
	public static event OnLoadGameFailed loadLocalFailed;
	public AssetBundleLoader sceneLoadFile;
	public AssetBundleLoader resourceLoadFile;
	private string sceneFileName;
	private string resourceFileName;

	public static LoadLocalGame CurrentLoadedGame = null;
	private bool sceneLoaded;
	private bool resourcesLoaded;

	/// <summary>
	/// Unsubscribing here keeps a destroyed loader object from still receiving the static loader
	/// events.
	/// </summary>
	void OnDisable()
	{
		AssetBundleLoader.loadFromStorageComplete -= OnLoadFromStorageComplete;
		AssetBundleLoader.loadFromStorageFailed -= OnLoadFromStorageFailed;
	}

	// Use this for initialization
	void Start()
	{
		resourceLoadFile.hash = Hash128.Parse (GameState.GetInstance.ResourcesHash ((int)GameState.GetInstance.currentMission));
		sceneLoadFile.hash = Hash128.Parse (GameState.GetInstance.SceneHash ((int)GameState.GetInstance.currentMission));
		sceneLoadFile.loadFileFromLocalStorage (sceneFileName, true);
		resourceLoadFile.loadFileFromLocalStorage (resourceFileName, false);
	}

	/// <summary>
	/// Unload(true) also destroys objects already loaded from the bundles before the holder object
	/// is removed.
	/// </summary>
	public static void UnLoadCurrentGame()
	{
		if (CurrentLoadedGame != null) {
			if (CurrentLoadedGame.sceneLoadFile.assetBundle != null) {
				CurrentLoadedGame.sceneLoadFile.assetBundle.Unload (true);
			}
			if (CurrentLoadedGame.resourceLoadFile.assetBundle != null) {
				CurrentLoadedGame.resourceLoadFile.assetBundle.Unload (true);
			}
			Object.Destroy (CurrentLoadedGame.gameObject);
			CurrentLoadedGame = null;
		}
	}

	public static void LoadGame()
	{
		UnLoadCurrentGame();
		string level = GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission);
		GameObject go = new GameObject("LocalLoader-" + level);
		LoadLocalGame component = null;
		component = go.AddComponent<LoadLocalGame>();
		component.resourceLoadFile = go.AddComponent<AssetBundleLoader>();
		component.sceneLoadFile = go.AddComponent<AssetBundleLoader>();
		// These names must match the lowercased names that the downloader saves, for example level
		// "Level1" gives level1scene.unity3d.
		component.sceneFileName = string.Format("{0}scene.unity3d", level.ToLower());
		component.resourceFileName = string.Format("{0}resources.unity3d", level.ToLower());
		AssetBundleLoader.loadFromStorageComplete += component.OnLoadFromStorageComplete;
		AssetBundleLoader.loadFromStorageFailed += component.OnLoadFromStorageFailed;
		// The object is kept across scene loads so the bundles stay open after the mission scene
		// replaces the current one.
		Object.DontDestroyOnLoad (component);
		CurrentLoadedGame = component;
	}


	public static Object getAssetAccordingToAvailableResource(string _path)
	{ 
		if (GetCurrentlyLoadedGameBundle () == null) {
			return Resources.Load(_path);
		} else {
			// Bundle assets are found by the last path segment only, so "Prefabs/Enemies/Tank"
			// loads the asset "Tank".
			string[] splitPath = _path.Split('/');
			string assetName = splitPath[splitPath.Length - 1];
			return GetCurrentlyLoadedGameBundle().LoadAsset(assetName);
		}
	}

	public static T getAssetAccordingToAvailableResource<T>(string _path) where T : Object
	{
		if (GetCurrentlyLoadedGameBundle () == null) {
			return (T)Resources.Load(_path, typeof(T));
		} else {
			string[] splitPath = _path.Split('/');
			string assetName = splitPath[splitPath.Length - 1];
			return (T)GetCurrentlyLoadedGameBundle().LoadAsset(assetName, typeof(T));
		}
	}

	public static AssetBundle GetCurrentlyLoadedGameBundle()
	{
		if (CurrentLoadedGame != null) {
			return CurrentLoadedGame.resourceLoadFile.assetBundle;
		}
		return null;
	}	

	/// <summary>
	/// The static events fire for every loader, so the sender is matched against this object's own
	/// two loaders.
	/// </summary>
	void OnLoadFromStorageComplete(AssetBundleLoader loader)
	{
		Debug.Log ("Success:" + loader.fileName);
		if (loader == sceneLoadFile) {
			sceneLoaded = true;
		}
		if (loader == resourceLoadFile) {
			resourcesLoaded = true;
		}

		// Arrival order doesn't matter; if resources arrive first, the event fires on the scene's
		// later callback.
		if (resourcesLoaded && sceneLoaded) {
			if (loadLocalComplete != null) {
				loadLocalComplete ();
			}
		}
	}

	void OnLoadFromStorageFailed(AssetBundleLoader loader)
	{
		Debug.Log ("Fail:" + loader.fileName);
		if (loader == sceneLoadFile || loader == resourceLoadFile) {
			AssetBundleLoader.loadFromStorageComplete -= OnLoadFromStorageComplete;
			AssetBundleLoader.loadFromStorageFailed -= OnLoadFromStorageFailed;
			if (loadLocalFailed != null) {
				loadLocalFailed ();
			}
		}
	}
}
