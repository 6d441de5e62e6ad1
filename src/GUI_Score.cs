/*
 * Holds a static score that is reset to 0 each time this object awakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GUI_Score : MonoBehaviour {

    public static int score;

	void Awake()
    {
        score = 0; 
	}

    void OnGUI()
    {
    }
}
