/*
 * Turns level-two events into FTUE analytics steps by polling scene objects every 0.1 s, starting
 * after 1 s. Keys are looked up by name. Door openings are logged once through latch flags, while
 * the switch, key pickups and end-of-level panel are logged on every poll as long as they hold. A
 * load-finished step is logged at start if the scene is named "2", and a load-started step when
 * the component is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialFTUEN2 : MonoBehaviour
{
    DatosController _datosController;
    void Awake()
    {
        _datosController = DatosController._instanceRef;

        _llaveChicaRecuperada = false;
        _llaveGrandeRecuperada = false;
        _pestilloPuertaGrande = false;
        _pestilloPuertaChica = false;
          
    }

    void Start()
    {
        PrincipioEscena();
        InvokeRepeating( "Refrescar", 1f, 0.1f);
    }

    llave _llaveChica;
    llave _llaveGrande;

    bool _llaveChicaRecuperada;
    bool _llaveGrandeRecuperada;

    PanelFinalNivel _panelFinalnivel;

    bool _pestilloPuertaGrande;
    bool _pestilloPuertaChica;

    public PuertaGrande _puertaGrande;
    public PuertaChica _puertaChica;

    public Interruptor _interruptor;

    void Refrescar()
    {
        // The small key gets a single lookup on the first poll, because the flag is set before the
        // search.
        if ( _llaveChica == null && !_llaveChicaRecuperada)
        {
            _llaveChicaRecuperada = true;
            _llaveChica = GameObject.Find("llave_chica").GetComponent<llave>();
        }

        // The large key is spawned at runtime, so it is searched for under its clone name on each
        // poll until it exists, then cached.
        if (_llaveGrande == null && !_llaveGrandeRecuperada && GameObject.Find("llave_grande(Clone)"))
        {
            _llaveGrandeRecuperada = true;
            _llaveGrande = GameObject.Find("llave_grande(Clone)").GetComponent<llave>();
        }

        if (_llaveChica != null && _llaveChica._cogida)
        {
            _datosController._datosDeUsuario.PasoFTUE("Coge_llave_3");
        }


        if (_llaveGrande != null && _llaveGrande._cogida)
        {
            _datosController._datosDeUsuario.PasoFTUE("Coge_llave_4");
        }

        // The latch makes each door log its step only once.
        if (_puertaChica._puertaAbierta && !_pestilloPuertaChica)
        {
            _pestilloPuertaChica = true;
            _datosController._datosDeUsuario.PasoFTUE("Mete_llave_3");
        }

        if (_puertaGrande._puertaAbierta && !_pestilloPuertaGrande)
        {
            _pestilloPuertaGrande = true;
            _datosController._datosDeUsuario.PasoFTUE("Mete_llave_4");
        }

        if ( _interruptor._activado)
        {
            _datosController._datosDeUsuario.PasoFTUE("Llega_a_boton_2");
        }

        // Searched for on each poll until the panel exists. After that, its step is sent on every
        // poll.
        if ( _panelFinalnivel == null)
        {
            _panelFinalnivel = FindObjectOfType<PanelFinalNivel>();
        }

        if ( _panelFinalnivel != null)
        {
           _datosController._datosDeUsuario.PasoFTUE("Aparece_menu_estrellas_2");
        }
    }
    void PrincipioEscena()
    {
        if (SceneManagerCustom.GetNombreEscenaActualSTATIC() == "2")
        {
            _datosController._datosDeUsuario.PasoFTUE("Termina_carga_3");
        }
    }

    void OnDestroy() { _datosController._datosDeUsuario.PasoFTUE("Empieza_carga_4"); }

}
