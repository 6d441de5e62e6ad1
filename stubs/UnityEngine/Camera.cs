// Stand-in for the Unity engine: Camera, kept as settings; rays are plain perspective maths over the Screen size.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);

        /// <summary>The first enabled camera tagged "MainCamera" on an active object, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Host.FindObjects(typeof(Camera), false))
                {
                    var cam = (Camera)o;
                    if (cam.enabled && cam.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }

        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        /// <summary>A ray from the near plane through the viewport point (0..1 on each axis, 0.5 the centre).</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((position.x * 2f - 1f) * tanHalf * aspect, (position.y * 2f - 1f) * tanHalf, 1f);
            Transform t = transform;
            Vector3 onNear = t.rotation * (local * nearClipPlane);
            return new Ray(t.position + onNear, t.rotation * local);
        }
    }
}
