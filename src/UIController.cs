/*
 * Drives the main menu. It keeps a five-page horizontal scroll, a bottom shortcut bar, a 3D hero
 * camera and a stack of modal panels in step with each other. Every frame, Update reads the snap
 * scroller's current page and the scroll content's x offset. A page change re-animates the
 * shortcut bar. The offset decides which page objects stay active and where the hero camera sits.
 * Two flags, one for the gacha and one for the hero-unlock sequence, keep Update from moving the
 * camera while a tween owns it. Start's order matters: panels are resized first, then bar
 * positions are computed, then the bar is placed, then the page width is read.
 */
using Fyber;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Exposes a static reference to the first instance so other menu code can reach it.
/// </summary>
public class UIController : MonoBehaviour {

    [Header("Camaras")]
    public Camera _camaraHeroe;
    public Camera _camaraDesbloqueoHeroe;
    public Camera _camaraRenderTextura;
    public Camera _camaraRenderTexturaRotacion;
    /// <summary>
    /// Enabled or disabled by MoverCamaraHeroe depending on how far the scroll has moved toward the
    /// last page.
    /// </summary>
    public GameObject _escenaSorteo;
    /// <summary>
    /// Camera position used while the scroll is on the first four pages; _puntoEscena2 is used past
    /// that, and _puntoEscena3 is the target of the gacha tween.
    /// </summary>
    public Transform _puntoEscena1;
    public Transform _puntoEscena2;
    public Transform _puntoEscena3;
    public Transform _puntoDeMiraOrbitadorDesbloqueoHeroe;
    /// <summary>
    /// Faded out and made non-interactable while the hero-unlock scene is shown, then restored.
    /// </summary>
    public CanvasGroup _canvasGroupelCanvas;
    public GameObject _EscenarioDesbloqueo;

    /// <summary>
    /// Its anchoredPosition.x is the offset that UpdatePaneles and MoverCamaraHeroe read every
    /// frame.
    /// </summary>
    public RectTransform _rectTansformScrollPanel;
    /// <summary>
    /// _currentPage is polled each frame; IrAPagina is how the shortcut buttons change page.
    /// </summary>
    public ScrollSnapRect _scroolSnap;

    public RectTransform _rectPanelDirecto;
    public BotonAnimacion[] _botonAnimScrips;
    public BotonAnimacion[] _separadoresAnim;
    /// <summary>
    /// Raised centre of each button's slot when it is the active one, filled in by
    /// CalculoDePosicionesDeAccesosdirectos.
    /// </summary>
    private Vector2 _pos0Acti;
    private Vector2 _pos1Acti;
    private Vector2 _pos2Acti;
    private Vector2 _pos3Acti;
    private Vector2 _pos4Acti;
    /// <summary>
    /// Highlight behind the active shortcut button; it moves on x only and with the slower
    /// _tiempoAnimAcDiBack.
    /// </summary>
    public BotonAnimacion _backBotonAnimacion;

    public GameObject _panelInventarioPrefab;
    public GameObject _panelMisionesPrefab;

    /// <summary>
    /// Dimming overlay kept one sibling below the topmost panel while _panelesLista is not empty.
    /// </summary>
    public GameObject _backNegro;
    /// <summary>
    /// Holds the overlay's last-sibling index from when the last panel was added, not its current
    /// index.
    /// </summary>
    private int _indiceDeBackNegro;
    public GameObject _modeloFuegoPrefab;
    public GameObject _modeloTierraPrefab;

    public GameObject _modeloOscuroPrefab;

    public ParticleSystem _partiAscension00;
    public ParticleSystem _partiAscension01;

    public Text _textoCoins;
    public Text _textoGemas;
    public GameObject _panelCrearRunasPrefab;

    /// <summary>
    /// Acceso directos
    /// </summary>
    [Header("Accesos directos")]
    public Text _textoAccesoDirectoSHOP;
    public Text _textoAccesoDirectoHEROES;
    public Text _textoAccesoDirectoMAIN;
    public Text _textoAccesoDirectoCAMPAIN;
    public Text _textoAccesoDirectoINVOCAR;

    /// <summary>
    /// Starts at 2 to match the main-page layout that Start sets up, so no animation plays if the
    /// scroller also starts on page 2.
    /// </summary>
    private int _paginaAnterior = 2;
    private float _tiempoAnimAcDi = 0.4f;
    private float _tiempoAnimAcDiBack = 0.9f;
    /// <summary>
    /// Used as a stack: the last element is the panel that CerrarPaneles closes.
    /// </summary>
    public List<PanelCustom> _panelesLista = new List<PanelCustom>();

    /// <summary>
    /// All are resized to the canvas; the width of index 3 becomes the page width used for the
    /// offset windows.
    /// </summary>
    public RectTransform[] _rectTransDePaneles = new RectTransform[5];

