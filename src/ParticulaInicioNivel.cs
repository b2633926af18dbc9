/*
 * Plays the level intro on a timer. One second after Start the first particles and sound begin.
 * 1.5 seconds later the hero's skin is shown and player movement is enabled. Two seconds after
 * that the object destroys itself.
 */
using UnityEngine;

public class ParticulaInicioNivel : MonoBehaviour
{

    public GameObject _particulaInicioGO;
    public GameObject _particulaFinalGO;

    ParticleSystem _particulaInicio;
    ParticleSystem _particulaFinal;
    PlayerController _playerController;// soy player
    SoundController _soundController;



    private void Awake()
    {
        _particulaInicio = _particulaInicioGO.GetComponent<ParticleSystem>();
        _particulaFinal = _particulaFinalGO.GetComponent<ParticleSystem>();
    }

    void Start()
    {
        _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        _soundController=GameObject.Find("GameController").GetComponent<GameController>()._soundController;
        Invoke("Inicio", 1f);

    }
    void Inicio()
    {
        Invoke("Final", 1.5f);
        _soundController.PlayInicioParte0();
        _particulaInicioGO.SetActive(true);
        _particulaInicio.Play();

    }

    void Final()
    {
        Invoke("Destruir", 2f);
        _soundController.PlayInicioParte1();
        _particulaFinalGO.SetActive(true);
        _particulaFinal.Play();
        _playerController._heroe.MostrarPiel(true);
        // Navegacion checks this flag, so the player can't move until 2.5 seconds after Start.
        _playerController._movimientoActivo = true;

    }
    void Destruir()
    {
        Destroy(gameObject);
    }


}
