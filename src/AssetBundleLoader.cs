/*
 * Loads a bundle file already saved in persistent storage through the WWW cache, keyed by hash,
 * and then raises static completion or failure events that every loader instance shares. Set hash
 * before calling loadFileFromLocalStorage, because the cache lookup uses it.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleLoader : MonoBehaviour
{
	public delegate void OnLoadFromStorageComplete(AssetBundleLoader loader);
	public delegate void OnLoadFromStorageFailed(AssetBundleLoader loader);
	public delegate void OnDownloadProgressLoading(AssetBundleLoader loader);
	public static event OnLoadFromStorageComplete loadFromStorageComplete;
	public static event OnLoadFromStorageFailed loadFromStorageFailed;
	public static event OnDownloadProgressLoading downloadProgress;
	public AssetBundle assetBundle;
	public string fileName;
	public Hash128 hash;
	public bool isScene;
	public float progress;

	public void loadFileFromLocalStorage(string fName, bool _isScene)
	{
		isScene = _isScene;
		fileName = fName;
		StartCoroutine(loadAssetBundle());
	}

	IEnumerator loadAssetBundle()
	{
		string filePath = "file://" + Application.persistentDataPath + "/" + fileName;

		//Load Directly from file
		using (WWW www = WWW.LoadFromCacheOrDownload (filePath, hash)) {
				
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				// Throwing here ends the coroutine without raising either event.
				throw new System.Exception("WWW load has an error : " + www.error);
			}
			assetBundle = www.assetBundle;
			// Resource bundles preload all their assets, while scene bundles are only kept open so
			// their scenes can be opened by name.
			if (!isScene && assetBundle != null) {
				assetBundle.LoadAllAssets();
			}
			www.Dispose();
			if (assetBundle == null)
			{
				if (loadFromStorageFailed != null) {
					loadFromStorageFailed(this);
				}
				yield break;
			}
			if (loadFromStorageComplete != null) {
				loadFromStorageComplete(this);
			}
		}
	}
}
