// Stand-in for UnityEngine.Camera: holds its settings; Camera.main and ScreenPointToRay work out what Unity's would from the transform and Screen size.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        // The first enabled, active Camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in Object.FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Screen point in pixels (0,0 bottom-left); the ray starts on the near plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = position.x / Screen.width * 2f - 1f;
            float y = position.y / Screen.height * 2f - 1f;
            Transform t = transform;
            if (orthographic)
            {
                var local = new Vector3(x * orthographicSize * aspect, y * orthographicSize, nearClipPlane);
                return new Ray(t.position + t.rotation * local, t.forward);
            }
            float tan = (float)System.Math.Tan(fieldOfView * 0.5 * System.Math.PI / 180.0);
            var dir = new Vector3(x * tan * aspect, y * tan, 1f);
            return new Ray(t.position + t.rotation * (dir * nearClipPlane), t.rotation * dir.normalized);
        }
    }
}
