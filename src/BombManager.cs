using UnityEngine;

// SHELL: to be written
public class BombManager : MonoBehaviour
{
}
