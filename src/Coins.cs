using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Coins : MonoBehaviour
{
    public static int earning= 0;
    
    // Initialization
    void Start()
    {
        // A missing key reads as 0, so a first run seeds 600. earning picks this up on the next
        // Update.
        if (PlayerPrefs.GetInt("Earnings") == 0) {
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
