/*
 * Runs the level 2 tutorial as steps driven by polling and button callbacks. Awake decides whether
 * the tutorial runs at all. Start hides the HUD buttons, builds the tutorial overlay and starts a
 * half-second polling loop that runs beside the per-frame Update. Update and UpdateCustom watch
 * health, a sound, a switch, checkpoints, keys, doors and the end panel, and pass each milestone
 * name to PasoFTUE once, guarded by a matching bool latch. Multi-step lessons chain through the
 * shared bubble button: each step clears its listeners and adds the next step, and a HUD button
 * press ends the lesson.
 */
using FyberPlugin;
using UnityEngine;
using UnityEngine.UI;

public class TutorialNivel2 : MonoBehaviour
{
    public GameObject _tutorialUIPrefab;
    public GameObject _manoTutorialUIPrefab;
    public GameObject _canvas;
    public GameObject _botonSlot0GO;
    public GameObject _botonSlot1GO;
    public Button _botonSlot0;
    public Button _botonSlot1;
    public BotonMagia _botonMagiaScrip;
    public BotonMagia _botonMagiaScrip1;
    public GameObject _botonPocionVidaGO;
    public GameObject _botonPocionManaGO;
    public Button _botonPocionVida;
    public Button _botonPocionMana;
    public GameObject _botonPausa;

    public Valla _valla_0;
    public Pincho _pinchos;
    public AIEnemyBoss _JefeFinal;

    public GameObject _puntoDeApuntarMano_00;

    public CheckPoint _checpointScrip;
    public CheckPoint _checpoint2Scrip;
    /// <summary>
    /// One latch per reported milestone: it is set the first time the milestone is seen, so a
    /// condition that stays true is reported only once.
    /// </summary>
    bool _pestilloCogerCheckpoint;
    bool _pestilloCogerCheckpoint2;

    GameObject _manoUI;
    TutorialUI _tutorialUI;
    PlayerController _playerController;

    Button _botonNextBocadillo;

    /// <summary>
    /// Armed in Start; each is cleared by the lesson it triggers, so that lesson starts only once.
    /// </summary>
    bool _compruebaVidaPlayer;
    bool _compruebaManaPlayer;

    UserManager _userManager;

    public GameObject _llaveGO;
    public PuertaChica _puertaChicaScrip;
    public PuertaGrande _puertaGrandeScrip;

    bool _pestilloCogerLlave;
    bool _pestilloCogerLlaveGrande;

    bool _pestilloPuertaChicaAbierta;
    bool _pestilloPuertaGrandeAbierta;
    bool _pestilloMana;

    SoundController _soundController;

    public Interruptor _interruptorScrip;
    bool _pestilloInterruptor;
    bool _pestilloPanelFinal;

    private void Awake()
    {
        // With this control type the level runs without this tutorial: the fence and this object's
        // parent are destroyed, and the rest of Awake is skipped.
        if (DatosController._instanceRef._datosDeUsuario._tipoDeControl == (int)Tipo_De_Control.JuanmaC)
        {
            Destroy(_valla_0.gameObject);
            Destroy(gameObject.transform.parent.gameObject);
            return;
        }

        // First run of the tutorial: the potions fetched by ids 600 and 601 are added, two of
        // each, before any potion lesson shows its button.
        if (!DatosController._instanceRef._datosDeUsuario._tutorialNivel2)
        {
            Init();
            DatosController._instanceRef._datosDeUsuario.SetTiempoSiguienteCofreMision(1);

            Pocion pocionVida = DatosController._instanceRef.GetCopiaDePocion(600);
            Pocion pocionMana = DatosController._instanceRef.GetCopiaDePocion(601);
            DatosController._instanceRef._datosDeUsuario.Inventario.AddPocionYCantidad(pocionVida, 2);
            DatosController._instanceRef._datosDeUsuario.Inventario.AddPocionYCantidad(pocionMana, 2);

            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Termina_carga_3");
        }

        else
        {
            // Tutorial already completed: the fence and this object are destroyed.
            Destroy(_valla_0.gameObject);
            Destroy(gameObject);
        }
    }

    void Init()
    {


    }

    private void Start()
    {
        // The HUD buttons start hidden; lessons reveal the slots and potion buttons one at a time,
        // and nothing in this class shows the pause button again.
        DesactivarTodoLosBotones();
        InstanciarTutorialUI();
        _valla_0.SubirValla(false);

        _soundController = SoundController._instanceRef;
        _playerController = PlayerController._instance;
        _userManager = UserManager._instance;

        // Any chest found in the scene is removed for this level.
        AICofre cofre = FindObjectOfType<AICofre>();
        if (cofre != null)
            Destroy(cofre.gameObject);

        _compruebaVidaPlayer = true;
		_compruebaManaPlayer = true;

        // Checks that use FindObjectOfType are polled every 0.5 s from the first frame instead of
        // every frame.
        InvokeRepeating("UpdateCustom", 0.0f, 0.5f);
    }

