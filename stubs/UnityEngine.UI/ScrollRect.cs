// Stand-in for UnityEngine.UI.ScrollRect: keeps its horizontal normalized position.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }
}
