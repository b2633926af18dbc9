// Stand-in for UnityEngine.Camera: Camera.main, and a plain orthographic mapping between world, viewport and screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
        float Aspect { get { return (float)Screen.width / Screen.height; } }
        // Viewport (0..1 across the view, z = depth along the view) of a world point.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(l.x / (2f * orthographicSize * Aspect) + 0.5f, l.y / (2f * orthographicSize) + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 l = new Vector3((v.x - 0.5f) * 2f * orthographicSize * Aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            return transform.position + transform.rotation * l;
        }
    }
}