    void Update()
    {
        // The health lesson fires when current health drops below 30% of the maximum. For example,
        // a maximum of 200 gives a threshold of 60. PocionDeVida_00 clears _compruebaVidaPlayer,
        // so the lesson runs once.
        if(_compruebaVidaPlayer && _userManager.VidaActual < (_userManager.VidaMaxima * 0.3f))
        {
            PocionDeVida_00();
        }

        // The mana lesson starts while the no-magic AudioSource on SoundController is playing;
        // both _pestilloMana and _compruebaManaPlayer keep it to a single run.
        if(_compruebaManaPlayer && _soundController._noMagia.isPlaying && !_pestilloMana)
        {
            _pestilloMana = true;
            Pocion_Mana_Paso_00();
        }

        if (_interruptorScrip._activado && !_pestilloInterruptor)
        {
            _pestilloInterruptor = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_boton_azul_suelo");
        }
    }

    void UpdateCustom()
    {
        if (_checpointScrip._activada && !_pestilloCogerCheckpoint)
        {
            _pestilloCogerCheckpoint = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_corazon_1");
        }

        if (_checpoint2Scrip._activada && !_pestilloCogerCheckpoint2)
        {
            _pestilloCogerCheckpoint2 = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_corazon_2");
        }

        // Unity reports a destroyed object as null, so the key object disappearing is what gets
        // reported as Coge_llave_3.
        if (_llaveGO == null && !_pestilloCogerLlave)
        {
            _pestilloCogerLlave = true;

            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_llave_3");
        }

        if(_puertaChicaScrip._puertaAbierta && !_pestilloPuertaChicaAbierta)
        {
            _pestilloPuertaChicaAbierta = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mete_llave_3");
        }

        if (_puertaGrandeScrip._puertaAbierta && !_pestilloPuertaGrandeAbierta)
        {
            _pestilloPuertaGrandeAbierta = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mete_llave_4");
        }

        llave llaveGrande = FindObjectOfType<llave>();
        // The big key is searched for on every poll. It only counts once the first key has been
        // reported, so the two key steps always arrive in that order.
        if (llaveGrande != null && llaveGrande._cogida && !_pestilloCogerLlaveGrande && _pestilloCogerLlave)
        {
            _pestilloCogerLlaveGrande = true;

            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_llave_4");
        }

        // When the end-of-level panel exists, its OK button, looked up by name under the panel,
        // gets PasoPulsarOkPanelFinal attached. The latch stops the listener from being added
        // again on later polls.
        PanelFinalNivel panelFinalNivel = FindObjectOfType<PanelFinalNivel>();
        if (panelFinalNivel != null && !_pestilloPanelFinal)
        {
            _pestilloPanelFinal = true;

            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_menu_estrellas_2");

            Transform okButtonNextNivel = Funciones.FindBreadthChild(panelFinalNivel.gameObject.transform, "botonOKPanelFinalNivel");
            Button okButton = okButtonNextNivel.gameObject.GetComponent<Button>();
            okButton.onClick.AddListener(PasoPulsarOkPanelFinal);
        }
    }

    /// <summary>
    /// Places the hand over a world point by converting it to an anchored position on _canvas
    /// through Camera.main; _manoUI must already exist.
    /// </summary>
    void ConvertirPosicionMundoACanvas(Transform objeto)
    {
        RectTransform rect = _manoUI.GetComponent<RectTransform>();
        rect.anchoredPosition = Funciones.WorldToCanvas(_canvas.GetComponent<Canvas>(), objeto.position, Camera.main);
    }

