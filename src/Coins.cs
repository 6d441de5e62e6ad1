using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Coins : MonoBehaviour
{
    public static int earning= 0;
    
    // Initialization
    void Start()
    {
        // Only a first run, with no key stored, seeds 600; a spent balance of 0 stays. earning
        // picks this up on the next Update.
        if (!PlayerPrefs.HasKey("Earnings")) {
            PlayerPrefs.SetInt("Earnings", 600);
        } else {
            earning = PlayerPrefs.GetInt("Earnings");
        }
    }
    
    void Update ()
    {
        earning = PlayerPrefs.GetInt("Earnings");
    }
}
