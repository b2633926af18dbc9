/*
 * Runs a scripted first-level tutorial. Start hides the HUD controls and the pause button, freezes
 * the two enemies, and shows localized speech bubbles through a TutorialUI. Each bubble's step
 * hooks its follow-up onto the single next button, and a hand overlay is pointed at the control
 * the player should press. Progress is reported through PasoFTUE. Per-frame Update and the
 * half-second UpdateCustom watch scene objects, and each event is latched by a boolean so it is
 * reported only once.
 */
using UnityEngine;
using UnityEngine.UI;


public class TutorialNivel1TipoControl2 : MonoBehaviour
{

    public GameObject _tutorialUIPrefab;
    public GameObject _manoTutorialUIPrefab;
    public GameObject _canvas;
    public GameObject _botonPausa;

    /// <summary>
    /// Fences that Paso_04_ataque, BajarVallaMurcielago and the two chest steps each call
    /// SubirValla(false) on.
    /// </summary>
    public Valla _valla_0_ataque;
    public Valla _valla_2_habilidad;

    public Valla _valla_cofreChico;
    public Valla _valla_cofreGrande;
    public AIEnemyOrcoMinion _enemigoOrco;
    public AiEnemyMurcielagoMinion _enemigoMurcielago;

    /// <summary>
    /// Hand overlay created lazily by ApuntarConManoUI and kept for the whole tutorial. It is
    /// hidden by moving it far off screen rather than by deactivating it.
    /// </summary>
    private GameObject _manoUI;
    private TutorialUI _tutorialUI;
    PlayerController _playerController;
    Button _botonNextBocadillo;
    JoystickController _joystickController;

    public GameObject _manoTutorialEscena;
    ManoTutorialUIV2 _manoTutorialUI;

    /// <summary>
    /// One-shot latches. Update runs every frame while the watched condition stays true, so without
    /// these each PasoFTUE event and Paso_04_ataque would repeat on every frame.
    /// </summary>
    bool _orco1Eliminado;
    bool _murcielagoEliminado;

    public llave _llaveChica;
    public bool _pestillollaveChica;
    public llave _llaveGrande;
    public PuertaChica _puertaChica;
    public PuertaGrande _puertaGrande;
    public Interruptor _interruptor;

    bool _pestilloPuertaChicaAbierta;
    bool _pestilloInterruptor;
    bool _pestilloCogerLlaveGrande;
    bool _pestilloPuertaGrandeAbierta;
    bool _pestilloPasoHabilidad;

    /// <summary>
    /// HUD controls looked up by name in Start and switched back on step by step as the tutorial
    /// introduces them.
    /// </summary>
    GameObject _botonManaGO;
    GameObject _botonVidaGO;
    GameObject _botonMagia0GO;
    GameObject _botonMagia1GO;
    GameObject _botonAtaqueBasicoGO;
    GameObject _joystickGO;

    bool _pestilloPanelFinal;

    ConjuntoBotones _conjuntoBotones;

    /// <summary>
    /// The half-second polling starts immediately and runs for the component's lifetime, driving
    /// UpdateCustom's search for the end-of-level panel without doing it every frame.
    /// </summary>
    void Awake()
    {
        _pestillollaveChica = false;
        DatosController._instanceRef._datosDeUsuario.SetTiempoSiguienteCofreMision(1);

        InvokeRepeating("UpdateCustom", 0f, 0.5f);
    }

