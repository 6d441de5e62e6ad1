using UnityEngine;

// SHELL: to be written
public class AdRewardPopup : MonoBehaviour
{
}
