using UnityEngine;

// SHELL: to be written
public class RTCTankGunController : MonoBehaviour
{
}