    void Start()
    {

        // GameObject.Find only returns active objects, so all six controls must exist and be
        // active when Start runs, or the SetActive calls below throw.
        _botonManaGO = GameObject.Find("PocionManaCont");
        _botonVidaGO = GameObject.Find("PocionVidaCont");
        _botonMagia0GO = GameObject.Find("Marco_0");
        _botonMagia1GO = GameObject.Find("Marco_1");
        _botonAtaqueBasicoGO = GameObject.Find("Ataque");
        _joystickGO = GameObject.Find("initTouch");

        _botonManaGO.SetActive(false);
        _botonVidaGO.SetActive(false);
        _botonMagia0GO.SetActive(false);
        _botonMagia1GO.SetActive(false);
        _botonAtaqueBasicoGO.SetActive(false);
        _joystickGO.SetActive(false);

        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Termina_carga_1");

        DestroyImmediate(_manoTutorialEscena);

        // Called with an off-screen position, so the hand overlay and _manoTutorialUI exist before
        // Paso_02 and the later steps call _manoTutorialUI.Ejecutar.
        ApuntarConManoUI(new Vector3(1000, 1000, 0));

        _playerController = PlayerController._instance;
        _joystickController = FindObjectOfType<JoystickController>();

        DesactivarTodoLosBotones();

        // The timers set the order. The bubble UI is built at 0.2 s, the enemies are frozen at 1
        // s, and Paso_00 runs at 2.6 s, when it needs the _tutorialUI and _botonNextBocadillo that
        // InstanciarTutorialUI assigned.
        Invoke("InstanciarTutorialUI", 0.2f);
        Invoke("Paso_00", 2.6f);

        Invoke("PreParacionDeEscenaConRetardo", 1f);

    }

    private void PreParacionDeEscenaConRetardo()
    {
        // Both enemies stay frozen until a later step calls DesParalizar: Paso_03 for the orc, and
        // QuitarManoDeMagia0 or the skill-menu check in Update for the bat.
        _enemigoOrco.Paralizar(-1);
        _enemigoMurcielago.Paralizar(-1);
    }

    void Update()
    {
        if(_llaveChica._cogida && !_pestillollaveChica)
        {
            _pestillollaveChica = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_llave_1");
        }

        if (_puertaChica._puertaAbierta && !_pestilloPuertaChicaAbierta)
        {
            _pestilloPuertaChicaAbierta = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mete_llave_1");
        }

        if (_interruptor._activado && !_pestilloInterruptor)
        {
            _pestilloInterruptor = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Llega_a_boton_1");
        }

        if (_llaveGrande._cogida && !_pestilloCogerLlaveGrande)
        {
            _pestilloCogerLlaveGrande = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_llave_2");
        }

        if (_puertaGrande._puertaAbierta && !_pestilloPuertaGrandeAbierta)
        {
            _pestilloPuertaGrandeAbierta = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mete_llave_2");
        }

        // Defeating the orc is the only path into Paso_04_ataque within this class.
        if (_enemigoOrco._vencido && !_orco1Eliminado)
        {
            _orco1Eliminado = true;
            Paso_04_ataque();
        }

        // _conjuntoBotones stays null until ManitaAparecerMenu looks it up, so this check is inert
        // before the skill step. Once the skill menu reports it is shown, the hand is hidden and
        // the bat is released.
        if (_conjuntoBotones != null && _conjuntoBotones._mostrado && !_pestilloPasoHabilidad)
        {
            _pestilloPasoHabilidad = true;
            ApuntarConManoUI(new Vector3(1000, 1000, 0));
            _enemigoMurcielago.DesParalizar();
        }

        
    }

    void UpdateCustom()
    {
        // The end-of-level panel is searched for on every tick. After it is first found, the latch
        // stops further reports, and the OK listener is attached only once.
        PanelFinalNivel panelFinal = FindObjectOfType<PanelFinalNivel>();
        if (panelFinal != null && !_pestilloPanelFinal)
        {
            _pestilloPanelFinal = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_menu_estrellas_1");

            Transform transformBotonOk = Funciones.FindBreadthChild(panelFinal.gameObject.transform, "botonOKPanelFinalNivel");
            Button botonOk = transformBotonOk.gameObject.GetComponent<Button>();
            botonOk.onClick.AddListener(PasoPulsarOkPanelFinal);
        }
    }

    void PasoPulsarOkPanelFinal()
    {
        // The analytics flag is set and then cleared right away, so it ends false before the
        // loading step is reported.
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        AnaliticsController._analiticsPack.commonTutorialActive = false;

        IniciaPantallaCarga();
    }

