/*
 * Controls a ReflectionProbe from UI. A coroutine started in Start re-renders the probe on a timer
 * while drawReflection is true. A button cycles the probe's time-slicing mode and updates its
 * label. ChangeRefreshMode maps indexes 1 to 3 onto the probe's refresh modes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class ReflectionUpdate : MonoBehaviour {

    [System.Serializable]
    public enum TimeSlicingMode
    {
        AllFaces = 1, 
        IndivFaces = 2,
        NoSlicing = 3
    }
    public ReflectionProbe reflection;
    public bool drawReflection;
    public float refreshTime;
    public Text buttonText;
    public TimeSlicingMode _timeSlicingMode;

	void Start () {
        // Falls back to a probe on this object when none is assigned in the inspector.
        if(!reflection)
            reflection = GetComponent<ReflectionProbe>();
        // The interval is passed in once, so changing refreshTime later does not alter the running
        // loop.
        StartCoroutine(DrawReflection(refreshTime));
	}

    IEnumerator DrawReflection(float timeToRefresh)
    {
        // The flag is checked before each wait. Clearing it during a wait still allows one more
        // render, and if it is false at Start the loop never runs and is not restarted.
        while (drawReflection)
        {
            yield return new WaitForSeconds(timeToRefresh);
            reflection.RenderProbe();
        }
    }

    public void ChangeTimeSlicingButton()
    {
        // Cycles 1→2→3 and wraps back to 1. For example, NoSlicing (3) becomes AllFaces (1).
        if (_timeSlicingMode < TimeSlicingMode.NoSlicing)
        {
            _timeSlicingMode += 1;
        }
        else
        {
            _timeSlicingMode = TimeSlicingMode.AllFaces;
        }
        ChangeTimeSlicing();
    }
    void ChangeTimeSlicing()
    {
        if (_timeSlicingMode == TimeSlicingMode.AllFaces)
        {
            reflection.timeSlicingMode = ReflectionProbeTimeSlicingMode.AllFacesAtOnce;
            buttonText.text = "All Faces at once";
            return;
        }
        if (_timeSlicingMode == TimeSlicingMode.IndivFaces)
        {
            reflection.timeSlicingMode = ReflectionProbeTimeSlicingMode.IndividualFaces;
            buttonText.text = "Individual Faces";
            return;
        }
        if (_timeSlicingMode == TimeSlicingMode.NoSlicing)
        {
            reflection.timeSlicingMode = ReflectionProbeTimeSlicingMode.NoTimeSlicing;
            buttonText.text = "No Time Slicing";
            return;
        }
    }
    /// <summary>
    /// An index other than 1, 2 or 3 leaves the probe's refresh mode unchanged.
    /// </summary>
    public void ChangeRefreshMode(int index)
    {
        if (index == 1)
        {
            reflection.refreshMode = ReflectionProbeRefreshMode.EveryFrame;
            return;
        }
        if (index == 2)
        {
            reflection.refreshMode = ReflectionProbeRefreshMode.OnAwake;
            return;
        }
        if (index == 3)
        {
            reflection.refreshMode = ReflectionProbeRefreshMode.ViaScripting;
            return;
        }
    }
}
