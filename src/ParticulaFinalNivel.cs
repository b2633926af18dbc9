/*
 * Plays the end-of-level effect on the player. Inicio moves the effect to the player and plays the
 * first particles and sound. 1.5 seconds later, Final plays the second sound and particles and
 * hides the hero's skin.
 */
using UnityEngine;

public class ParticulaFinalNivel : MonoBehaviour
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
        // Relies on scene objects named "Player" and "GameController", so Inicio must not run
        // before this Start.
        _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        _soundController=GameObject.Find("GameController").GetComponent<GameController>()._soundController;

    }
    
    public void Inicio()
    {
        gameObject.transform.position = _playerController.transform.position;
        _particulaInicioGO.SetActive(true);
        _particulaInicio.Play();
        _soundController.PlayInicioParte0();
        // Invoke finds the method by name, so renaming Final stops it from being called.
        Invoke("Final", 1.5f);
    }

    public void Final()
    {
        _soundController.PlayInicioParte1();
        _particulaInicio.Stop();
        _particulaFinalGO.SetActive(true);
        _particulaFinal.Play();
        _playerController._heroe.MostrarPiel(false);

    }


}
