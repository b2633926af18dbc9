/*
 * Exposes two methods that each play one assigned particle system, one for the hand effect and one
 * for its final effect.
 */
using UnityEngine;

public class MagoInvocador : MonoBehaviour {
    public ParticleSystem _particulasMagoMano;
    public ParticleSystem _particulasMagoManoFinal;
    
    public void EjecutarParticulasMago()
    {
        _particulasMagoMano.Play();
    }

    public void EjecutarParticulasMagoFinal()
    {
        _particulasMagoManoFinal.Play();
    }
}
