/*
 * After a delay of 0 or 1 whole seconds, triggers this object's animation at a random speed
 * between 0.5 and 1.
 */
using UnityEngine;

public class ChawalCutScene : MonoBehaviour
{
    private void Start()
    {
        float rt = Random.Range(0, 2);
        Invoke("StartAnim", rt);
    }
    void StartAnim()
    {
        GetComponent<Animator>().speed = Random.Range(0.5f, 1);
        GetComponent<Animator>().SetTrigger("StartAnim");
    }
}
