using UnityEngine;

// SHELL: to be written
public class MineExplosion : MonoBehaviour
{
}
