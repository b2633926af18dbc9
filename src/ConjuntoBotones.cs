/*
 * Drives a four-button popup (mana, life and two skills) that fades in with each button springing
 * out from the container's centre, and fades out again on request. Start records the surface's
 * corners once and hides the menu; Aparecer later uses those corners to keep the container inside
 * the surface. Update makes clicks depend on the current fade alpha, so interactivity follows the
 * tweens. Showing and hiding also call SoundController's SetCamaraLenta with true or false.
 * PosicionarEFX places a looping blinking highlight behind a chosen button, and
 * PosicionarEFXDesactivado stops it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ConjuntoBotones : MonoBehaviour {

    public GameObject _botonManaGO;
    public GameObject _botonVidaGO;
    public GameObject _botonSkill0GO;
    public GameObject _botonSkill1GO;

    public Vector3 _posFinalMana;
    public Vector3 _posFinalVida;
    public Vector3 _posFinalSkill0;
    public Vector3 _posFinalSkill1;


    public CanvasGroup _canvasGroup;
    public bool _mostrado = false;


    public RectTransform _rectEFX;

    /// <summary>
    /// Filled by GetWorldCorners in the order bottom-left, top-left, top-right, bottom-right, so
    /// index 1 is the left edge and index 3 the right edge.
    /// </summary>
    Vector3[] _esquinasSup = new Vector3[4];
    Vector3[] _esquinasContenedorBotones = new Vector3[4];
    public RectTransform _rectSuperficie;
    public RectTransform _rectContenedorBotones;
    public Image _imagenEFX;

    public Image _imagenManaBoton;
    public Image _imagenVidaBoton;
    public Image _imagenSkill0Boton;
    public Image _imagenSkill1Boton;

    public AudioClip _sonidoBotonMenuClip;
    private AudioSource _sonidoBotonMenuSource;
    void Awake() {

        _canvasGroup.alpha = 0f;
        // Cyan with zero alpha, so the highlight stays invisible until the blink sequence fades it
        // up.
        _imagenEFX.color = new Color(0, 1, 1,0);

        _sonidoBotonMenuSource = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _sonidoBotonMenuClip, SoundController.TIPO_BUS.UI);

    }

    // Use this for initialization
    void Start () {

        _rectSuperficie.GetWorldCorners(_esquinasSup);
        _canvasGroup.interactable = false;
        // Starts hidden, with _mostrado false, so the first Aparecer call passes its guard.
        Desaparecer();

    }
	
	// Update is called once per frame
	void Update () {

        // Runs every frame and overrides what Aparecer or Desaparecer set, so buttons respond only
        // once the fade-in passes 0.7 alpha and stop early in a fade-out.
        if(_canvasGroup.alpha >= 0.7f)
        {
            _canvasGroup.interactable = true;
        } else {
            _canvasGroup.interactable = false;
        }

    }

    void Reposicionar()
    {

        _rectContenedorBotones.GetWorldCorners(_esquinasContenedorBotones);

        if(_esquinasContenedorBotones[3].x > _esquinasSup[3].x)
        {
            // Right edge overflows, so align it with the surface's right edge; with centred
            // pivots, a 800-wide surface and a 200-wide container give x = 300.
            _rectContenedorBotones.localPosition = new Vector2(_rectSuperficie.rect.width * 0.5f - _rectContenedorBotones.rect.width * 0.5f, _rectContenedorBotones.localPosition.y);
        }

        if(_esquinasContenedorBotones[1].x < _esquinasSup[1].x)
        {
            // Mirror case for the left edge; the same sizes give x = -300.
            _rectContenedorBotones.localPosition = new Vector2(-_rectSuperficie.rect.width * 0.5f + _rectContenedorBotones.rect.width * 0.5f, _rectContenedorBotones.localPosition.y);
        }

    }

    #region audio
    public void PlaySonidoBoton()
    {

        _sonidoBotonMenuSource.PlayOneShot(_sonidoBotonMenuClip);

    }
#endregion

    public void Aparecer()
    {
        // Repeated calls while shown do nothing, so running tweens are not restarted.
        if(!_mostrado)
        {
            _mostrado = true;


            // Global DOTween default, so tweens created from here on ignore Time.timeScale.
            DOTween.defaultTimeScaleIndependent = true;

            _imagenManaBoton.raycastTarget = true;
            _imagenVidaBoton.raycastTarget = true;
            _imagenSkill0Boton.raycastTarget = true;
            _imagenSkill1Boton.raycastTarget = true;
            _canvasGroup.interactable = true;

            SoundController._instanceRef.SetCamaraLenta(true);


            Reposicionar();

            // Resetting to the origin makes each button fly out from the centre; OutBack
            // overshoots slightly before settling on its _posFinal value.
            _botonManaGO.transform.localPosition = new Vector3(0, 0, 0);
            _botonVidaGO.transform.localPosition = new Vector3(0, 0, 0);
            _botonSkill0GO.transform.localPosition = new Vector3(0, 0, 0);
            _botonSkill1GO.transform.localPosition = new Vector3(0, 0, 0);

            _canvasGroup.DOFade(1, 0.1f);
            _botonManaGO.transform.DOLocalMove(_posFinalMana, 0.2f).SetEase(Ease.OutBack);
            _botonVidaGO.transform.DOLocalMove(_posFinalVida, 0.2f).SetEase(Ease.OutBack);
            _botonSkill0GO.transform.DOLocalMove(_posFinalSkill0, 0.2f).SetEase(Ease.OutBack);
            _botonSkill1GO.transform.DOLocalMove(_posFinalSkill1, 0.2f).SetEase(Ease.OutBack);

        }
        

    }

    public void Desaparecer()
    {

        // Unlike Aparecer there is no guard; buttons are left in place and get reset on the next
        // Aparecer.
        _mostrado = false;

        SoundController._instanceRef.SetCamaraLenta(false);

        _imagenManaBoton.raycastTarget = false;
        _imagenVidaBoton.raycastTarget = false;
        _imagenSkill0Boton.raycastTarget = false;
        _imagenSkill1Boton.raycastTarget = false;
        _canvasGroup.interactable = false;


        _canvasGroup.DOFade(0, 0.2f);
    }


    public void PosicionarEFX(RectTransform pos)
    {



        _rectEFX.gameObject.SetActive(true);

        // Copies a local position, so the highlight lands on pos only when both share the same
        // parent space.
        _rectEFX.localPosition = pos.localPosition;

        pos.SetAsLastSibling();
        // pos moves to the top of the draw order and the highlight goes just below it; with five
        // siblings, pos becomes index 4 and the highlight index 3.
        _rectEFX.SetSiblingIndex(pos.GetSiblingIndex() - 1);

        // Completing and killing any earlier blink keeps a single endless loop that alternates
        // alpha between 0.5 and 1.
        DOTween.Kill("destello", true);
        Sequence destello = DOTween.Sequence().SetId("destello");
        destello.SetLoops(-1);
        destello.Append(_imagenEFX.DOFade(0.5f, 0.5f));
        destello.Append(_imagenEFX.DOFade(1, 0.5f));


    }
    public void PosicionarEFXDesactivado(RectTransform pos)
    {       
        DOTween.Kill("destello", true);
        // Restores full alpha, because the killed blink may have stopped midway.
        _imagenEFX.color = new Color(0, 1, 1, 1);
        _rectEFX.gameObject.SetActive(false);


    }
}
