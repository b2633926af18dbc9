// Stand-in for UnityEngine.Rect and RectTransformUtility: a plain rectangle, and screen-to-local as an offset from the rect's position.
namespace UnityEngine
{
    public struct Rect
    {
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }
        public Rect(float x, float y, float width, float height) : this() { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size { get { return new Vector2(width, height); } }
    }

    public static class RectTransformUtility
    {
        // Overlay canvas: a RectTransform's world position is in screen pixels.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 s = Collider.LossyScale(rect);
            Vector2 d = screenPoint - (Vector2)rect.position;
            localPoint = new Vector2(s.x != 0f ? d.x / s.x : d.x, s.y != 0f ? d.y / s.y : d.y);
            return true;
        }
    }
}
