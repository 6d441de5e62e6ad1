/*
 * Shows the frame rate as text on this object's GUIText, using a coroutine that updates it about
 * every frequency seconds.
 */
using UnityEngine;
using System.Collections;

public class FPSCounter : MonoBehaviour {

    public float frequency = 0.5f;

    public int FramesPerSec { get; protected set; }

    void Start()
    {
        StartCoroutine(FPS());
    }

    IEnumerator FPS()
    {
        for (;;)
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            // The span is measured in real time, so the rate stays correct when the time scale
            // changes. For example, 30 frames over 0.5 s gives 60 fps.
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            gameObject.GetComponent<GUIText>().text = FramesPerSec.ToString() + " fps";
        }
    }
}
