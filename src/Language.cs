/*
 * Holds UI references for one language entry: selected/unselected images and name label.
 */
using UnityEngine;

public class Language : MonoBehaviour
{
    public UnityEngine.UI.Image unselectedImage, selectedImage;
    public UnityEngine.UI.Text LanguageName;
}
