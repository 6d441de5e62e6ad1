// Stand-in for the Unity engine: the UnityEngine.Rendering enums of reflection probes.
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeRefreshMode { OnAwake = 0, EveryFrame = 1, ViaScripting = 2 }

    public enum ReflectionProbeTimeSlicingMode { AllFacesAtOnce = 0, IndividualFaces = 1, NoTimeSlicing = 2 }
}
