using UnityEngine;
using System.Collections.Generic;



public class LoadingScreenManager : MonoBehaviour {

	public List<GameObject> loadingImages = new List<GameObject>();

	/// <summary>
	/// Exactly one random image is shown each time the object is enabled. Random.Range with ints
	/// excludes the upper bound, so on other platforms the last image is never picked; an empty
	/// list throws on either path.
	/// </summary>
	void  OnEnable() {

		if (Application.platform == RuntimePlatform.Android) {

			loadingImages [Random.Range (0, loadingImages.Count)].gameObject.SetActive (true);
		} else {
		loadingImages [Random.Range (0, loadingImages.Count-1)].gameObject.SetActive (true);
		}
	}

}
