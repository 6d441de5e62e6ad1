using UnityEngine;

// SHELL: to be written
public class compaign2Animation : MonoBehaviour
{
}
