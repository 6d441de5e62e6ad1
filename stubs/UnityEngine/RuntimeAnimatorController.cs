// Stand-in for the Unity engine: RuntimeAnimatorController, an animator's controller asset (a name only here).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController() { }
    }
}
