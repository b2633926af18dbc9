using UnityEngine;

// Boton del suelo. Se activa una sola vez cuando el jugador lo pisa: suena, gira las estatuas
// pestillo que tenga asignadas y, si es el boton de salida del nivel (_terminaNivel), termina el
// nivel: el heroe se detiene, desaparece con la particula final y se muestra el panel de final.
public class Interruptor : MonoBehaviour
{
    [HideInInspector]
    public bool _activado;
    public bool _terminaNivel;
    public EstatuaPestillo[] _estatuas;
    public Animator _anim;
    public AudioSource _audio;

    void OnTriggerEnter(Collider other)
    {
        if (!_activado && other.gameObject.tag == "Player")
        {
            Activar();
        }
    }

    void Activar()
    {
        _activado = true;
        _anim.SetTrigger("Activar");
        _audio.Play();

        foreach (EstatuaPestillo estatua in _estatuas)
        {
            if (estatua != null)
            {
                estatua.Girar(1);
            }
        }

        if (_terminaNivel)
        {
            TerminarNivel();
        }
    }

    void TerminarNivel()
    {
        GameController gameController = GameController._instanceRef;
        if (gameController._estadoDeJuego != GameController.ESTADO_DE_JUEGO.PLAYNIVEL)
        {
            return;
        }

        gameController._estadoDeJuego = GameController.ESTADO_DE_JUEGO.FINALNIVEL;
        gameController.ActivarMovimientoHeroe(false);

        ParticulaFinalNivel particulaFinal = FindObjectOfType<ParticulaFinalNivel>();
        if (particulaFinal != null)
        {
            particulaFinal.Inicio();
        }

        gameController.NivelCompletado();
    }
}
