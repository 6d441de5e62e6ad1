using UnityEngine;

// SHELL: to be written
public class TutorialManager : MonoBehaviour
{
}
