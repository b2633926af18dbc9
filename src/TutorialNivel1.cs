/*
 * Drives the first-level in-game tutorial. It hides the combat HUD, freezes the two tutorial
 * enemies, shows speech bubbles, and lowers each fence with SubirValla(false) as the player clears
 * a stage. Steps arrive from timed Invoke calls in Start and from per-frame checks in Update that
 * fire once through boolean latches. Some also come through public step methods that this class
 * does not call itself. A half-second polling loop waits for the end-of-level panel and hooks its
 * OK button. Hero movement is toggled through GameController around each bubble, and each
 * milestone is reported with PasoFTUE.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using FyberPlugin;

public class TutorialNivel1 : MonoBehaviour {
    public GameObject _tutorialUIPrefab;
    public GameObject _manoTutorialUIPrefab;
    public GameObject _canvas;

    /// <summary>
    /// The slot, potion and slot-frame references are overwritten by name lookups in
    /// RecuperarObjetosDeEscena; _botonPausa keeps its serialized value.
    /// </summary>
    public GameObject _botonSlot0GO;
    public Button _botonSlot0;
    public GameObject _botonSlot1GO;
    public GameObject _botonPocionVida;
    public GameObject _botonPocionMana;
    public GameObject _botonPausa;

    public AIEnemyOrcoMinion _enemigoOrco;
    public AiEnemyMurcielagoMinion _enemigoMurcielago;

    /// <summary>
    /// Each fence blocks one stage and is lowered by a different step: attack, chest, skill and big
    /// chest.
    /// </summary>
    public Valla _valla_0_ataque;
    public Valla _valla_1_cofre;
    public Valla _valla_2_habilidad;
    public Valla _valla_2_cofreGrande;

    public llave _llaveGO;
    public llave _llaveGrandeGO;
    public PuertaChica _puertaChicaScrip;
    public PuertaGrande _puertaGrandeScrip;
    public Interruptor _interruptorScrip;

    private GameObject _manoUI;
    private TutorialUI _tutorialUI;
    private PlayerController _playerController;

    private Button _botonNextBocadillo;

    /// <summary>
    /// One-shot latches: each flag turns on the first time its condition is met, so every milestone
    /// is reported or acted on only once.
    /// </summary>
    private bool _orco1Eliminado;
    private bool _murcielagoEliminado;
    private bool _murcielago_paso_pulsar;
    private bool _pestilloCogerLlave;
    private bool _pestilloCogerLlaveGrande;
    private bool _pestilloPuertaChicaAbierta;
    private bool _pestilloPuertaGrandeAbierta;
    private bool _pestilloInterruptor;
    private bool _pestilloPanelFinal;

    void Awake()
    {
        // For this one control type the tutorial object is removed.
        if (DatosController._instanceRef._datosDeUsuario._tipoDeControl == (int)Tipo_De_Control.JuanmaC)
        {
            Destroy(this.gameObject);
        }
        DatosController._instanceRef._datosDeUsuario.SetTiempoSiguienteCofreMision( 1 );
        
        // Starts polling for the end-of-level panel immediately and then every 0.5 seconds.
        InvokeRepeating("UpdateCustom", 0f, 0.5f);
    }

    // Use this for initialization
    void Start () {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Termina_Carga_1");
        _playerController = PlayerController._instance;
        RecuperarObjetosDeEscena();
        DesactivarTodoLosBotones();
        // Timings in Start: the bubble UI is created at 0.2 s, the enemies are frozen at 1.0 s and
        // the first bubble appears at 2.6 s. The UI therefore exists before any text is shown.
        Invoke("InstanciarTutorialUI", 0.2f);

        //Paso 0
        Invoke("Paso_00_Mover", 2.6f);
        Invoke("PreParacionDeEscenaConRetardo", 1.0f);
    }

    /// <summary>
    /// Relies on these exact object names existing in the scene; a missing one throws when
    /// GetComponent or later SetActive is called.
    /// </summary>
    void RecuperarObjetosDeEscena()
    {
        _botonSlot0GO = GameObject.Find("Marco_0");
        _botonSlot0 = GameObject.Find("Frente_boton_0").GetComponent<Button>();
        _botonSlot1GO = GameObject.Find("Marco_1");
        _botonPocionVida = GameObject.Find("PocionVidaCont");
        _botonPocionMana = GameObject.Find("PocionManaCont");
    }

	// Update is called once per frame
	void Update () {
        //si el orco esta muerte llamamos al paso pulsar
        if (_enemigoOrco._vencido == true && !_orco1Eliminado)
        {
            _orco1Eliminado = true;
            Paso_04_ataque();
        }

        //andando hacia el murci que se quede quieto y diga el pulsar
        if (_enemigoMurcielago != null && _murcielago_paso_pulsar == false)
        {
            // When the player gets within 3 units of the bat, the skill-button step runs once. At
            // a distance of 2.5 this triggers; at 3.1 it does not.
            float distancia = Vector3.Distance(_enemigoMurcielago._myTransform.position, _playerController._myTransform.position);
            if (distancia <= 3f)
            {
                _murcielago_paso_pulsar = true;
                Paso_02_Habilidad_0();
            }
        }

        //Si el murcielago esta muerte llamamos al paso pulsar
        if (_enemigoMurcielago._vencido == true && !_murcielagoEliminado)
        {
            _murcielagoEliminado = true;
            Paso_04_Habilidad_0();
        }

        //por si hay algo que no se detiene en un principio
        if(_enemigoMurcielago == null)
        {
            // Runs every frame while the bat reference is null, repeatedly granting hero movement.
            GameController._instanceRef.ActivarMovimientoHeroe( true );
        }

        //CONTROL DE PESTILLOS
        if(_llaveGO._cogida && !_pestilloCogerLlave)
        {
            _pestilloCogerLlave = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_llave_1");
        }
        if (_puertaChicaScrip._puertaAbierta && !_pestilloPuertaChicaAbierta)
        {
            _pestilloPuertaChicaAbierta = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mete_llave_1");
        }
        if(_interruptorScrip._activado && !_pestilloInterruptor)
        {
            _pestilloInterruptor = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Llega_a_boton_1");
        }
        if (_llaveGrandeGO._cogida && !_pestilloCogerLlaveGrande)
        {
            _pestilloCogerLlaveGrande = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_llave_2");
        }
        if (_puertaGrandeScrip._puertaAbierta && !_pestilloPuertaGrandeAbierta)
        {
            _pestilloPuertaGrandeAbierta = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mete_llave_2");
        }
    }

    private void UpdateCustom()
    {
        // Searches the scene on each poll. The latch makes the OK button get only one listener
        // even though the panel stays found on later polls.
        PanelFinalNivel panelFinalNivel = GameObject.FindObjectOfType<PanelFinalNivel>();
        if (panelFinalNivel != null && !_pestilloPanelFinal)
        {
            _pestilloPanelFinal = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_menu_estrellas_1");
            Transform botonOkPanelFinRecuperado = Funciones.FindBreadthChild(panelFinalNivel.gameObject.transform, "botonOKPanelFinalNivel");
            Button botonOkPanelFin = botonOkPanelFinRecuperado.gameObject.GetComponent<Button>();
            botonOkPanelFin.onClick.AddListener(PasoPulsarOkPanelFinal);
        }
    }

    void PasoPulsarOkPanelFinal()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_ok_1");
        // The analytics flag is on only while the final step is reported and is switched off right
        // after.
        AnaliticsController._analiticsPack.commonTutorialActive = false;
        IniciaPantallaCarga();
    }

    void IniciaPantallaCarga()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_Carga_2");
    }

    void InstanciarTutorialUI()
    {
        RectTransform canvasRectTransform = GameObject.Find("Canvas").GetComponent<RectTransform>();
        GameObject tutorialUIGO = Instantiate(_tutorialUIPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity, canvasRectTransform);
        tutorialUIGO.transform.localPosition = new Vector3(0, 0, 0);
        _tutorialUI = tutorialUIGO.GetComponent<TutorialUI>();
        _botonNextBocadillo = tutorialUIGO.GetComponentInChildren<Button>();
    }

    private void textoEnEsqueleto( string texto, int numEsqueleto)
    {
        if (_tutorialUI != null)
        {
            _tutorialUI.EjecutarTutorial(texto, numEsqueleto);
            // Besides showing the text, this stops hero movement, but only once the bubble UI
            // exists; the next-button handler lets the hero move again.
            GameController._instanceRef.ActivarMovimientoHeroe(false);
        }
    }

    void DesactivarTodoLosBotones()
    {
        // Hides skill slots, potions and pause so the player can only walk; slot 0 is shown again
        // in Paso_02_Habilidad_0.
        _botonSlot0GO.SetActive( false );
        _botonSlot1GO.SetActive( false );

        _botonPocionMana.SetActive( false );
        _botonPocionVida.SetActive( false );

        _botonPausa.SetActive( false );
    }

    void PreParacionDeEscenaConRetardo()
    {
        _enemigoOrco.Paralizar();
        _enemigoMurcielago.Paralizar();
    }

    private void ApuntarConManoUIAHeroes(Vector3 posicion)
    {
        // _manoUI is created only in Paso_02_Habilidad_0, so this must not be called before the
        // bat step.
        _manoUI.transform.position = posicion;
    }

    void Paso_00_Mover()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_1");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_01"], 1);
        _botonNextBocadillo.onClick.RemoveAllListeners();
        // Tapping the first bubble leads to Paso_02_Mover, which hides it and gives the hero
        // movement.
        _botonNextBocadillo.onClick.AddListener(Paso_02_Mover);
    }

    void Paso_02_Mover()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_1");
        _tutorialUI.Mostrar(false);
        GameController._instanceRef.ActivarMovimientoHeroe( true );
    }

    public void Paso_00_ataque()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_2");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_02"], 2);
        // Movement stays off until the bubble is tapped; Paso_01_ataque then frees the orc to
        // fight.
        GameController._instanceRef.ActivarMovimientoHeroe( false );
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Paso_01_ataque);
    }

    public void Paso_01_ataque()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_2");
        _tutorialUI.Mostrar(false);
        GameController._instanceRef.ActivarMovimientoHeroe( true );
        _enemigoOrco.DesParalizar();
        _botonNextBocadillo.onClick.RemoveAllListeners();
    }

    public void Paso_04_ataque()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mata_bicho_1");
        _tutorialUI.Mostrar(false);
        GameController._instanceRef.ActivarMovimientoHeroe(true);
        _botonNextBocadillo.onClick.RemoveAllListeners();

        // Called from Update when the orc's defeat is first seen; lowering the attack fence opens
        // the next area.
        _valla_0_ataque.SubirValla( false );
    }

    public void Paso_02_Cofre()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_cofre_1");
        _valla_1_cofre.SubirValla( false );
    }

    public void Paso_01_Habilidad_0()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_espada_para_bicho_2");
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _enemigoMurcielago.DesParalizar();
        // Unfreezes the bat and walks the player's NavMesh agent toward the bat's current
        // position; Update catches the approach at 3 units.
        _playerController._navAgent.SetDestination(_enemigoMurcielago._myTransform.position);
    }

    public void Paso_02_Habilidad_0()
    {
        if (_enemigoMurcielago != null)
        {
            // Freezes the bat and the hero and puts the player in the Quieto battle state. It then
            // shows slot 0 with a new hand over it and waits for that button to be pressed.
            _enemigoMurcielago.Paralizar();
            GameController._instanceRef.ActivarMovimientoHeroe( false );
            _playerController.EstadoActualDeBatalla = PlayerController.ESTADOS_DE_BATALLA.Quieto;

            _botonSlot0.onClick.AddListener(Paso_03_Habilidad_0);

            _manoUI = Instantiate(_manoTutorialUIPrefab, _canvas.transform);
            _manoUI.transform.position = _botonSlot0GO.transform.position;
            _botonSlot0GO.SetActive(true);
        }
    }

    public void Paso_03_Habilidad_0()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_espada_para_bicho_2");
        GameController._instanceRef.ActivarMovimientoHeroe( true );
    }

    public void Paso_04_Habilidad_0()
    {
        GameController._instanceRef.ActivarMovimientoHeroe( true );
        // Moves the hand away from slot 0 once the bat is defeated, then finishes the stage in
        // Paso_05.
        ApuntarConManoUIAHeroes(new Vector3(Screen.width, 0, 0) * 2f);
        Paso_05_Habilidad_0();
    }

    public void Paso_05_Habilidad_0()
    {
        _tutorialUI.Mostrar(false);
        GameController._instanceRef.ActivarMovimientoHeroe( true );
        _botonNextBocadillo.onClick.RemoveAllListeners();
        // Returns the player to the Explorar battle state that Paso_02_Habilidad_0 replaced with
        // Quieto, then lowers the skill fence.
        _playerController.EstadoActualDeBatalla = PlayerController.ESTADOS_DE_BATALLA.Explorar;

        _valla_2_habilidad.SubirValla( false );
    }

    public void Paso_00_CofreGrande()
    {
       _valla_2_cofreGrande.SubirValla( false );

        GameController._instanceRef.ActivarMovimientoHeroe( true );
        // Marks the level-1 tutorial as completed in the user data before reporting the final
        // chest step.
        DatosController._instanceRef._datosDeUsuario._tutorialNivel1 = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_cofre_2");
    }
}
