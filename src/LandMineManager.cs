using UnityEngine;

// SHELL: to be written
public class LandMineManager : MonoBehaviour
{
}
