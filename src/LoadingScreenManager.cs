using UnityEngine;
using System.Collections.Generic;



public class LoadingScreenManager : MonoBehaviour {

	public List<GameObject> loadingImages = new List<GameObject>();

	/// <summary>
	/// Exactly one random image is shown each time the object is enabled: the one shown before is
	/// hidden first. Random.Range with ints excludes the upper bound; an empty list throws on
	/// either path.
	/// </summary>
	void  OnEnable() {
		foreach (GameObject image in loadingImages) image.SetActive (false);

		if (Application.platform == RuntimePlatform.Android) {

			loadingImages [Random.Range (0, loadingImages.Count)].gameObject.SetActive (true);
		} else {
		loadingImages [Random.Range (0, loadingImages.Count)].gameObject.SetActive (true);
		}
	}

}