    public GameObject[] _panelesPrincipales;
    /// <summary>
    /// Half-width of the offset window around each page centre inside which UpdatePaneles switches
    /// the active set.
    /// </summary>
    private float _rangoPaneles = 400f;
    /// <summary>
    /// Negative page width, so page n sits at offset (n - 2) * _anchoPantalla; with width 1080,
    /// page 4 is at -2160.
    /// </summary>
    private float _anchoPantalla;

    /// <summary>
    /// GatchaEvento
    /// </summary>
    private bool _seEstaEjecutandoElGatcha;
    private bool _seEstaEjecutandoDesbloqueoHeroe;
    /// <summary>
    /// Set by the first Awake only; OnDestroy sets it back to null.
    /// </summary>
    public static UIController _instanceRef = null;

    private SoundController _soundController;

    public ScrollRect _scrollSnapRecGeneral;
    /// <summary>
    /// Turned on or off together with the scroll by DesactivarTodoTouch.
    /// </summary>
    public Button[] _botonesDeAccesosDirectos;

    public Button _botonRegalo;

    public EventSystem _eventSystem;
    public GameObject _panelPreInfoPrefab;

    void Awake()
    {
        if (_instanceRef == null)
        {
            _instanceRef = this;
        }
        // The menu starts on the hero camera, with the unlock scene and both render-texture
        // cameras off.
        _camaraHeroe.enabled = true;
        _camaraDesbloqueoHeroe.enabled = false;
        _EscenarioDesbloqueo.SetActive(false);
        _camaraRenderTextura.gameObject.SetActive(false);
        _camaraRenderTexturaRotacion.gameObject.SetActive(false);    
    }

    void OnDestroy()
    {
        // Clears the shared reference whenever this component is destroyed.
        _instanceRef = null;
    }

    void Start()
    {
        _soundController = SoundController._instanceRef;
        SoundController._instanceRef.PlayBackgroundMenu();
        FloatingTextController.Initialize();
        // Must run before the page width is read, because that width comes from these resized
        // panels.
        AjustarSizeDePanelesSuperiores();
        // The highlight is 32% of the bar width, which is the width of the active slot; a
        // 1000-unit bar gives 320.
        Vector2 tamBoton = new Vector2(_rectPanelDirecto.rect.size.x * 0.32f, 0);
        _backBotonAnimacion._rect.sizeDelta = tamBoton;
        // Has to come before InicioBarraAccesosDirectos, which places the main button at
        // _pos2Acti.
        CalculoDePosicionesDeAccesosdirectos();
        InicioBarraAccesosDirectos();
        ActualizarBarraSuperior();

        // Only the main button (index 2) shows its label, to match the initial page-2 layout.
        _botonAnimScrips[0].MostrarTexto(false);
        _botonAnimScrips[1].MostrarTexto(false);
        _botonAnimScrips[2].MostrarTexto(true);
        _botonAnimScrips[3].MostrarTexto(false);
        _botonAnimScrips[4].MostrarTexto(false);

        // Panel 3's width, negated, gives the offset step per page, so 1080 becomes -1080.
        _anchoPantalla = _rectTransDePaneles[3].sizeDelta.x;
        _anchoPantalla *= -1f;

        _textoAccesoDirectoSHOP.text = CSVReader._localizacion["UI_INFERIOR_MENU_PRINCIPAL_TIENDA"];
        _textoAccesoDirectoHEROES.text = CSVReader._localizacion["UI_INFERIOR_MENU_PRINCIPAL_HEROES"];
        _textoAccesoDirectoMAIN.text = CSVReader._localizacion["UI_INFERIOR_MENU_PRINCIPAL_PRINCIPAL"];
        _textoAccesoDirectoCAMPAIN.text = CSVReader._localizacion["UI_INFERIOR_MENU_PRINCIPAL_CAMPAIN"];
        _textoAccesoDirectoINVOCAR.text = CSVReader._localizacion["UI_INFERIOR_MENU_PRINCIPAL_IINVOCACION"];

        // Refreshes the gift button immediately and then every 2 seconds, calling it by its method
        // name.
        InvokeRepeating("RefrescarBotonRegalo", 0.0f, 2.0f);

        MisionManager.GetInstanceCustom().ComprobarDatosParaAnaliticas(AnaliticsPack.SCREEN_TYPE.main);
    }
    void Update()
    {
        // The bar is re-laid out first, then the camera is placed, then page activation is updated
        // from the same offset.
        ComprobarPaginaActual();
        MoverCamaraHeroe(_rectTansformScrollPanel.anchoredPosition.x);
        UpdatePaneles();
    }

