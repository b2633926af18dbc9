// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic, Text and Image: they keep their fields on a RectTransform.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        float _fill = 1f;
        [System.NonSerialized] Sprite _override;
        public Sprite sprite { get; set; }
        // As in Unity: reads back the override when one is set, else the sprite.
        public Sprite overrideSprite { get { return _override != null ? _override : sprite; } set { _override = value; } }
        public float fillAmount { get { return _fill; } set { _fill = Mathf.Clamp01(value); } }
    }
}
