using UnityEngine;

// SHELL: to be written
public class BossAI : MonoBehaviour
{
}