    ///Si no hago este update quemo la tablet, es muy muy pesado el scroll!!!!!
    private void UpdatePaneles()
    {
        // Each branch tests whether the offset lies within _rangoPaneles of one page centre and
        // keeps that page and its neighbours active. With width 1080, an offset of -1200 falls
        // within 400 of -1080 and selects index 3 together with 2 and 4. Offsets between windows,
        // such as -500, match no branch, so the previous active set stays. If the page width is
        // under 800 the windows overlap and the earlier branch wins.
        if (_rectTansformScrollPanel.anchoredPosition.x < _rangoPaneles && _rectTansformScrollPanel.anchoredPosition.x >- _rangoPaneles )//Mostrar el panel3
        {
            _panelesPrincipales[2].SetActive(true);
            _panelesPrincipales[0].SetActive(false);
            _panelesPrincipales[1].SetActive(true);
            _panelesPrincipales[3].SetActive(true);
            _panelesPrincipales[4].SetActive(false);
        }
        else if(_rectTansformScrollPanel.anchoredPosition.x < _rangoPaneles + _anchoPantalla && _rectTansformScrollPanel.anchoredPosition.x >- _rangoPaneles + _anchoPantalla)//Mostrar el panel4
        {
            _panelesPrincipales[3].SetActive(true);
            _panelesPrincipales[0].SetActive(false);
            _panelesPrincipales[1].SetActive(false);
            _panelesPrincipales[2].SetActive(true);
            _panelesPrincipales[4].SetActive(true);
        }
        else if(_rectTansformScrollPanel.anchoredPosition.x < _rangoPaneles + (_anchoPantalla * 2) && _rectTansformScrollPanel.anchoredPosition.x >- _rangoPaneles + (_anchoPantalla * 2))//Mostrar el panel5
        {
            _panelesPrincipales[4].SetActive(true);
            _panelesPrincipales[0].SetActive(false);
            _panelesPrincipales[1].SetActive(false);
            _panelesPrincipales[2].SetActive(false);
            _panelesPrincipales[3].SetActive(true);
        }
        else if(_rectTansformScrollPanel.anchoredPosition.x < _rangoPaneles - _anchoPantalla && _rectTansformScrollPanel.anchoredPosition.x >- _rangoPaneles - _anchoPantalla)//Mostrar el panel2
        {
            _panelesPrincipales[1].SetActive(true);
            _panelesPrincipales[0].SetActive(true);
            _panelesPrincipales[2].SetActive(true);
            _panelesPrincipales[3].SetActive(false);
            _panelesPrincipales[4].SetActive(false);
        }
        else if (_rectTansformScrollPanel.anchoredPosition.x < _rangoPaneles - (_anchoPantalla * 2) && _rectTansformScrollPanel.anchoredPosition.x >- _rangoPaneles - (_anchoPantalla * 2))//Mostrar el panel1
        {
            _panelesPrincipales[0].SetActive(true);
            _panelesPrincipales[1].SetActive(true);
            _panelesPrincipales[2].SetActive(false);
            _panelesPrincipales[3].SetActive(false);
            _panelesPrincipales[4].SetActive(false);
        }
    }

    /// <summary>
    /// Funciones de los botones del los accesos directos
    /// </summary>
    public void IrAShop()
    {
        // Each shortcut logs its screen type, plays a click and asks the scroller for a page from
        // 0 to 4. The bar animation follows on the next Update through ComprobarPaginaActual, not
        // here.
        GameController._instanceRef.AnaliticasScreenChange(AnaliticsPack.SCREEN_TYPE.store);
        _soundController.PlayBotonUIBasico();
        _scroolSnap.IrAPagina(0);
    }
    public void IrAHeroes()
    {
        GameController._instanceRef.AnaliticasScreenChange(AnaliticsPack.SCREEN_TYPE.hero);
        _soundController.PlayBotonUIBasico();
        _scroolSnap.IrAPagina(1);
    }
    public void IrAMain()
    {
        GameController._instanceRef.AnaliticasScreenChange(AnaliticsPack.SCREEN_TYPE.main);
        _soundController.PlayBotonUIBasico();
        _scroolSnap.IrAPagina(2);
    }
    public void IrACampain()
    {
        GameController._instanceRef.AnaliticasScreenChange(AnaliticsPack.SCREEN_TYPE.map);
        _soundController.PlayBotonUIBasico();
        _scroolSnap.IrAPagina(3);
    }
    public void IrARegalos()
    {
        // The summon screen is page 4, the last one.
        GameController._instanceRef.AnaliticasScreenChange(AnaliticsPack.SCREEN_TYPE.summon);
        _soundController.PlayBotonUIBasico();
        _scroolSnap.IrAPagina(4);
    }

