/*
 * Runs the level 3 tutorial around a chest. Awake skips it once it is completed; otherwise Init
 * freezes the hero. Start schedules timed calls: the chest is found and stopped at 0.3 s, and the
 * intro bubble appears at 2.5 s. From 2 s, a once-per-second poll waits for the chest to
 * disappear, which opens the closing bubble and saves the tutorial as done. Update and
 * UpdateCustom report checkpoint, key, door and loading-screen milestones to PasoFTUE once each
 * through bool latches.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialNivel3 : MonoBehaviour
{
    public GameObject _tutorialUIPrefab;
    public GameObject _manoTutorialUIPrefab;
    public GameObject _canvas;
    public GameObject _botonPausa;
    public AICofre _aiCofre;
    bool _aiCofreAtrapado;
    public GameObject _puntoDeApuntarMano_00;
    GameObject _manoUI;
    TutorialUI _tutorialUI;
    PlayerController _playerController;
    Button _botonNextBocadillo;
  

    public CheckPoint _checpointScrip;
    bool _pestilloCogerCheckpoint;

    public llave _llaveChica;
    bool _pestilloCogerLlave;

    public PuertaChica _puertaChicaScrip;
    bool _pestilloPuertaChicaAbierta;

    bool _pestilloPanelFinal;


    public GameObject _objetoDePantallaDeCarga;
    bool _pestilloPantallaDecarga;


    private void Awake()
	{
		if (!DatosController._instanceRef._datosDeUsuario._tutorialNivel3)
			Init();
		else
			Destroy(gameObject);

	}

	void Init()
	{
        // The hero is held in place from Awake; Cofre_Paso_01 releases it when the intro bubble is
        // dismissed.
        GameController._instanceRef.ActivarMovimientoHeroe(false);
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Termina_carga_5");
	}

	void Start()
	{
        InstanciarTutorialUI();
        _playerController = PlayerController._instance;

        DesactivarTodoLosBotones();

        // The timers set the chest flow. The lookup at 0.3 s runs before the bubble at 2.5 s,
        // whose next step releases the chest. The poll begins at 2.0 s, after the lookup has
        // filled _aiCofre.
        Invoke("Cofre_Paso_00", 2.5f);
        Invoke("CogerElCofreDeEscena", 0.3f);
        InvokeRepeating("UpdateParaCOmprobarSiHeCogidoCofre", 2.0f, 1.0f);

        GameController._instanceRef.ActivarMovimientoHeroe(false);
        InvokeRepeating("UpdateCustom", 0.0f, 0.5f);
    }

    void UpdateCustom()
    {
        // Reports the loading screen the first time its object is seen active.
        if(_objetoDePantallaDeCarga.activeSelf && !_pestilloPantallaDecarga)
        {
            _pestilloPantallaDecarga = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_6");
        }
    }

    void Update()
    {
        if (_checpointScrip._activada && !_pestilloCogerCheckpoint)
        {
            _pestilloCogerCheckpoint = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_corazon_3");
        }

        if (_llaveChica._cogida && !_pestilloCogerLlave)
        {
            _pestilloCogerLlave = true;
           
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Coge_llave_5");
        }

        if (_puertaChicaScrip._puertaAbierta && !_pestilloPuertaChicaAbierta)
        {
            _pestilloPuertaChicaAbierta = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Mete_llave_5");
        }


    }

    void CogerElCofreDeEscena()
    {
        // The chest is found by its clone name, so it must exist under exactly that name by 0.3 s.
        _aiCofre = GameObject.Find("AICofre(Clone)").GetComponent<AICofre>();
        _aiCofre.Detener(true);
    }

    void UpdateParaCOmprobarSiHeCogidoCofre()
    {
        // Unity reports a destroyed object as null, so a null _aiCofre means the chest is gone.
        // The latch stops Cofre_Paso_02 from running on every later poll.
        if (!_aiCofreAtrapado && _aiCofre == null)
        {
            _aiCofreAtrapado = true;
            Cofre_Paso_02();
        }
    }

    void ConvertirPosicionMundoACanvas(Transform objeto)
    {
        RectTransform rect = _manoUI.GetComponent<RectTransform>();
        rect.anchoredPosition = Funciones.WorldToCanvas(_canvas.GetComponent<Canvas>(), objeto.position, Camera.main);
    }

    void InstanciarManoUI()
    {
        _manoUI = Instantiate(_manoTutorialUIPrefab, _canvas.transform);
        _manoUI.transform.SetAsFirstSibling();
    }

    void ApuntarConManoUIAHeroes(Vector3 posicion)
    {
        // Requires _manoUI to exist already; this method does not create it.
        _manoUI.transform.position = posicion;
    }

    void DesactivarTodoLosBotones()
    {
        _botonPausa.SetActive(false);
    }

    void InstanciarTutorialUI()
    {
        RectTransform rootCanvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
        GameObject tutoUI = Instantiate(_tutorialUIPrefab, new Vector3(0, 0, 0), Quaternion.identity, rootCanvas);
        tutoUI.transform.localPosition = new Vector3(0, 0, 0);
        tutoUI.transform.SetAsFirstSibling();
        _tutorialUI = tutoUI.GetComponent<TutorialUI>();
        _botonNextBocadillo = tutoUI.GetComponentInChildren<Button>();
    }

    void textoEnEsqueleto(string texto, int numEsqueleto)
    {
        if (_tutorialUI != null)
        {
            _tutorialUI.EjecutarTutorial(texto, numEsqueleto);
            GameController._instanceRef.ActivarMovimientoHeroe(false);
        }
    }

    void Cofre_Paso_00()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_9");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_11"], 1);
        // Re-enables the bubble button before wiring it to Cofre_Paso_01.
        _botonNextBocadillo.interactable = true;
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Cofre_Paso_01);
    }
    void Cofre_Paso_01()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_9");

        // Releases the chest stopped in CogerElCofreDeEscena and the hero together, so movement
        // starts when the bubble is dismissed.
        _aiCofre.Detener(false);
        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(true);
    }

    void Cofre_Paso_02()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Alcanza_cofre_movil");
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_10");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_12"], 1);
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Cofre_Paso_03);

        // Completion is saved as soon as the chest is caught, before the final bubble is
        // dismissed.
        DatosController._instanceRef._datosDeUsuario._tutorialNivel3 = true;

        DatosController._instanceRef.SaveDatosDeUsuario();
    }

    void Cofre_Paso_03()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_10");

        _tutorialUI.Mostrar(false, 1);
        GameController._instanceRef.ActivarMovimientoHeroe(true);
        // Restores the pause button hidden in Start.
        _botonPausa.SetActive(true);
    }
}
