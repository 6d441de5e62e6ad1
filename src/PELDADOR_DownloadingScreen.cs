/*
 * Downloads a mission in two steps: the scene bundle first, then, once it succeeds, the resource
 * bundle under the same lowercased name, each on its own temporary GameObject. It listens to the
 * downloader's static events, tells the two downloads apart by isScene, and unsubscribes once the
 * resource finishes or anything fails. Progress goes to LevelManager's download panel.
 */
using UnityEngine;

public class PELDADOR_DownloadingScreen : MonoBehaviour
{
	private AssetBundleDownloader sceneDownloader;
	private AssetBundleDownloader resourceDownloader;
	private string fileName;
	public float downloadBarScaleX;
	private string baseUrl { get { return GameState.GetInstance.downloadServerURL + "downloadFile"; } }


	public void DownloadScene(string file) {
		AssetBundleDownloader.downloadComplete += DownloadSuccessful;
		AssetBundleDownloader.downloadFailed += DownloadFailed;
		AssetBundleDownloader.downloadProgress += Progress;
		fileName = file.ToLower();
		GameObject go = new GameObject();
		go.name = "scene";
		sceneDownloader = go.AddComponent<AssetBundleDownloader>();
		sceneDownloader.DownloadGame(baseUrl, fileName, true);
	}
	
	void DownloadSuccessful(AssetBundleDownloader sceneDownloader) {
		if (sceneDownloader.isScene) {
			// Only the saved file is needed afterwards, so the bundle is unloaded without
			// destroying its loaded objects.
			sceneDownloader.assetBundle.Unload (false);
			Destroy(sceneDownloader.gameObject);
			GameObject go = new GameObject();
			go.name = "resource";
			resourceDownloader = go.AddComponent<AssetBundleDownloader>();
			resourceDownloader.DownloadGame(baseUrl, fileName, false);
		} else {
			AssetBundleDownloader.downloadComplete -= DownloadSuccessful;
			AssetBundleDownloader.downloadFailed -= DownloadFailed;
			AssetBundleDownloader.downloadProgress -= Progress;
			resourceDownloader.assetBundle.Unload (false);
			Destroy (resourceDownloader.gameObject);
			// Once both files are saved, mission locks are rechecked and the panel is closed.
			LevelManager.Instance.CheckMissionLocksCompletedRewards();
			LevelManager.Instance.CloseDownloadPanel();
		}
	}
	
	void DownloadFailed(AssetBundleDownloader sceneDownloader) {
		AssetBundleDownloader.downloadComplete -= DownloadSuccessful;
		AssetBundleDownloader.downloadFailed -= DownloadFailed;
		AssetBundleDownloader.downloadProgress -= Progress;
		// Any failure clears the current mission selection.
		GameState.GetInstance.currentMission = GameState.AllMissions.k_None;
		if (sceneDownloader.isScene) {
			Destroy (sceneDownloader.gameObject);
		} else {
			Destroy (resourceDownloader.gameObject);
		}
	}

	/// <summary>
	/// A cancel path that needs no downloader argument; it checks that each downloader exists
	/// before destroying it.
	/// </summary>
	public void DownloadFailed()
	{
		AssetBundleDownloader.downloadComplete -= DownloadSuccessful;
		AssetBundleDownloader.downloadFailed -= DownloadFailed;
		AssetBundleDownloader.downloadProgress -= Progress;
		GameState.GetInstance.currentMission = GameState.AllMissions.k_None;
		if (sceneDownloader && sceneDownloader.gameObject) {
			Destroy (sceneDownloader.gameObject);
		}
		if (resourceDownloader && resourceDownloader.gameObject) {
			Destroy (resourceDownloader.gameObject);
		}
	}

	void Progress(AssetBundleDownloader bundleDownloader) {
		// Only the scene download moves the bar, and during the resource download the last scene
		// value is sent again.
		if (bundleDownloader.isScene) {
			downloadBarScaleX = bundleDownloader.progress;
			downloadBarScaleX *= 10;
			downloadBarScaleX /= 10;
		} else {

		}
		LevelManager.Instance.UpdateDownloadPanel(downloadBarScaleX);
	}

}