    void InstanciarManoUI()
    {
        // As the canvas's first child, the hand is drawn before its later siblings, so they appear
        // over it.
        _manoUI = Instantiate(_manoTutorialUIPrefab, _canvas.transform);
        _manoUI.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Creates the hand on first use and then reuses it. Other steps hide it by moving it to x
    /// equal to twice the screen width, for example 2160 on a 1080-wide screen.
    /// </summary>
    void ApuntarConManoUIAHeroes(Vector3 posicion)
    {
        if (_manoUI == null) InstanciarManoUI();
        _manoUI.transform.position = posicion;
    }

    void DesactivarTodoLosBotones()
    {
        _botonSlot0GO.SetActive(false);
        _botonSlot1GO.SetActive(false);
        _botonPocionVidaGO.SetActive(false);
        _botonPocionManaGO.SetActive(false);
        _botonPausa.SetActive(false);
    }

    void InstanciarTutorialUI()
    {
        // The overlay is parented to the object named "Canvas", not to _canvas.
        // _botonNextBocadillo is the first Button found under the overlay, and every step uses it
        // to advance.
        RectTransform rootCanvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
        GameObject tutoUI = Instantiate(_tutorialUIPrefab, new Vector3(0, 0, 0), Quaternion.identity, rootCanvas);
        tutoUI.transform.localPosition = new Vector3(0, 0, 0);
        tutoUI.transform.SetAsFirstSibling();
        _tutorialUI = tutoUI.GetComponent<TutorialUI>();
        _botonNextBocadillo = tutoUI.GetComponentInChildren<Button>();
    }

    /// <summary>
    /// Shows the text with the chosen skeleton and stops hero movement; does nothing if the overlay
    /// was never created.
    /// </summary>
    void textoEnEsqueleto(string texto, int numEsqueleto)
    {
        if (_tutorialUI != null)
        {
            _tutorialUI.EjecutarTutorial(texto, numEsqueleto);
            GameController._instanceRef.ActivarMovimientoHeroe(false);
        }
    }

    public void PocionDeVida_00()
    {
        // Health lesson, first step: freezes every enemy and the player's battle state, then shows
        // the life potion button, enabled and with its count refreshed. The bubble button leads to
        // PocionDeVida_01.
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_07"], 2);
        // RemoveAllListeners drops the previous step's handler, so a bubble press leads only to
        // the step added next.
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(PocionDeVida_01);

        Enemigo[] enemigos = GameObject.FindObjectsOfType<Enemigo>();
        for (int i = 0; i < enemigos.Length; i++)
        {
            Enemigo enemigo = enemigos[i];
            enemigo.Paralizar(-1.0f);
        }
       
        _playerController.EstadoActualDeBatalla = PlayerController.ESTADOS_DE_BATALLA.Quieto;

        _compruebaVidaPlayer = false;
        _botonPocionVidaGO.SetActive(true);
        _botonPocionVida.interactable = true;

        UIControllerNivel uiController = FindObjectOfType<UIControllerNivel>();
        uiController.ActualizarPocionVida();

    }
    public void PocionDeVida_01()
    {
        // Second step: hides the bubble, keeps the hero still and points the hand at the life
        // potion button, then waits for that button to be pressed.
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(false);
        ApuntarConManoUIAHeroes(_botonPocionVidaGO.transform.position);
        _botonPocionVida.onClick.AddListener(PocionDeVida_02_PulsarBotonVida);
    }

    public void PocionDeVida_02_PulsarBotonVida()
    {
        // Runs on the potion press. It removes its own listener so later presses don't repeat it,
        // hides the hand, then undoes the first step by unfreezing enemies and restoring hero
        // movement and the Atacar battle state.
        _botonPocionVida.onClick.RemoveListener(PocionDeVida_02_PulsarBotonVida);
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        GameController._instanceRef.ActivarMovimientoHeroe(true);

        _botonNextBocadillo.onClick.RemoveAllListeners();

        Enemigo[] enemigos = GameObject.FindObjectsOfType<Enemigo>();
        for (int i = 0; i < enemigos.Length; i++)
        {
            Enemigo enemigo = enemigos[i];
            enemigo.DesParalizar();
        }

        _playerController.EstadoActualDeBatalla = PlayerController.ESTADOS_DE_BATALLA.Atacar;
    }

    //                      HABILIDAD

    public void Habilidad_2_Paso00()
    {
        // Skill lesson opening: reports the popup step and shows skeleton 2's text; the bubble
        // button leads to Habilidad_2_Paso02.
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_5");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_05"], 2);
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Habilidad_2_Paso02);
    }

    public void Habilidad_2_Paso02()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_5");
        // A zero wait and _disponible = true make slot 1 usable at once. Habilidad_2_Paso04 later
        // restores the wait times from UserManager.
        _botonMagiaScrip1._tiempoDeEspera = 0.0f;
        _botonSlot1GO.SetActive(true);
        _botonSlot1.interactable = true;
        _botonMagiaScrip1._disponible = true;

        // A new hand is instantiated here on every call before it is pointed at slot 1.
        InstanciarManoUI();
        ApuntarConManoUIAHeroes(_botonSlot1GO.transform.position);
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(false);
        // The spikes get Bajar(true) here, and Habilidad_2_Paso04 reverses this with Bajar(false).
        _pinchos.Bajar(true);
        _botonSlot1.onClick.AddListener(Habilidad_2_Paso03);
    }

    void Habilidad_2_Paso03()
    {
        // Runs on the slot 1 press: frees the hero, moves the hand over _puntoDeApuntarMano_00 in
        // the level, then detaches itself so later presses of the slot don't repeat it.
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_boton_correr");
        GameController._instanceRef.ActivarMovimientoHeroe(true);
        ConvertirPosicionMundoACanvas(_puntoDeApuntarMano_00.transform);
        _botonSlot1.onClick.RemoveListener(Habilidad_2_Paso03);

    }

    void Habilidad_2_Paso04()
    {
        // Ends the skill lesson. It hides the hand, raises the fence, reverses the spikes, clears
        // the bubble handlers and reveals slot 0. Both slots take their wait times from
        // UserManager and are marked not available.
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_mapa");
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        _valla_0.SubirValla(true);
        _pinchos.Bajar(false);
        _botonNextBocadillo.onClick.RemoveAllListeners();

        _botonSlot0GO.SetActive(true);
        _botonSlot0.interactable = true;
        _botonMagiaScrip._tiempoDeEspera = UserManager._instance.TiempoSlot0;
        _botonMagiaScrip._disponible = false;

        _botonMagiaScrip1._tiempoDeEspera = UserManager._instance.TiempoSlot1;
        _botonMagiaScrip1._disponible = false;
    }

    void Habilidad_2_Paso05()
    {
        // Hides the bubble and frees the hero.
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(true);
    }

    //POCION MANA

    public void Pocion_Mana_Paso_00()
    {
        // Mana lesson, first step. The check is cleared first so Update cannot restart the lesson;
        // then enemies and the player's battle state are frozen as in the health lesson. The
        // bubble leads to Pocion_Mana_Paso_03.
        _compruebaManaPlayer = false;
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_06"], 1);
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Pocion_Mana_Paso_03);

        Enemigo[] enemigos = GameObject.FindObjectsOfType<Enemigo>();
        for (int i = 0; i < enemigos.Length; i++)
        {
            Enemigo enemigo = enemigos[i];
            enemigo.Paralizar(-1.0f);
        }

        _playerController.EstadoActualDeBatalla = PlayerController.ESTADOS_DE_BATALLA.Quieto;
    }
    public void Pocion_Mana_Paso_03()
    {
        // The life potion button is shown but not interactable, so only the mana button can be
        // pressed in this lesson.
        _botonPocionVidaGO.SetActive(true);
        _botonPocionVida.interactable = false;

        _botonPocionManaGO.SetActive(true);
        _botonPocionMana.onClick.AddListener(Pocion_Mana_Paso_04_PulsarBotonMana);

        // Refreshes the mana potion and health bar displays now that both potion buttons are
        // visible.
        UIControllerNivel uiController = FindObjectOfType<UIControllerNivel>();
        uiController.ActualizarPocionMana();
        uiController.ActualizarBarraVida();

        _tutorialUI.Mostrar(false, 1);
        ApuntarConManoUIAHeroes(_botonPocionManaGO.transform.position);
    }

    public void Pocion_Mana_Paso_04_PulsarBotonMana()
    {
        // Runs on the mana press, with the same teardown as the health lesson's last step: it
        // removes its own listener, hides the hand, unfreezes enemies and returns the player to
        // Atacar.
        _botonPocionMana.onClick.RemoveListener(Pocion_Mana_Paso_04_PulsarBotonMana);
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        GameController._instanceRef.ActivarMovimientoHeroe(true);

        _botonNextBocadillo.onClick.RemoveAllListeners();

        Enemigo[] enemigos = GameObject.FindObjectsOfType<Enemigo>();
        for (int i = 0; i < enemigos.Length; i++)
        {
            Enemigo enemigo = enemigos[i];
            enemigo.DesParalizar();
        }

        _playerController.EstadoActualDeBatalla = PlayerController.ESTADOS_DE_BATALLA.Atacar;
    }


    //PASO OK PANEL
    void PasoPulsarOkPanelFinal()
    {
        // Marks the level 2 tutorial done and saves, so the next Awake takes the destroy branch
        // instead of running the tutorial again.
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_ok_2");

        DatosController._instanceRef._datosDeUsuario._tutorialNivel2 = true;
        DatosController._instanceRef.SaveDatosDeUsuario();
        IniciaPantallaCarga();
    }

    void IniciaPantallaCarga()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_4");
    }
}
