using UnityEngine;

// SHELL: to be written
public class ClickCheck : MonoBehaviour
{
}
