/*
 * Reports level-four FTUE steps by polling every 0.1 s, starting after 1 s, and ends the FTUE when
 * destroyed. The small key, doors, three switches and the boss come from the inspector; the large
 * key is found once it has been spawned. Doors log once through latches, while key pickups,
 * switches and the end panel are sent on each poll while they hold. The load-finished step is sent
 * at start without any scene-name check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialFTUEN4 : MonoBehaviour
{
    DatosController _datosController;


    void Awake()
    {
        _datosController = DatosController._instanceRef;

        _llaveChicaRecuperada = false;
        _llaveGrandeRecuperada = false;
        _pestilloPuertaGrande = false;
        _pestilloPuertaChica = false;
        _pestilloBoss = false;
    }

    void Start()
    {
        PrincipioEscena();
        InvokeRepeating("Refrescar", 1f, 0.1f);
    }

    public llave _llaveChica;
    llave _llaveGrande;

    bool _llaveChicaRecuperada;
    bool _llaveGrandeRecuperada;

    PanelFinalNivel _panelFinalnivel;

    bool _pestilloPuertaGrande;
    bool _pestilloPuertaChica;

    public PuertaGrande _puertaGrande;
    public PuertaChica _puertaChica;

    public Interruptor _interruptor;
    public Interruptor _interruptor2;
    public Interruptor _interruptor3;

    public GameObject _enemigoBoss;
    bool _pestilloBoss;

    void Refrescar()
    {
        // Waits until the spawned clone exists, then caches it so it is not searched for again.
        if (_llaveGrande == null && !_llaveGrandeRecuperada && GameObject.Find("llave_grande(Clone)"))
        {
            _llaveGrandeRecuperada = true;
            _llaveGrande = GameObject.Find("llave_grande(Clone)").GetComponent<llave>();
        }

        //--------

        if (_llaveChica != null && _llaveChica._cogida)
        {
            _datosController._datosDeUsuario.PasoFTUE("Coge_llave_7");
        }

        if (_llaveGrande != null && _llaveGrande._cogida)
        {
            _datosController._datosDeUsuario.PasoFTUE("Coge_llave_8");
        }


        //----
        if (_puertaChica._puertaAbierta && !_pestilloPuertaChica)
        {
            _pestilloPuertaChica = true;
            _datosController._datosDeUsuario.PasoFTUE("Mete_llave_7");
        }

        if (_puertaGrande._puertaAbierta && !_pestilloPuertaGrande)
        {
            _pestilloPuertaGrande = true;
            _datosController._datosDeUsuario.PasoFTUE("Mete_llave_8");
        }

        //---
        if (_interruptor._activado)
        {
            _datosController._datosDeUsuario.PasoFTUE("Llega_a_boton_4");
        }

        if (_interruptor2._activado)
        {
            _datosController._datosDeUsuario.PasoFTUE("Llega_a_boton_5");
        }

        if (_interruptor3._activado)
        {
            _datosController._datosDeUsuario.PasoFTUE("Llega_a_boton_6");
        }
        //--------

        if (_panelFinalnivel == null)
        {
            _panelFinalnivel = FindObjectOfType<PanelFinalNivel>();
        }

        if (_panelFinalnivel != null)
        {
            _datosController._datosDeUsuario.PasoFTUE("Aparece_menu_estrellas_4");
        }

        // A destroyed GameObject compares equal to null under Unity's overloaded check. This block
        // only sets the flag.
        if (_enemigoBoss == null && !_pestilloBoss)
        {
            _pestilloBoss = true;
        }
    }

    void PrincipioEscena()
    {
        // Unlike levels two and three, this is sent with no scene-name check.
        _datosController._datosDeUsuario.PasoFTUE("Termina_carga_7");        
    }

    void OnDestroy()
    {
        // Logs the next load start first, then the end of the whole FTUE.
        _datosController._datosDeUsuario.PasoFTUE("Empieza_carga_8");
        _datosController._datosDeUsuario.PasoFTUE("Fin_ftue");
    }
}