    private void IniciaPantallaCarga()
    {
        // The flag is raised only around the PasoFTUE call and is left false afterwards.
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_2");
        AnaliticsController._analiticsPack.commonTutorialActive = false;
    }



    void BajarVallaMurcielago()
    {
        _valla_2_habilidad.SubirValla(false);
    }

    private void InstanciarTutorialUI()
    {
        // The bubble is parented to the object named "Canvas", not to the _canvas field that the
        // hand overlay uses. Its local position is then zeroed to centre it under that parent.
        RectTransform canvasRectTransform = GameObject.Find("Canvas").GetComponent<RectTransform>();
        GameObject tutorialUI = Instantiate(_tutorialUIPrefab, new Vector3(0, 0, 0), Quaternion.identity, canvasRectTransform);
        tutorialUI.transform.localPosition = new Vector3(0, 0, 0);

        _tutorialUI = tutorialUI.GetComponent<TutorialUI>();
        // The first Button found under the bubble prefab becomes the next button that every step
        // rewires.
        _botonNextBocadillo = tutorialUI.GetComponentInChildren<Button>();
    }

    /// <summary>
    /// Does nothing when the bubble UI is missing, and in that case the hero is not frozen either.
    /// Otherwise it shows the text and stops hero movement until a later step re-enables it.
    /// </summary>
    void textoEnEsqueleto(string texto, int numEsqueleto)
    {
        if (_tutorialUI != null)
        {
            _tutorialUI.EjecutarTutorial(texto, numEsqueleto);
            GameController._instanceRef.ActivarMovimientoHeroe(false);
        }
    }

    private void DesactivarTodoLosBotones()
    {
        _botonPausa.SetActive(false);
    }

    void ApuntarConManoUI(Vector3 posicion)
    {
        // Created on the first call only, and every later call just moves the existing instance.
        if (_manoUI == null)
        {
            _manoUI = Instantiate(_manoTutorialUIPrefab, _canvas.transform);
            _manoTutorialUI = _manoUI.gameObject.GetComponent<ManoTutorialUIV2>();
        }

        _manoUI.transform.position = posicion;
    }

    void Paso_00()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_1");

        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_01"], 1);

