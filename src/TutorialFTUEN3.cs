/*
 * Reports level-three FTUE steps by polling every 0.1 s, starting after 1 s. Both keys, the doors
 * and the switch are assigned in the inspector, not looked up. Doors and the switch log once
 * through latch flags, while key pickups and the end panel are sent on each poll while true. The
 * load-finished step needs the scene to be named "3", and destroying the component logs the next
 * load start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialFTUEN3 : MonoBehaviour
{
    DatosController _datosController;
    void Awake()
    {
        _datosController = DatosController._instanceRef;

        _llaveChicaRecuperada = false;
        _llaveGrandeRecuperada = false;
        _pestilloPuertaGrande = false;
        _pestilloPuertaChica = false;
        _pestilloInterruptor = false;
    }

    void Start()
    {
        PrincipioEscena();
        InvokeRepeating("Refrescar", 1f, 0.1f);
    }

    public llave _llaveChica;
    public llave _llaveGrande;

    bool _llaveChicaRecuperada;
    bool _llaveGrandeRecuperada;

    PanelFinalNivel _panelFinalnivel;

    bool _pestilloPuertaGrande;
    bool _pestilloPuertaChica;

    public PuertaGrande _puertaGrande;
    public PuertaChica _puertaChica;

    public Interruptor _interruptor;
    bool _pestilloInterruptor;

    void Refrescar()
    {
        if (_llaveChica != null && _llaveChica._cogida)
        {
            _datosController._datosDeUsuario.PasoFTUE("Coge_llave_5");
        }

        if (_llaveGrande != null && _llaveGrande._cogida)
        {
            _datosController._datosDeUsuario.PasoFTUE("Coge_llave_6");
        }

        if (_puertaChica._puertaAbierta && !_pestilloPuertaChica)
        {
            _pestilloPuertaChica = true;
            _datosController._datosDeUsuario.PasoFTUE("Mete_llave_5");
        }

        if (_puertaGrande._puertaAbierta && !_pestilloPuertaGrande)
        {
            _pestilloPuertaGrande = true;
            _datosController._datosDeUsuario.PasoFTUE("Mete_llave_6");
        }

        // Unlike level two, the switch has its own latch, so its step is sent once.
        if (_interruptor._activado && !_pestilloInterruptor)
        {
            _pestilloInterruptor = true;
            _datosController._datosDeUsuario.PasoFTUE("Llega_a_boton_3");
        }

        if (_panelFinalnivel == null)
        {
            _panelFinalnivel = FindObjectOfType<PanelFinalNivel>();
        }

        // Once the panel is found, this step repeats on every poll.
        if (_panelFinalnivel != null)
        {
            _datosController._datosDeUsuario.PasoFTUE("Aparece_menu_estrellas_3");
        }
    }
    void PrincipioEscena()
    {
        if (SceneManagerCustom.GetNombreEscenaActualSTATIC() == "3")
        { _datosController._datosDeUsuario.PasoFTUE("Termina_carga_5"); }
    }
    /// <summary>
    /// Runs whenever the object is destroyed, including when the scene unloads.
    /// </summary>
    void OnDestroy() { _datosController._datosDeUsuario.PasoFTUE("Empieza_carga_6"); }

}
