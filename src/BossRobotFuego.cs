/*
 * Helper methods on a boss that switch its weapon trail on and off, spawn an impact effect, and
 * play a special-attack sound; the range check uses the Enemigo component on the same GameObject.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class BossRobotFuego : MonoBehaviour {

    public Trail _trail;
    public ParticleSystem _particulaImpactoGO;
    private Enemigo _enemigo;
    public AudioSource _sonidoAtaqueEspecial;
    private void Awake()
    {
        _enemigo = GetComponent<Enemigo>();
    }


    public void EjecutarTrail()
    {
        _trail.Emit = true;
    }

    void DetenerTrail() {
        _trail.Emit = false;
    }

    void PlayParticulasImpacto()
    { // evento
        // The impact effect appears at the trail's position, and only when the player is within
        // the enemy's melee range.
        if (_enemigo.EsAlcanceCuerpoACuerpo(_enemigo._playerTransform, _enemigo._distanciaDeAtaque))
        {
            Instantiate(_particulaImpactoGO, _trail.transform.position, Quaternion.identity);
        }
    }

    public void PlaySonidoAtaqueEspecial()
    {
        _sonidoAtaqueEspecial.Play();
    }
}
