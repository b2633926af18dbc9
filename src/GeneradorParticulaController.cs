/*
 * Loads the burn particle prefab from Resources once and spawns unrotated copies; Initialize must
 * run before CrearParticulaQuemado.
 */
using UnityEngine;

public class GeneradorParticulaController : MonoBehaviour
{

    static ParticleSystem _particulaQuemado;


    // Use this for initialization
    public static void Initialize()
    {
        if (!_particulaQuemado)
        {
            _particulaQuemado = Resources.Load<ParticleSystem>("Particulas/quemado");
            
        }

    }


    public static void CrearParticulaQuemado(Vector3 location)
    {
        Instantiate(_particulaQuemado, location, Quaternion.identity);

    }

}