    //Este cálculo es para la animación de los botones
    private void CalculoDePosicionesDeAccesosdirectos()
    {
        // Active slot centres sit at 16, 33, 50, 67 and 84% of the bar width and are raised to 85%
        // of its height, while inactive buttons sit at 50%. A 1000 x 200 bar gives _pos2Acti =
        // (500, 170).
        float ancho = _rectPanelDirecto.rect.size.x;
        float alto = _rectPanelDirecto.rect.size.y;
        _pos0Acti = new Vector2(ancho * 0.16f, alto * 0.85f);
        _pos1Acti = new Vector2(ancho * 0.33f, alto * 0.85f);
        _pos2Acti = new Vector2(ancho * 0.50f, alto * 0.85f);
        _pos3Acti = new Vector2(ancho * 0.67f, alto * 0.85f);
        _pos4Acti = new Vector2(ancho * 0.84f, alto * 0.85f);
    }
    /// <summary>
    /// The active button gets a 32% wide slot and the other four get 17% each, which adds up to
    /// 100%. For case 2, separators sit at 17 and 34% and then 66 and 83%, so the active slot spans
    /// 34 to 66% with its centre at 50%. Inactive centres lie halfway between the separators around
    /// them. Any index outside 0 to 4 falls into default, which repeats the case 2 layout.
    /// </summary>
    private void SituarIconosBarraAccesosdirectos(int activo)
    {
        float ancho = _rectPanelDirecto.rect.size.x;
        float alto = _rectPanelDirecto.rect.size.y;
        switch (activo)
        {
            case 0:
                _botonAnimScrips[0].MoverElemento(_pos0Acti, _tiempoAnimAcDi);
                _botonAnimScrips[1].MoverElemento(new Vector2(ancho * 0.405F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[2].MoverElemento(new Vector2(ancho * 0.575F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[3].MoverElemento(new Vector2(ancho * 0.745F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[4].MoverElemento(new Vector2(ancho * 0.915F, alto * 0.5f), _tiempoAnimAcDi);

                // The highlight takes only the active slot's x and moves more slowly (0.9 s
                // against 0.4 s), so it trails the buttons.
                _backBotonAnimacion.MoverElemento(new Vector2(_pos0Acti.x, 0), _tiempoAnimAcDiBack);

                _separadoresAnim[0].MoverElemento(new Vector2(ancho * 0.32f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[1].MoverElemento(new Vector2(ancho * 0.49f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[2].MoverElemento(new Vector2(ancho * 0.66f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[3].MoverElemento(new Vector2(ancho * 0.83f, 0f), _tiempoAnimAcDi);

                _botonAnimScrips[0].MostrarTexto(true);
                _botonAnimScrips[1].MostrarTexto(false);
                _botonAnimScrips[2].MostrarTexto(false);
                _botonAnimScrips[3].MostrarTexto(false);
                _botonAnimScrips[4].MostrarTexto(false);
                break;
            // The active slot spans 17 to 49%, so button 0 moves to 8.5% and separator 0 moves to
            // 17%.
            case 1:
                _botonAnimScrips[0].MoverElemento(new Vector2(ancho * 0.085F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[1].MoverElemento(_pos1Acti, _tiempoAnimAcDi);
                _botonAnimScrips[2].MoverElemento(new Vector2(ancho * 0.575F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[3].MoverElemento(new Vector2(ancho * 0.745F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[4].MoverElemento(new Vector2(ancho * 0.915F, alto * 0.5f), _tiempoAnimAcDi);

                _backBotonAnimacion.MoverElemento(new Vector2(_pos1Acti.x, 0), _tiempoAnimAcDiBack);

                _separadoresAnim[0].MoverElemento(new Vector2(ancho * 0.17f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[1].MoverElemento(new Vector2(ancho * 0.49f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[2].MoverElemento(new Vector2(ancho * 0.66f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[3].MoverElemento(new Vector2(ancho * 0.83f, 0f), _tiempoAnimAcDi);

                _botonAnimScrips[0].MostrarTexto(false);
                _botonAnimScrips[1].MostrarTexto(true);
                _botonAnimScrips[2].MostrarTexto(false);
                _botonAnimScrips[3].MostrarTexto(false);
                _botonAnimScrips[4].MostrarTexto(false);
                break;
            case 2:
                _botonAnimScrips[0].MoverElemento(new Vector2(ancho * 0.085F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[1].MoverElemento(new Vector2(ancho * 0.255F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[2].MoverElemento(_pos2Acti, _tiempoAnimAcDi);
                _botonAnimScrips[3].MoverElemento(new Vector2(ancho * 0.745F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[4].MoverElemento(new Vector2(ancho * 0.915F, alto * 0.5f), _tiempoAnimAcDi);

                _backBotonAnimacion.MoverElemento(new Vector2(_pos2Acti.x, 0), _tiempoAnimAcDiBack);

                _separadoresAnim[0].MoverElemento(new Vector2(ancho * 0.17f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[1].MoverElemento(new Vector2(ancho * 0.34f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[2].MoverElemento(new Vector2(ancho * 0.66f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[3].MoverElemento(new Vector2(ancho * 0.83f, 0f), _tiempoAnimAcDi);

                _botonAnimScrips[0].MostrarTexto(false);
                _botonAnimScrips[1].MostrarTexto(false);
                _botonAnimScrips[2].MostrarTexto(true);
                _botonAnimScrips[3].MostrarTexto(false);
                _botonAnimScrips[4].MostrarTexto(false);
                break;
            case 3:
                _botonAnimScrips[0].MoverElemento(new Vector2(ancho * 0.085F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[1].MoverElemento(new Vector2(ancho * 0.255F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[2].MoverElemento(new Vector2(ancho * 0.425F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[3].MoverElemento(_pos3Acti, _tiempoAnimAcDi);
                _botonAnimScrips[4].MoverElemento(new Vector2(ancho * 0.915F, alto * 0.5f), _tiempoAnimAcDi);

                _backBotonAnimacion.MoverElemento(new Vector2(_pos3Acti.x, 0), _tiempoAnimAcDiBack);

                _separadoresAnim[0].MoverElemento(new Vector2(ancho * 0.17f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[1].MoverElemento(new Vector2(ancho * 0.34f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[2].MoverElemento(new Vector2(ancho * 0.51f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[3].MoverElemento(new Vector2(ancho * 0.83f, 0f), _tiempoAnimAcDi);

                _botonAnimScrips[0].MostrarTexto(false);
                _botonAnimScrips[1].MostrarTexto(false);
                _botonAnimScrips[2].MostrarTexto(false);
                _botonAnimScrips[3].MostrarTexto(true);
                _botonAnimScrips[4].MostrarTexto(false);
                break;
            case 4:
                _botonAnimScrips[0].MoverElemento(new Vector2(ancho * 0.085F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[1].MoverElemento(new Vector2(ancho * 0.255F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[2].MoverElemento(new Vector2(ancho * 0.425F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[3].MoverElemento(new Vector2(ancho * 0.595F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[4].MoverElemento(_pos4Acti, _tiempoAnimAcDi);

                _backBotonAnimacion.MoverElemento(new Vector2(_pos4Acti.x, 0), _tiempoAnimAcDiBack);

                _separadoresAnim[0].MoverElemento(new Vector2(ancho * 0.17f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[1].MoverElemento(new Vector2(ancho * 0.34f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[2].MoverElemento(new Vector2(ancho * 0.51f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[3].MoverElemento(new Vector2(ancho * 0.68f, 0f), _tiempoAnimAcDi);

                _botonAnimScrips[0].MostrarTexto(false);
                _botonAnimScrips[1].MostrarTexto(false);
                _botonAnimScrips[2].MostrarTexto(false);
                _botonAnimScrips[3].MostrarTexto(false);
                _botonAnimScrips[4].MostrarTexto(true);
                break;
            default:
                _botonAnimScrips[0].MoverElemento(new Vector2(ancho * 0.085F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[1].MoverElemento(new Vector2(ancho * 0.255F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[2].MoverElemento(_pos2Acti, _tiempoAnimAcDi);
                _botonAnimScrips[3].MoverElemento(new Vector2(ancho * 0.745F, alto * 0.5f), _tiempoAnimAcDi);
                _botonAnimScrips[4].MoverElemento(new Vector2(ancho * 0.915F, alto * 0.5f), _tiempoAnimAcDi);

                _backBotonAnimacion.MoverElemento(new Vector2(_pos2Acti.x, 0), _tiempoAnimAcDiBack);

                _separadoresAnim[0].MoverElemento(new Vector2(ancho * 0.17f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[1].MoverElemento(new Vector2(ancho * 0.34f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[2].MoverElemento(new Vector2(ancho * 0.66f, 0f), _tiempoAnimAcDi);
                _separadoresAnim[3].MoverElemento(new Vector2(ancho * 0.83f, 0f), _tiempoAnimAcDi);

                _botonAnimScrips[0].MostrarTexto(false);
                _botonAnimScrips[1].MostrarTexto(false);
                _botonAnimScrips[2].MostrarTexto(true);
                _botonAnimScrips[3].MostrarTexto(false);
                _botonAnimScrips[4].MostrarTexto(false);
                break;
        }
    }
    /// <summary>
    /// Places everything instantly in the page-2 layout with no tween. These values must stay equal
    /// to case 2 of SituarIconosBarraAccesosdirectos, or the first page change would jump.
    /// </summary>
    private void InicioBarraAccesosDirectos()
    {
        float ancho = _rectPanelDirecto.rect.size.x;
        float alto = _rectPanelDirecto.rect.size.y;
        _botonAnimScrips[0]._rect.anchoredPosition = new Vector2(ancho * 0.085F, alto * 0.5f);
        _botonAnimScrips[1]._rect.anchoredPosition = new Vector2(ancho * 0.255F, alto * 0.5f);
        _botonAnimScrips[2]._rect.anchoredPosition = _pos2Acti;
        _botonAnimScrips[3]._rect.anchoredPosition = new Vector2(ancho * 0.745F, alto * 0.5f);
        _botonAnimScrips[4]._rect.anchoredPosition = new Vector2(ancho * 0.915F, alto * 0.5f);
        _backBotonAnimacion._rect.anchoredPosition = new Vector2(_pos2Acti.x, 0);

        _separadoresAnim[0]._rect.anchoredPosition = new Vector2(ancho * 0.17f, 0f);
        _separadoresAnim[1]._rect.anchoredPosition = new Vector2(ancho * 0.34f, 0f);
        _separadoresAnim[2]._rect.anchoredPosition = new Vector2(ancho * 0.66f, 0f);
        _separadoresAnim[3]._rect.anchoredPosition = new Vector2(ancho * 0.83f, 0f);
    }
    private void ComprobarPaginaActual()
    {
        // The bar is re-laid out only when the page index changes, not on every frame of a drag.
        if (_paginaAnterior != _scroolSnap._currentPage)
        {
            SituarIconosBarraAccesosdirectos(_scroolSnap._currentPage);
            _paginaAnterior = _scroolSnap._currentPage;
        }
    }

    public void IrANivelSiguiente()
    {
        _soundController.PlayBotonUIBasico();
        // Opens the pre-level panel for the last unlocked level, passing its number as a string,
        // under the canvas found by tag.
        int ultimoNivel = DatosController._instanceRef.UltimoNivelDesbloqueado();
        AnaliticsController.UploadDeltaDNA();
        PanelPrenivelInfo.FactoryCrearPanel(ultimoNivel.ToString(), _panelPreInfoPrefab, GameObject.FindGameObjectWithTag("CanvasPrincipalMenu"));
        
    }
    public void CrearInventario()
    {
        _soundController.PlayBotonUIBasico();
        // Sets the shared analytics screen to main before reporting that the inventory GUI was
        // used.
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        AnaliticsController._instanceRef.UseGUI(AnaliticsPack.TYPE_USEGUID.inventory.ToString());
        PanelInventario.FactoryCrearPanel(_panelInventarioPrefab, GameObject.FindGameObjectWithTag("CanvasPrincipalMenu"));
    }
    public void CrearPanelFabricaRunas()
    {
        _soundController.PlayBotonUIBasico();
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        AnaliticsController._instanceRef.UseGUI(AnaliticsPack.TYPE_USEGUID.craft.ToString());
        // Opens the rune crafting panel with Fuego passed as the element.
        PanelCreacionRunas.FactoryCrearPanel(_panelCrearRunasPrefab, GameObject.FindGameObjectWithTag("CanvasPrincipalMenu"), Constantes.TIPO_ELEMENTO.Fuego);
    }
    public void AddpanelesALista(PanelCustom panel)
    {
        // After the panel is added, the overlay is moved to the last sibling and then back one
        // index. This places it just under whatever child was previously last, and the stored
        // index stays at the last-sibling value. With six children, the overlay goes to 5 and then
        // to 4, and 5 is stored.
        _panelesLista.Add(panel);
        if (_panelesLista.Count > 0)
        {
            _backNegro.SetActive(true);
            _backNegro.transform.SetAsLastSibling();
            _indiceDeBackNegro = _backNegro.transform.GetSiblingIndex();
            _backNegro.transform.SetSiblingIndex(_indiceDeBackNegro - 1);
        }
    }
    public void CerrarPaneles()
    {
        // Precondition: at least one panel must be open, because an empty list makes the index -1
        // and RemoveAt throws.
        int indiceUltimo = _panelesLista.Count - 1;
        // The panel's Cerrar runs before it leaves the stack.
        _panelesLista[indiceUltimo].Cerrar();
        _panelesLista.RemoveAt(indiceUltimo);
        // Moves the overlay one step lower; a stored 5 becomes 4 and the overlay is placed at
        // index 3.
        _indiceDeBackNegro--;
        _backNegro.transform.SetSiblingIndex(_indiceDeBackNegro - 1);
        // Once the last panel is closed, the overlay is hidden and the stored index goes back to
        // 0.
        if (_panelesLista.Count <= 0)
        {
            _backNegro.SetActive(false);
            _indiceDeBackNegro = 0;
        }
    }

    public void ActualizarBarraSuperior()
    {
        // Called from Start and from both inventory events registered in OnEnable.
        _textoCoins.text = DatosController._instanceRef.GetCoinsInventatio().ToString();
        _textoGemas.text = DatosController._instanceRef.GetGemasInventatio().ToString();
    }
    public void AjustarSizeDePanelesSuperiores()
    {
        // The canvas is looked up by tag on each call. Setting sizeDelta equals the canvas size
        // only when a panel's anchors coincide.
        RectTransform canvasMenu = GameObject.FindGameObjectWithTag("CanvasPrincipalMenu").GetComponent<RectTransform>();
        Vector2 tamCanvas = new Vector2(canvasMenu.rect.width, canvasMenu.rect.height);
        foreach (var rect in _rectTransDePaneles)
        {
            rect.sizeDelta = tamCanvas;
        }
    }
    /// <summary>
    /// Same resize for a single RectTransform.
    /// </summary>
    public void AjustarSizeDePanelesSuperiores(RectTransform rect)
    {
        RectTransform canvasMenu = GameObject.FindGameObjectWithTag("CanvasPrincipalMenu").GetComponent<RectTransform>();
        Vector2 tamCanvas = new Vector2(canvasMenu.rect.width, canvasMenu.rect.height);
        rect.sizeDelta = tamCanvas;
    }

    /// <summary>
    /// Accesos directos
    /// </summary>
    public void AccesoDirectoComprarOro()
    {
        _soundController.PlayBotonUIBasico();
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        AnaliticsController._instanceRef.UseGUI(AnaliticsPack.TYPE_USEGUID.goldShortcut.ToString());
        // IrAShop logs the store screen change, plays its own click and moves to page 0.
        IrAShop();
    }
    public void AccesoDirectoComprarGemas()
    {
        _soundController.PlayBotonUIBasico();
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        AnaliticsController._instanceRef.UseGUI(AnaliticsPack.TYPE_USEGUID.gemsShortcut.ToString());
        IrAShop();
    }
    public void CrearPanelMisiones()
    {
        _soundController.PlayBotonUIBasico();
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        AnaliticsController._instanceRef.UseGUI(AnaliticsPack.TYPE_USEGUID.missions.ToString());
        PanelMisiones.FactoryCrearPanel(_panelMisionesPrefab, GameObject.FindGameObjectWithTag("CanvasPrincipalMenu"));
    }

    /// <summary>
    /// Funciones de la camara de los heroes
    /// </summary>
    /// <param name="posicion"></param>
    void MoverCamaraHeroe(float posicion)
    {
        // The hero-unlock sequence takes priority: the camera and the draw scene are left as they
        // are.
        if (_seEstaEjecutandoDesbloqueoHeroe == true)
        {
            return;

        }
        else if(posicion >= _anchoPantalla)
        {
            _escenaSorteo.SetActive(false);
            _camaraHeroe.transform.position = _puntoEscena1.position;
            _camaraHeroe.transform.rotation = Quaternion.Euler(10.17f, 0.0f, 0.0f);
        }
        else if(!_seEstaEjecutandoElGatcha)
        {
            _escenaSorteo.SetActive(true);
            _camaraHeroe.transform.position = _puntoEscena2.position;
            _camaraHeroe.transform.rotation = Quaternion.Euler(1.5f, 0.0f, 0.0f);
        }
    }
    public void EjecutarGatcha(bool ejecutar)
    {
        // Only the start sets the flag here; the return clears it inside its own sequence, so
        // Update stays off the camera until the return finishes.
        if (ejecutar)
        {
            _seEstaEjecutandoElGatcha = true;
            MoverCamaraAnimacionGatcha(false);
        }
        else
        {
            MoverCamaraAnimacionGatcha(true);
        }
    }
    void MoverCamaraAnimacionGatcha(bool esInicio)
    {
        if (!esInicio)
        {
            // Moves and rotates toward point 3 over 3 seconds with an ease-out, to a pitch of
            // 13.664 degrees.
            _camaraHeroe.transform.DOMove(_puntoEscena3.position, 3.0F, false).SetEase(Ease.OutCubic);
            _camaraHeroe.transform.DORotate(new Vector3(13.664f, 0.0f, 0.0f), 3.0f).SetEase(Ease.OutCubic);

        }
        else
        {
            // The move and rotation back to point 2 run in parallel for 0.5 s. After that the flag
            // is cleared, and 0.1 s later the scroll and shortcut buttons are turned back on.
            Sequence animeVolverACasa = DOTween.Sequence();

            animeVolverACasa.Append(_camaraHeroe.transform.DOMove(_puntoEscena2.position, 0.5F, false).SetEase(Ease.OutCubic));
            animeVolverACasa.Join(_camaraHeroe.transform.DORotate(new Vector3(1.5f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutCubic));
            animeVolverACasa.AppendCallback(() =>
            {
                _seEstaEjecutandoElGatcha = false; 
            });
            animeVolverACasa.AppendInterval(0.1F);
            animeVolverACasa.AppendCallback(() =>
            {
                DesactivarTodoTouch(true);
            });
        }
    }

    public void MoverCamaraADesbloqueoHeroes(bool mover, string name = "")
    {
        if (mover)
        {
            // The flag is raised first so that MoverCamaraHeroe leaves the cameras alone during
            // the swap.
            _seEstaEjecutandoDesbloqueoHeroe = true;
            _camaraDesbloqueoHeroe.enabled = true;
            _camaraHeroe.enabled = false;
            _EscenarioDesbloqueo.SetActive(true);
            DesbloqueoHeroes desbloqueoHeroes = _EscenarioDesbloqueo.GetComponent<DesbloqueoHeroes>();
            // The hero name must be set before IniciarParticulas runs; when the argument is
            // omitted, an empty string is passed.
            desbloqueoHeroes._nombreHeroeAAparecer = name;
            desbloqueoHeroes.IniciarParticulas();
            _canvasGroupelCanvas.DOFade(0.0F, 0.2F);
            // Input is blocked at once, while the fade to 0 takes 0.2 s.
            _canvasGroupelCanvas.interactable = false;

        }
        else
        {
            // The callbacks run in order once the 0.2 s fade back to full opacity ends. They clear
            // the flag, swap the cameras back, hide the unlock scene and, last, restore
            // interaction.
            Sequence animeVolverACasa = DOTween.Sequence();
            animeVolverACasa.Append(_canvasGroupelCanvas.DOFade(1.0F, 0.2F));
            animeVolverACasa.AppendCallback(() =>
            {
                _seEstaEjecutandoDesbloqueoHeroe = false;
            });
            animeVolverACasa.AppendCallback(() =>
            {
                _camaraDesbloqueoHeroe.enabled = false;
            });
            animeVolverACasa.AppendCallback(() =>
            {
                _camaraHeroe.enabled = true;
            });
            animeVolverACasa.AppendCallback(() =>
            {
                _EscenarioDesbloqueo.SetActive(false);
            });
            animeVolverACasa.AppendCallback(() =>
            {
                _canvasGroupelCanvas.interactable = true;
            });
        }
    }
    void OnEnable()
    {
        // The same handler refreshes both coin and gem text; OnDisable removes exactly these two
        // subscriptions, so the static events stop calling this component while it is disabled.
        EventManagerCustom.AcUIActualizarCoinsInventario += ActualizarBarraSuperior;
        EventManagerCustom.AcUIActualizarGemasInventario += ActualizarBarraSuperior;
    }
    void OnDisable()
    {
        EventManagerCustom.AcUIActualizarCoinsInventario -= ActualizarBarraSuperior;
        EventManagerCustom.AcUIActualizarGemasInventario -= ActualizarBarraSuperior;
    }

    public void EjecutarParticulasAscension()
    {
        // The second system starts 2.5 s later through Invoke, which finds the method by its name
        // string.
        _partiAscension00.Play();
        Invoke("EjecutarParticulasAscension1", 2.5f);
    }
    void EjecutarParticulasAscension1()
    {
        _partiAscension01.Play();
    }

    public void DesactivarTodoTouch(bool activar)
    {
        // Passing true turns the scroll and every shortcut button on; passing false turns them
        // off.
        if (activar)
        {
            _scrollSnapRecGeneral.enabled = true;
            foreach (Button but in _botonesDeAccesosDirectos)
            {
                but.interactable = true;
            }
        }
        else
        {
            _scrollSnapRecGeneral.enabled = false;
            foreach (Button but in _botonesDeAccesosDirectos)
            {
                but.interactable = false;
            }
        }
    }

    void RefrescarBotonRegalo()
    {
        // Any running punch tagged with this id is killed and completed, so the button returns to
        // its resting scale before a new punch can start.
        DOTween.Kill("animBotonRegaloMain", true);
        if (DatosController._instanceRef._datosDeUsuario.EsHoraDeGatchaGratis())
        {
            // The punch lasts 0.5 s with 10 vibrations and elasticity 1, and is repeated on each
            // 2-second refresh while the free gacha is available.
            _botonRegalo.transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.5f, 10, 1.0f).SetId("animBotonRegaloMain");
        }
        else
        {
            DOTween.Kill("animBotonRegaloMain", true);
        }
    }
    public void PulsarBotonRegaloEnMain()
    {
        // The click and the analytics event are always recorded, but the move to page 4 happens
        // only when a free gacha is available.
        _soundController.PlayBotonUIBasico();
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        AnaliticsController._instanceRef.UseGUI(AnaliticsPack.TYPE_USEGUID.prize.ToString());
        if (DatosController._instanceRef._datosDeUsuario.EsHoraDeGatchaGratis())
        {
            IrARegalos();
        }
    }

}
