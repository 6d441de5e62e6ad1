using UnityEngine;

// SHELL: to be written
public class compaign1Animation : MonoBehaviour
{
}
