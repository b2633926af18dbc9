/*
 * At scene start, logs the load-finished FTUE step matching the last unlocked level (2, 3 or 4);
 * other levels log nothing.
 */
using UnityEngine;

public class TutorialFTUEManager : MonoBehaviour {

    DatosDeUsuario _datosdeUsuario;
    private void Awake()
    {
       
        // Cached in Awake so that Start can read it.
        _datosdeUsuario = DatosController._instanceRef._datosDeUsuario;
       
    }

    // Use this for initialization
    void Start ()
    {
        if( _datosdeUsuario.UltimoNivelDesbloqueado == 2)
            _datosdeUsuario.PasoFTUE("Termina_carga_2");
        if (_datosdeUsuario.UltimoNivelDesbloqueado == 3)
            _datosdeUsuario.PasoFTUE("Termina_carga_4");
        if (_datosdeUsuario.UltimoNivelDesbloqueado == 4)
            _datosdeUsuario.PasoFTUE("Termina_carga_6");


    }
}
