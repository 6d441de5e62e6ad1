// Stands in for the CnControls plugin's CnInputManager (on-screen joystick input): its axes are the engine's
// input axes.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }
    }
}
