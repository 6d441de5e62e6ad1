using UnityEngine;

/// <summary>
/// Holds only a flag for the return path; it has no behaviour itself.
/// </summary>
public class WaypointScript : MonoBehaviour {

    /// <summary>
    /// this is check whether the return back flight path has any stop or not. return back path is not drated by this script
    /// </summary>
    public bool doesMakeStop;

}
