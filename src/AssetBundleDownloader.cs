/*
 * Downloads one asset bundle by posting a JSON body with a token and a platform-prefixed file
 * name, then reports progress, failure or completion through static events. Because the events are
 * static, every subscriber hears every downloader and must tell them apart by the loader argument,
 * for instance by isScene. On success the raw bytes are written to persistent storage under a
 * lowercased name, the same name the storage loader later reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using easy;

public class AssetBundleDownloader : MonoBehaviour
{
	public delegate void OnDownloadComplete(AssetBundleDownloader loader);
	public delegate void OnDownloadFailed(AssetBundleDownloader loader);
	public delegate void OnDownloadProgress(AssetBundleDownloader loader);
	public static event OnDownloadComplete downloadComplete;
	public static event OnDownloadFailed downloadFailed;
	public static event OnDownloadProgress downloadProgress;
	public AssetBundle assetBundle;
	public string urlName;
	public string fileName;
	public bool isScene;
	public float progress;

	public void DownloadGame(string _urlName, string _fName, bool _isScene)
	{
		urlName = _urlName;
		fileName = _fName;
		isScene = _isScene;
		progress = 0;
		StartCoroutine(loadAssetBundle());
	}

	IEnumerator loadAssetBundle()
	{
		Hashtable form = new Hashtable();
		
		form.Add("token", "YOUR_DOWNLOAD_TOKEN");
		
		string platform = "iOS";
		// The server path prefix depends on the platform, so on Android with fileName "level1" and
		// isScene set, the request asks for Android/level1scene.unity3d.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			platform = "iOS/";
		} else {
			platform = "Android/";
		}
		
		if (isScene) {
			form.Add ("fileName", (platform + fileName + "scene.unity3d"));
		} else {
			form.Add("fileName", (platform + fileName + "resources.unity3d"));
		}
		
		string JSONStr = JSON.JsonEncode(form);
		
		byte[] pData = System.Text.Encoding.ASCII.GetBytes(JSONStr.ToCharArray());
		
		Debug.Log ("WWW is : " + urlName);
		Debug.Log ("JSON QUERY PARAMETERS = fileName: " + form["fileName"]);
		
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");

		using (WWW www = new WWW(urlName, pData, headers))
		{			
			// Progress is sampled once per frame, and subscribers are notified on every frame
			// until the request finishes.
			while (!www.isDone)
			{
				progress = www.progress;
				if (downloadProgress != null) {
					downloadProgress(this);
				}
				yield return null;
			}
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log("WWW load has an error : " + www.error);
				if (downloadFailed != null) {
					downloadFailed(this);
					LevelManager.Instance.ShowDownloadError(www.error);
				}
				yield break;
			}

			// A response with no error can still fail to parse as a bundle, which is reported as a
			// failure too.
			assetBundle = www.assetBundle;
			
			if (assetBundle == null)
			{
				if (downloadFailed != null) {
					downloadFailed(this);
				}
				yield break;
			}

			// The saved name is lowercased separately from the requested one, so it matches the
			// lowercased names that LoadLocalGame builds.
			string _fileName = fileName.ToLower();
			if (isScene) {
				_fileName = _fileName + "scene.unity3d";
			} else {
				_fileName = _fileName + "resources.unity3d";
			}

			// The raw response bytes are saved, not the loaded bundle, so the file can be reopened
			// later from persistent storage.
			SaveBytesAsFile(Application.persistentDataPath + "/" + _fileName, www.bytes);
			
			if (downloadComplete != null) {
				downloadComplete(this);
			}

			www.Dispose();
			yield return null;	
		}
	}
	
	private void SaveBytesAsFile(string _path, byte[] _data)
	{
		File.WriteAllBytes (_path, _data);
	}
}
