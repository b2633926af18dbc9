/*
 * Only holds Inspector references to an animator, an image and a particle system, with no
 * behaviour.
 */
using UnityEngine;

public class MarcoSorteo : MonoBehaviour
{

    public Animator _animacionMarco;
    public UnityEngine.UI.Image _imagenOPercha;
    public ParticleSystem _particulaMarco;
    
}
