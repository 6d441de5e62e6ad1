using UnityEngine;

// SHELL: to be written
public class EnemySniperAI : MonoBehaviour
{
}
