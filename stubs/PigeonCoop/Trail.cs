// Stand-in for PigeonCoopToolkit trails (Trail, TrailRenderer_Base): keeps the Emit flag only.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public abstract class TrailRenderer_Base : MonoBehaviour
    {
        public bool Emit = true;
    }

    public class Trail : TrailRenderer_Base { }
}
