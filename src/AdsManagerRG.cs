using UnityEngine;

// SHELL: to be written
public class AdsManagerRG : MonoBehaviour
{
}
