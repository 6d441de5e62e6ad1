using UnityEngine;

// SHELL: to be written
public class NPCAttack : MonoBehaviour
{
}
