/*
 * Runs a guided menu walkthrough that leads the player from the missions button to a hero's skill
 * upgrade, back to claim a mission reward, and finally to the play button. Awake gates the run on
 * saved tutorial flags. Start replaces the active missions with one skill-level mission, sets this
 * tutorial's flag and schedules the first step. Each step is a click listener or Invoke callback
 * that moves the hand pointer, locks every button except the next target, records an FTUE step and
 * hooks the following step onto that target. The steps share the hand, the bubble UI and its next
 * button, so they must run in this order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using FyberPlugin;

public class TutorialMision : MonoBehaviour
{
    public GameObject _tutorialUIPrefab;
    public GameObject _manoTutorialUIPrefab;
    public GameObject _canvas;

    public Button _botonShop;
    public Button _botonHeroes;
    public Button _botonMain;
    public Button _botonCampaing;
    public Button _botonGatcha;
    public Button _botonPlay;
    public Button _botonHeroeHelse;
    public ScrollRect _scrollSnapRecGeneral;
    public GameObject _backNegro;
    public Button _botonMisiones;

    /// <summary>
    /// Created only in Paso_00, so ApuntarConManoUIAHeroes must not run before that step.
    /// </summary>
    private GameObject _manoUI;
    private TutorialUI _tutorialUI;

    /// <summary>
    /// The first Button found under the bubble UI instance; each step swaps its listeners to choose
    /// what tapping the bubble does.
    /// </summary>
    private Button _botonNextBocadillo;

    void Awake()
    {
        DatosController datosControllerRef = DatosController._instanceRef;
        // The tutorial runs only when the three earlier tutorial flags are set and this one is
        // not; any other combination removes the whole object.
        if (datosControllerRef._datosDeUsuario._tutorialAddRunasCompletado &&
            datosControllerRef._datosDeUsuario._tutorialCrafting &&
            datosControllerRef._datosDeUsuario._tutorialNivel3 &&
            !datosControllerRef._datosDeUsuario._tutorialMision)
        {
            Init();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Set only by Init, so OnDestroy reports the end event only for a run that passed the Awake
    /// gate.
    /// </summary>
    bool _iniciado;

    void Init() {
        _iniciado = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Termina_carga_6");
    }

    // Use this for initialization
    void Start()
    {
        // Clearing the active missions first leaves the skill-level mission as the only one in
        // progress, which is the one claimed later through the first reward button.
        DatosController._instanceRef._datosDeUsuario.BorrarTodasLasMisionesEnCurso();
        Mision misionAlcanzarNivelHabilidadConAlguno = MisionManager.GetInstanceCustom().GetMisionAlcanzarNivelHabilidad_N_ConAlgunHeroe();
        DatosController._instanceRef._datosDeUsuario.AddMisionEnCurso( misionAlcanzarNivelHabilidadConAlguno );
        // The flag is set at the start, so the Awake gate rejects a second run even if this one is
        // left halfway.
        DatosController._instanceRef._datosDeUsuario._tutorialMision = true;
        DesactivarTodoLosBotonesMenos(_botonMisiones);
        InstanciarTutorialUI();
        Invoke("Paso_00", 1f);
    }

    /// <summary>
    /// Turns off the general scroll view, then sets every Button returned by FindObjectsOfType to
    /// non-interactable. It re-enables only the one whose instance ID matches the argument. Buttons
    /// created after this call keep their own state. The scroll view is not turned back on here.
    /// </summary>
    void DesactivarTodoLosBotonesMenos(Button boton)
    {
        _scrollSnapRecGeneral.enabled = false;
        Button[] botones = GameObject.FindObjectsOfType<Button>();
        foreach( Button botonActual in botones)
        {
            botonActual.interactable = false;
            if (botonActual.GetInstanceID() == boton.GetInstanceID())
            {
                botonActual.interactable = true;
            }
        }
    }

    private void textoEnEsqueleto(string texto, int numEsqueleto)
    {
        if (_tutorialUI != null)
        {
            _tutorialUI.EjecutarTutorial(texto, numEsqueleto);
        }
    }

    private void InstanciarTutorialUI()
    {
        // Looks up the object named "Canvas" and parents the bubble under it. SetAsFirstSibling
        // puts it first in draw order, so the canvas's other children render over it.
        RectTransform canvasRectTransform = GameObject.Find("Canvas").GetComponent<RectTransform>();
        GameObject tutorialUIGO = Instantiate(_tutorialUIPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity, canvasRectTransform);
        tutorialUIGO.transform.localPosition = new Vector3(0, 0, 0);
        tutorialUIGO.transform.SetAsFirstSibling();
        _tutorialUI = tutorialUIGO.GetComponent<TutorialUI>();
        _botonNextBocadillo = tutorialUIGO.GetComponentInChildren<Button>();
    }

    private void InstanciarManoUI()
    {
        // The hand goes under the serialized _canvas reference, not the "Canvas" found by name.
        _manoUI = Instantiate(_manoTutorialUIPrefab, _canvas.transform);
        _manoUI.transform.SetAsFirstSibling();
    }

    private void ApuntarConManoUIAHeroes(Vector3 posicion)
    {
        // Callers pass Screen.width * 2 on x to park the hand off to the side. On a
        // 1080-pixel-wide screen this places it at x = 2160.
        _manoUI.transform.position = posicion;
    }

    void Paso_00()
    {
        // Each step sets this analytics flag before reporting its FTUE step.
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_11");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_13"], 1);
        _tutorialUI._backNegro.enabled = false;
        // With no listeners, tapping the bubble does nothing; the player has to press the missions
        // button the hand points at.
        _botonNextBocadillo.onClick.RemoveAllListeners();

        InstanciarManoUI();
        ApuntarConManoUIAHeroes(_botonMisiones.transform.position);

        _botonMisiones.onClick.AddListener(Paso_01_apuntar_AMision);
    }

    private void Paso_01_apuntar_AMision()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_misiones_1");
        _tutorialUI.Mostrar(false);
        Texto_03();
    }

    void Texto_03()
    {
        ApuntarConManoUIAHeroes(new Vector3(Screen.width, 0, 0) * 2f);
        // Removing this listener stops later presses on the missions button from restarting the
        // flow; Texto_13 attaches a different listener to the same button.
        _botonMisiones.onClick.RemoveListener(Paso_01_apuntar_AMision);

        Invoke("Texto_04", 0.5f);
    }

    void Texto_04()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_12");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_14"], 1); 
        _tutorialUI._backNegro.enabled = false;
        // Only the bubble's next button stays interactive until the player taps it.
        DesactivarTodoLosBotonesMenos(_botonNextBocadillo);

        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Texto_05_CerrarPanel);
    }

    void Texto_05_CerrarPanel()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_12");
        _tutorialUI.Mostrar(false);
        // Finds the first active object named "cerrar", so the panel holding that close button
        // must already be open.
        Button botonCerrar = GameObject.Find("cerrar").GetComponentInChildren<Button>();
        ApuntarConManoUIAHeroes(botonCerrar.transform.position);
        DesactivarTodoLosBotonesMenos(botonCerrar);
        botonCerrar.onClick.AddListener(Texto_06_ApuntarHeroes);
    }

    void Texto_06_ApuntarHeroes()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_cerrar_4");
        DesactivarTodoLosBotonesMenos(_botonHeroes);
        ApuntarConManoUIAHeroes(_botonHeroes.transform.position);
        _botonHeroes.onClick.AddListener(Texto_07_ApuntarHelset);
    }

    void Texto_07_ApuntarHelset()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_casco_3");
        // Removing this listener keeps later presses on the heroes button from re-running this
        // step.
        _botonHeroes.onClick.RemoveListener(Texto_07_ApuntarHelset);
        DesactivarTodoLosBotonesMenos(_botonHeroeHelse);
        // The hero button is unlocked and listened to immediately, but the hand only moves onto it
        // 0.4 seconds later through Texto_08.
        _botonHeroeHelse.onClick.AddListener(Texto_09_ApuntarHabilidad);
        Invoke("Texto_08_AbreFichaHeroe", 0.4f);
    }

    void Texto_08_AbreFichaHeroe()
    {
        ApuntarConManoUIAHeroes(_botonHeroeHelse.transform.position);
    }

    void Texto_09_ApuntarHabilidad() {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_muñeco_3");
        _botonHeroeHelse.onClick.RemoveListener(Texto_09_ApuntarHabilidad);
        ApuntarConManoUIAHeroes(new Vector3(Screen.width, 0, 0) * 2f);

        // The upgrade button is found by object name, so the hero sheet that contains it must be
        // open when this runs.
        Button botonHabilidadSubir = GameObject.Find("magia0Subir").GetComponentInChildren<Button>();
        ApuntarConManoUIAHeroes(botonHabilidadSubir.transform.position);
        DesactivarTodoLosBotonesMenos(botonHabilidadSubir);
        botonHabilidadSubir.onClick.AddListener(Texto_09_ApuntarHabilidad_2);
    }

    /// <summary>
    /// Runs on the first press of the upgrade button. It swaps that button's listener to Texto_11,
    /// so the player presses upgrade twice before the hand moves to the close button.
    /// </summary>
    void Texto_09_ApuntarHabilidad_2()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_subir_1");
        Button botonHabilidadSubir = GameObject.Find("magia0Subir").GetComponentInChildren<Button>();
        ApuntarConManoUIAHeroes(botonHabilidadSubir.transform.position);
        DesactivarTodoLosBotonesMenos(botonHabilidadSubir);
        botonHabilidadSubir.onClick.RemoveListener(Texto_09_ApuntarHabilidad_2);
        botonHabilidadSubir.onClick.AddListener(Texto_11_CerrarPanel);
    }

    void Texto_11_CerrarPanel()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_subir_2");
        Button botonCerrar = GameObject.Find("cerrar").GetComponentInChildren<Button>();
        ApuntarConManoUIAHeroes(botonCerrar.transform.position);
        DesactivarTodoLosBotonesMenos(botonCerrar);
        botonCerrar.onClick.AddListener(Texto_12_ApuntarAMain);
    }

    void Texto_12_ApuntarAMain()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_cerrar_4");
        DesactivarTodoLosBotonesMenos(_botonMain);
        ApuntarConManoUIAHeroes(_botonMain.transform.position);
        // Pressing the main button leads to Delay, which waits half a second before pointing at
        // missions again.
        _botonMain.onClick.AddListener(Delay);
    }

    void Delay()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_puerta_3");
        _botonMain.onClick.RemoveListener(Delay);

        Invoke("Texto_13_Apuntar_AMisiones", 0.5f);
    }

    void Texto_13_Apuntar_AMisiones()
    {
        // Points at the missions button a second time so the player can open missions and claim
        // the reward for the mission added in Start.
        DesactivarTodoLosBotonesMenos(_botonMisiones);
        ApuntarConManoUIAHeroes(_botonMisiones.transform.position);

        _botonMisiones.onClick.AddListener(Texto_14_Esqueleto);        
    }

    void Texto_14_Esqueleto()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_misiones_2");
        ApuntarConManoUIAHeroes(new Vector3(Screen.width, 0, 0) * 2f);
        _botonMisiones.onClick.RemoveListener(Texto_14_Esqueleto);
        Invoke("Esqueleto_15", 0.5f);
    }

    void Esqueleto_15()
    {
        Esqueleto_15_ApuntarReclamar();
    }

    void Esqueleto_15_ApuntarReclamar()
    {
        _tutorialUI.Mostrar(false);
        // Targets the reward button found by its object name; the missions panel must be open when
        // this runs.
        Button botonReclamar = GameObject.Find("boMiRec1").GetComponentInChildren<Button>();
        ApuntarConManoUIAHeroes(botonReclamar.transform.position);
        DesactivarTodoLosBotonesMenos(botonReclamar);
        botonReclamar.onClick.AddListener(Cerrar_16);
    }

    void Cerrar_16()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_reclamar");
        Button botonCerrar = GameObject.Find("cerrar").GetComponentInChildren<Button>();
        ApuntarConManoUIAHeroes(botonCerrar.transform.position);
        DesactivarTodoLosBotonesMenos(botonCerrar);
        botonCerrar.onClick.AddListener(ApuntarMain_17);
    }

    void ApuntarMain_17()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_cerrar_5");
        DesactivarTodoLosBotonesMenos(_botonPlay);
        ApuntarConManoUIAHeroes(_botonPlay.transform.position);
        _botonPlay.onClick.AddListener(PasoSalir);
    }

    /// <summary>
    /// The last step reports two FTUE events and removes only the hand; this component and the
    /// bubble stay in the scene.
    /// </summary>
    void PasoSalir()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_play_3");
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_7");
        Destroy(_manoUI.gameObject);
    }

    private void OnDestroy()
    {
        // Reports the end of the FTUE only for an initialised run whose level-3 tutorial flag is
        // still set when the object goes away.
        if (_iniciado && DatosController._instanceRef._datosDeUsuario._tutorialNivel3)
        {
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("End_ftue");
        }
    }
}
