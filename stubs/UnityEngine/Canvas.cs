// Stand-in for UnityEngine.Canvas and CanvasGroup: a canvas root on a RectTransform, and a group's alpha/interactable.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}
