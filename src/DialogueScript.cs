/*
 * Deactivates its own game object when HideMe is called, for example by a UI event.
 */
using UnityEngine;

public class DialogueScript : MonoBehaviour
{

    void OnEnable()
    {
    }

    public void HideMe()
    {
        gameObject.SetActive(false);
    }
}