        // The next button holds exactly one listener at a time. Clearing it first stops a tap from
        // also firing the previous step.
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Paso_01);
    }

    void Paso_01()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_1");
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_2");

        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_JOYSTICK_2"], 1);

        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Paso_02);
        // The joystick is shown together with the second bubble, so it is visible before the
        // player is allowed to move.
        _joystickGO.SetActive(true);
    }

    void Paso_02()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_2");

        GameObject labelJoystick = GameObject.Find("joystick");
        _manoTutorialUI.Ejecutar(true, 2);
        ApuntarConManoUI(labelJoystick.transform.position);

        // No follow-up is attached here. The bubble closes, movement returns, and the chain
        // continues only when a public step such as PasoJarrones is called.
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(true);
    }

    public void PasoJarrones()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_3");
        // The attack button is reactivated here, which lets ManoAAtaqueBAsico find it by name
        // later, since Find skips inactive objects.
        _botonAtaqueBasicoGO.SetActive(true);

        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_JOYSTICK_2_JARRONES"], 2);

        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(ManoAAtaqueBAsico);
    }

    public void ManoAAtaqueBAsico()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_3");

        GameObject atqBasico = GameObject.Find("Ataque");
        _manoTutorialUI.Ejecutar(true, 1);
        ApuntarConManoUI(atqBasico.transform.position);

        _botonNextBocadillo.onClick.RemoveAllListeners();
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(true);
        // The listener sits on the Button two levels down the first-child path, child 0 of child
        // 0. PasoQuitarManoDeAtaque removes it again, so the hand is hidden and Pulsa_dedo_2 is
        // reported only on the first press.
        atqBasico.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().onClick.AddListener(PasoQuitarManoDeAtaque);

    }

    public void PasoQuitarManoDeAtaque()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_dedo_2");
        //----Quitar al pasar siguiente
        GameObject atqBasico = GameObject.Find("Ataque");
        atqBasico.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().onClick.RemoveListener(PasoQuitarManoDeAtaque);

        // The hand is moved far off screen instead of being destroyed, because later steps point
        // it somewhere else.
        ApuntarConManoUI(new Vector3(20000, 20000, 0));
    }

    public void QuitarManoUI()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_dedo_1");

        ApuntarConManoUI(new Vector3(20000, 20000, 0));
    }

    public void Paso_00_ataque()
    {
        // Movement is frozen before the bubble appears, and Paso_03 restores it when the player
        // taps next.
        GameController._instanceRef.ActivarMovimientoHeroe(false);
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_4");

        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_JOYSTICK_3"], 1);
        
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Paso_03);
    }

    void Paso_03()
    {
        // The orc is released only after the player dismisses this bubble. Its defeat is then
        // picked up by Update.
        _enemigoOrco.DesParalizar();
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_4");

        _botonNextBocadillo.onClick.RemoveAllListeners();
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(true);
    }

    public void Paso_04_ataque()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mata_bicho_1");

        _valla_0_ataque.SubirValla(false);
    }

    public void Paso_01_Habilidad_0()
    {
        GameController._instanceRef.ActivarMovimientoHeroe(false);

        // The first magic slot is revealed before ManitaAparecerMenu searches for "mascaraSlot0".
        _botonMagia0GO.SetActive(true);

        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_5");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_JOYSTICK_4"], 1);
        
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(ManitaAparecerMenu);
    }

    public void ManitaAparecerMenu()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_5");

        GameObject skill0 = GameObject.Find("mascaraSlot0");
        _manoTutorialUI.Ejecutar(true, 3);
        ApuntarConManoUI(skill0.transform.position);

        _botonNextBocadillo.onClick.RemoveAllListeners();
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(true);

        // Assigning this reference is what enables the skill-menu check in Update.
        _conjuntoBotones = FindObjectOfType<ConjuntoBotones>();
        skill0.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().onClick.AddListener(QuitarManoDeMagia0);
    }

    void QuitarManoDeMagia0()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_dedo_3");
        GameObject skill0 = GameObject.Find("mascaraSlot0");
        // The listener is one-shot. It unregisters itself so that later presses of the skill do
        // not repeat the hand removal, the fence call, the FTUE report or the button reveals.
        skill0.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().onClick.RemoveListener(QuitarManoDeMagia0);

        ApuntarConManoUI(new Vector3(20000, 20000, 0));

        // The bat is released here as well as in Update's skill-menu check, and a second
        // DesParalizar call has no extra latch guarding it.
        if (_enemigoMurcielago != null)
        {
            _enemigoMurcielago.DesParalizar();
        }
        BajarVallaMurcielago();

        // Finishing the first skill reveals the rest of the HUD: the second magic slot and the
        // mana and health potion buttons.
        _botonMagia1GO.SetActive(true);

        _botonMagia1GO.SetActive(true);
        _botonManaGO.SetActive(true);
        _botonVidaGO.SetActive(true);
        _botonMagia1GO.SetActive(true);
    }

    public void Paso_00_CofreGrande()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_cofre_2");
        _valla_cofreGrande.SubirValla(false);
        // Collecting the big chest is where the level-1 tutorial flag in the user data is set to
        // true.
        DatosController._instanceRef._datosDeUsuario._tutorialNivel1 = true;

    }

    public void Paso_02_Cofre()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_cofre_1");
        _valla_cofreChico.SubirValla(false);
    }

    /// <summary>
    /// Releases the bat, closes the bubble, restores hero movement and sets the level-1 tutorial
    /// flag. Nothing within this class calls it.
    /// </summary>
    void AtauqeDelMurcielago()
    {

        _enemigoMurcielago.DesParalizar();
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(true);
        DatosController._instanceRef._datosDeUsuario._tutorialNivel1 = true;
    }
}
