// Stand-in for Unity's Camera: perspective projection from the camera transform, full-screen viewport.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        // First enabled camera on an active GameObject tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float HalfHeightAt1 => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        // Viewport: (0,0) bottom-left .. (1,1) top-right; z = distance along the camera's forward axis.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Transform t = transform;
            Vector3 l = Quaternion.Inverse(t.rotation) * (p - t.position);
            float h = HalfHeightAt1 * l.z, w = h * aspect;
            return new Vector3(0.5f + 0.5f * l.x / w, 0.5f + 0.5f * l.y / h, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Transform t = transform;
            float h = HalfHeightAt1 * v.z, w = h * aspect;
            return t.position + t.rotation * new Vector3((v.x * 2f - 1f) * w, (v.y * 2f - 1f) * h, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        // Ray from the near-plane point under the screen position, away from the camera.
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            return new Ray(o, o - transform.position);
        }
    }
}
