/*
 * Turns a touch on a UI panel into a movement vector for the player. A short tap becomes a basic
 * attack, and a long press opens a set of buttons. The pointer handlers record the start point and
 * the current touch in the background image's local space. OnDrag turns their offset into
 * _destinoParaPlayer after a square dead zone. Update copies that vector's x and z into the value
 * GetDestinoPlayer returns and redraws the guide line. A press that never becomes a drag attacks
 * on release, while holding past the time limit shows ConjuntoBotones and nearly freezes game time
 * until release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoystickController : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IEventSystemHandler,
        IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
{

    /// <summary>
    /// Start resets this to 250, so an Inspector value is overwritten. It limits how far the
    /// floating start point trails the knob, and 0.6 of it is the offset that counts as one unit of
    /// movement.
    /// </summary>
    public float _distanciaDelVector = 250.0f;
    /// <summary>
    /// Fraction of _distanciaDelVector used as the dead-zone half-width per axis; 0.30 of 250 gives
    /// 75.
    /// </summary>
    public float _porcentajeDeRadioMuerto = 0.30f;
    /// <summary>
    /// When false, Update drags the start point after a knob that moves beyond _distanciaDelVector;
    /// Start forces it to true.
    /// </summary>
    public bool _initPoinFijo = true;
    /// <summary>
    /// Start replaces this with the EventSystem's current threshold before scaling that threshold
    /// by screen density.
    /// </summary>
    public float _dragThreshold = 30.0f;

    public Image _imagenBackground;
    public Image _imagenJoistick;
    public Image _imagenInitPoint;
    public RectTransform _ejeRect;

    public ConjuntoBotones _conjuntoBotonesScrip;

    private GameObject _playerGO;
    private PlayerController _playerControllerScript;
    private Heroe _heroeScrip;
    private Vector3 _destinoParaPlayer;
    private Vector3 _destinoARas;
    private Vector3 _targetPositionWorld;
    private Vector2 _initPos2D;
    /// <summary>
    /// Armed on press while movement is active. It is cleared when a drag begins or the button set
    /// appears, and OnPointerUp attacks only if it is still set.
    /// </summary>
    private bool _ataqueBasico;
    private float _disRadioMuerto;
    private Vector2 _resultCordenadas;
    private bool _touchSobreSuperficieAceptable;
    /// <summary>
    /// Seconds the current touch has been held; reset on both press and release.
    /// </summary>
    private float _tiempoDeBotones;
    public bool _dragueando;
    private Vector2 _posicionActualDelTouch;
    public LineRenderer _lineaRender;
    /// <summary>
    /// Share of _distanciaDelVector that maps to a movement component of 1: with 250, an offset of
    /// 150 gives 1 and the full 250 gives about 1.67.
    /// </summary>
    private float _porcDeMaxVelocidad = 0.6f;
    /// <summary>
    /// Hold time in seconds before the button set appears.
    /// </summary>
    private float _topeTiempoBotones = 0.3f;
    public ParticleSystem _partiInit;
    public ParticleSystem _partiLast;
    public Font font;



    #region Getters y Setters
    public float DistanciaDelVector
    {
        get { return _distanciaDelVector; }
        set { _distanciaDelVector = value; }
    }

    
    public float PorcentajeDeRadioMuerto
    {
        get { return _porcentajeDeRadioMuerto; }
        set 
        { 
            _porcentajeDeRadioMuerto = value;
            // Only this setter recomputes the dead radius, so a later change to DistanciaDelVector
            // reaches the dead zone only when this is set again.
            _disRadioMuerto = _distanciaDelVector * _porcentajeDeRadioMuerto;
        }
    }
    
    public bool InitPoinFijo
    {
        get { return _initPoinFijo; }
        set { _initPoinFijo = value; }
    }

    
    public float DragThreshold
    {
        get { return _dragThreshold; }
        set 
        { 
            _dragThreshold = value;
            // The int cast truncates, so 30.7 becomes a 30-pixel threshold.
            EventSystem.current.pixelDragThreshold = (int)_dragThreshold;
        }
    }


    public void SetTreshold(int valor)
    {
        // Writes the EventSystem directly and leaves _dragThreshold at its old value.
        EventSystem.current.pixelDragThreshold = valor;
    }


    #endregion


    // Use this for initialization
    void Start()
    {

        _partiInit.Stop();
        _partiLast.Stop();
        _lineaRender.enabled = false;

        //con esto se fija la posicion del joystick
        _initPoinFijo = true;
        _distanciaDelVector = 250.0f;
        _disRadioMuerto = _distanciaDelVector * _porcentajeDeRadioMuerto;
        _playerGO = GameObject.Find("Player");
        if (_playerGO != null)
        {
            _playerControllerScript = _playerGO.GetComponent<PlayerController>();
            _heroeScrip = _playerGO.GetComponent<Heroe>();
        }

        _dragThreshold = EventSystem.current.pixelDragThreshold;
        // Scales the threshold for dense screens: with 10 at 320 dpi, 10*320/160*5 gives 100
        // pixels. If Screen.dpi reports 0 the product is 0 and Max keeps the original value.
        EventSystem.current.pixelDragThreshold = Mathf.Max((int)_dragThreshold, (int)((_dragThreshold * Screen.dpi / 160f) * 5));

        Debug.Log("pixelDragThreshold: " + EventSystem.current.pixelDragThreshold.ToString());

    }


    void Update()
    {
        // The button set drops timeScale to 0.01. Below 0.5 the particles therefore advance with
        // unscaled time, so they keep animating while the game is nearly paused. Simulate with
        // restart false steps them by hand each frame.
        if (Time.timeScale < 0.5f)
        {
            _partiLast.Simulate(Time.unscaledDeltaTime, withChildren: true, restart: false, fixedTimeStep: false);
            _partiInit.Simulate(Time.unscaledDeltaTime, withChildren: true, restart: false, fixedTimeStep: false);
        }
        else
        {
            _partiLast.Simulate(Time.deltaTime, withChildren: true, restart: false, fixedTimeStep: false);
            _partiInit.Simulate(Time.deltaTime, withChildren: true, restart: false, fixedTimeStep: false);
        }

        if (!_initPoinFijo)
        {
            // Floating mode keeps the start point at most _distanciaDelVector from the knob by
            // sliding it along the line between them. With start (0,0), knob (300,0) and 250, the
            // angle is 0 and the start becomes (50,0).
            if (Vector2.Distance(_initPos2D, _imagenJoistick.rectTransform.anchoredPosition) > _distanciaDelVector)
            {
                var angle = Mathf.Atan2(_imagenJoistick.rectTransform.anchoredPosition.y - _initPos2D.y, _imagenJoistick.rectTransform.anchoredPosition.x - _initPos2D.x);
                var x = _imagenJoistick.rectTransform.anchoredPosition.x - _distanciaDelVector * Mathf.Cos(angle);
                var y = _imagenJoistick.rectTransform.anchoredPosition.y - _distanciaDelVector * Mathf.Sin(angle);
                _initPos2D = new Vector2(x, y);
            }
        }

        _imagenInitPoint.rectTransform.anchoredPosition = _initPos2D;
        // GetDestinoPlayer reads this copy, so it reflects OnDrag's latest value only after this
        // frame's Update.
        _resultCordenadas = new Vector2(_destinoParaPlayer.x, _destinoParaPlayer.z);

        Vector3 origen = new Vector3(_initPos2D.x, _initPos2D.y, 0.0f);
        Vector3 destino = new Vector3(_posicionActualDelTouch.x, _posicionActualDelTouch.y, 0.0f);
        // Both ends are in background-local coordinates with z at 0; the line is visible only
        // between OnBeginDrag and OnPointerUp.
        UpdateUI(origen, destino);

        // Hold timing advances only in frames where Input reports at least one touch.
        if (Input.touchCount > 0)
        {
            AparecerContenedorDeBotones();
        }

    }


    private void AparecerContenedorDeBotones()
    {
        // The flag that allows the pop-up is cleared by OnBeginDrag, so only a press that has not
        // turned into a drag can open it.
        if (_playerControllerScript._movimientoActivo == true)
        {
            _tiempoDeBotones += Time.deltaTime;

            //comprobar si sobre la la interfaz hay un touch
            if (_touchSobreSuperficieAceptable &&
                _tiempoDeBotones > _topeTiempoBotones &&
                _conjuntoBotonesScrip._mostrado == false)
            {
                _ejeRect.anchoredPosition = _initPos2D;
                _conjuntoBotonesScrip.Aparecer();
                // Nearly freezes game time; OnPointerUp restores 1.
                Time.timeScale = 0.01f;
                _ataqueBasico = false;
            }
        }
    }


    public Vector2 GetDestinoPlayer()
    {
        return _resultCordenadas;
    }


    public void UpdateUI(Vector3 pInit, Vector3 pFin)
    {
        _lineaRender.SetPosition(0, pInit);
        _lineaRender.SetPosition(1, pFin);
    }


    #region Touchs
    public virtual void OnPointerClick(PointerEventData ped) { }


    public virtual void OnPointerDown(PointerEventData ped)
    {
        _touchSobreSuperficieAceptable = true;

        Vector2 localPos;
        // The start point is where the finger lands. If the conversion fails, the previous start
        // point and knob position stay.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_imagenBackground.rectTransform, ped.position, ped.pressEventCamera, out localPos))
        {
            _initPos2D = localPos;
            _imagenJoistick.rectTransform.anchoredPosition = _initPos2D;
        }

        if (_playerControllerScript._movimientoActivo == true)
        {
            _ataqueBasico = true;
            _tiempoDeBotones = 0.0f;
        }

        _partiInit.Play();
        _partiLast.Play();
    }


    public virtual void OnPointerUp(PointerEventData ped)
    {
        _touchSobreSuperficieAceptable = false;
        _destinoParaPlayer = Vector3.zero;
        _tiempoDeBotones = 0.0f;
        // Every release restores normal time and hides the button set, whether or not it was
        // shown.
        Time.timeScale = 1.0f;

        _conjuntoBotonesScrip.Desaparecer();
        _playerControllerScript.ResetearRutaPlayer();

        if (_ataqueBasico == true)
        {
            _heroeScrip.AtaqueBasico(0);
        }

        _lineaRender.enabled = false;
        _partiInit.Stop();
        _partiLast.Stop();
    }


    public virtual void OnEndDrag(PointerEventData ped)
    {
        _dragueando = false;
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        _dragueando = true;

        Vector2 position = Vector2.zero;
       
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_imagenBackground.rectTransform, ped.position, ped.pressEventCamera, out position))
        {
            _posicionActualDelTouch = position;
            _imagenJoistick.rectTransform.anchoredPosition = position;
        }

        // If the conversion above failed, position is still zero, so the offset is the negated
        // start point.
        Vector2 direccion = position - _initPos2D;
        // Square dead zone: both axes must lie within plus or minus _disRadioMuerto. With 75,
        // (60,-70) becomes zero, while (80,10) is kept whole and is not shifted toward zero.
        if (direccion.x >= -_disRadioMuerto &&
            direccion.x <= _disRadioMuerto &&
            direccion.y >= -_disRadioMuerto &&
            direccion.y <= _disRadioMuerto)
        {
            direccion.x = 0;
            direccion.y = 0;
        }

        // While the button set is shown the player gets no movement, though the knob still follows
        // the finger.
        if (_conjuntoBotonesScrip._mostrado == true)
        {
            _destinoParaPlayer = Vector3.zero;
        }
        else
        {
            // Screen up maps to +z. With 250, an offset of (150,-75) divided by 150 gives (1, 0,
            // -0.5).
            _destinoParaPlayer = new Vector3(direccion.x / (_distanciaDelVector * _porcDeMaxVelocidad), 0, direccion.y / (_distanciaDelVector * _porcDeMaxVelocidad));
        }
    }


    public virtual void OnBeginDrag(PointerEventData ped)
    {
        // Starting a drag cancels both the pending hold pop-up and the tap attack.
        _touchSobreSuperficieAceptable = false;

        _ataqueBasico = false;

        _dragueando = true;
        _lineaRender.enabled = true;
    }

    #endregion

    
}
