/*
 * A second joystick variant. A press fades in the stick at the touch point, and dragging moves the
 * front knob within a circle whose radius is a quarter of the back image's width. The offset
 * becomes a movement vector that GetDestinoPlayer returns. Unlike JoystickController, it measures
 * the drag in screen pixels from the press position, uses a circular dead zone, and has no attack
 * or button pop-up. Release fades the stick to 0.2 alpha and resets the player's route.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class JoystickControllerTipo2 : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IEventSystemHandler,
        IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
{


    public Image _imagenBackground;
    public Image _JoistickBack;
    public Image _JoistickFront;
    public bool _dragueando;
    public CanvasGroup _canvasGroup;

    private Vector2 _posicionActualDelTouch;
    /// <summary>
    /// Set in Start to a quarter of _JoistickBack's width: a width of 200 gives 50.
    /// </summary>
    private float _distanciaDelVector;
    private Vector2 _initPos2D;
    private Vector2 _resultCordenadas;

    private GameObject _playerGO;
    private PlayerController _playerControllerScript;
    private Heroe _heroeScrip;
    private float _porcDeMaxVelocidad = 0.6f;
    private Vector3 _destinoParaPlayer;
    //para que el joistick este como muerto cuando regresa
    private float _disRadioMuerto;
    /// <summary>
    /// Start sets the EventSystem threshold to 1 and does not read this field; only the
    /// DragThreshold setter uses it.
    /// </summary>
    public float _dragThreshold = 1.0f;
    public float _porcentajeDeRadioMuerto = 0.30f;

    public float DragThreshold
    {
        get { return _dragThreshold; }
        set
        {
            _dragThreshold = value;
            EventSystem.current.pixelDragThreshold = (int)_dragThreshold;
        }
    }

    public float PorcentajeDeRadioMuerto
    {
        get { return _porcentajeDeRadioMuerto; }
        set
        {
            _porcentajeDeRadioMuerto = value;
            // Uses the current _distanciaDelVector, which is zero until Start has run.
            _disRadioMuerto = _distanciaDelVector * _porcentajeDeRadioMuerto;
        }
    }


    public Vector2 GetDestinoPlayer()
    {
        return _resultCordenadas;
    }

    // Use this for initialization
    void Start()
    {

        _distanciaDelVector = _JoistickBack.gameObject.GetComponent<RectTransform>().rect.width * 0.25f;
        // With a radius of 50 and 0.30, the dead radius is 15.
        _disRadioMuerto = _distanciaDelVector * _porcentajeDeRadioMuerto;
        _playerGO = GameObject.Find("Player");
        if (_playerGO != null)
        {
            _playerControllerScript = _playerGO.GetComponent<PlayerController>();
            _heroeScrip = _playerGO.GetComponent<Heroe>();
        }

        EventSystem.current.pixelDragThreshold = 1;

    }


    void Update()
    {

        // Re-applies the start point every frame and copies x and z of the last drag vector into
        // the value GetDestinoPlayer returns.
        _JoistickBack.rectTransform.anchoredPosition = _initPos2D;
        _resultCordenadas = new Vector2(_destinoParaPlayer.x, _destinoParaPlayer.z);

    }


    #region Touchs
    public virtual void OnPointerClick(PointerEventData ped) { }


    public virtual void OnPointerDown(PointerEventData ped)
    {
        Vector2 localPos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_imagenBackground.rectTransform, ped.position, ped.pressEventCamera, out localPos))
        {
            //hacemos aparecer el joistick
            _canvasGroup.DOFade(1.0f, 0.2f);
            // DOFade tweens the group alpha to 1 over 0.2 s, and the front knob is recentred at
            // zero anchored offset.
            _initPos2D = localPos;
            _JoistickBack.rectTransform.anchoredPosition = _initPos2D;
            _JoistickFront.rectTransform.anchoredPosition = Vector2.zero;
        }
    }


    public virtual void OnPointerUp(PointerEventData ped)
    {
        // Fades to 0.2, not 0, so the stick stays faintly visible between touches.
        _canvasGroup.DOFade(0.2f, 0.2f);
        _JoistickFront.rectTransform.anchoredPosition = Vector2.zero;
        _destinoParaPlayer = Vector3.zero;
        _playerControllerScript.ResetearRutaPlayer();
    }


    public virtual void OnEndDrag(PointerEventData ped)
    {
        _dragueando = false;
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        _dragueando = true;
        // The offset is in screen pixels from the press point and is not converted into the
        // background's local space, so canvas scaling changes how far the finger must travel.
        _posicionActualDelTouch = ped.position - ped.pressPosition;

        if (_posicionActualDelTouch.magnitude > _distanciaDelVector)
        {
            // Clamps to the circle: (60,80) is 100 long, and with a radius of 50 it becomes
            // (30,40).
            _posicionActualDelTouch = _posicionActualDelTouch.normalized * _distanciaDelVector;
        }
       
        _JoistickFront.rectTransform.anchoredPosition = _posicionActualDelTouch;
        // Divides by 0.6 of the radius: (30,40) with a radius of 50 gives (1, 0, 1.33).
        _destinoParaPlayer = new Vector3(_posicionActualDelTouch.x / (_distanciaDelVector * _porcDeMaxVelocidad), 0, _posicionActualDelTouch.y / (_distanciaDelVector * _porcDeMaxVelocidad));
        // The circular dead zone applies after scaling: offsets shorter than the dead radius give
        // no movement, while the knob still moves.
        if (_posicionActualDelTouch.magnitude < _disRadioMuerto)
        {
            _destinoParaPlayer = Vector3.zero;
        }
    }


    public virtual void OnBeginDrag(PointerEventData ped)
    {
        _dragueando = true;
    }

    #endregion
}
