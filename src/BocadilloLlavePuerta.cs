/*
 * Shows a key speech bubble that follows the player, with a small or large key sprite, animated by
 * DOTween sequences tagged with string ids. Ejecutar picks the sprite and calls the appear or
 * disappear routine. Each routine first kills the other ids, completing them, so a single
 * animation drives the image. Appearing ends by starting an endless pulse. Awake publishes the
 * static instance and OnDestroy clears it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BocadilloLlavePuerta : ExtendedCustomMonoBehavior 
{
    public AudioSource _audio;
    public Image _imagen;
    public Sprite _imagenLLaveChica;
    public Sprite _imagenLLaveGrande;

    private Transform _transASeguir;

	public static BocadilloLlavePuerta _instanceRef;

    private void Awake()
    {
		_instanceRef = this;

        _myTransform = transform;

        // Starts invisible and at zero scale, so the first appearance animates from nothing.
        Color colorTransparente = new Color(1, 1, 1, 0);
        _imagen.color = colorTransparente;
        _imagen.transform.localScale = new Vector3(0, 0, 0);
    }

    void Start()
    {
        // Needs PlayerController._instance to be set before this Start runs; otherwise Update
        // never moves the bubble.
        _transASeguir = PlayerController._instance._myTransform;
    }

    //Se llama desde Triggers
    public void Ejecutar(bool aparecer, bool llaveChica)
    {
        if (llaveChica)
        {
            _imagen.sprite = _imagenLLaveChica;
        }
        else
        {
            _imagen.sprite = _imagenLLaveGrande;
        }

        if (aparecer)
        {
            Aparecer();
        }
        else
        {
            Desaparecer();
        }
    }

    void Desaparecer()
    {
        // Killing with complete set to true jumps a running tween to its end state before the
        // fade-out begins.
        DOTween.Kill("loopSecuenciaBocadillo", true);
        DOTween.Kill("animBocaLlaAparecer", true);

        Vector3 vec = new Vector3(0, 0, 0);

        Sequence secuencia = DOTween.Sequence().SetId("animBocaLlaDESAparecer");

        secuencia.AppendCallback(() => _audio.Play());
        secuencia.Append(_imagen.DOFade(0, .5f).SetEase(Ease.OutExpo));
        secuencia.Join(_imagen.transform.DOScale(vec, .5f).SetEase(Ease.OutExpo));
    }

    void Aparecer()
    {
        DOTween.Kill("animBocaLlaDESAparecer", true);
        DOTween.Kill("animBocaLlaAparecer", true);
        DOTween.Kill("loopSecuenciaBocadillo", true);

        Vector3 escala0 = new Vector3(.3f, .3f, .3f);
        Vector3 escala1 = new Vector3(1, 1, 1);

        Sequence secuencia = DOTween.Sequence().SetId("animBocaLlaAparecer");
        secuencia.AppendCallback(() => _audio.Play());
        secuencia.Append(_imagen.DOFade(1, .3f));
        secuencia.Join(_imagen.transform.DOScale(escala1, .2f));
        secuencia.AppendInterval(2);
        // After the 0.3 s fade and the 2 s pause, the looping pulse takes over.
        secuencia.AppendCallback(Permanecer);
    }

    void Permanecer()
    {
        Vector3 escala0 = new Vector3(.3f, .3f, .3f);

        // SetLoops(-1) repeats forever. Each cycle plays the sound, punches the scale for 0.5 s
        // and waits 2 s, about 2.5 s per cycle, until Aparecer or Desaparecer kills this id.
        Sequence secuencia = DOTween.Sequence().SetId("loopSecuenciaBocadillo").SetLoops(-1);

        secuencia.AppendCallback(() => _audio.Play());
        secuencia.Join(_imagen.transform.DOPunchScale(escala0, .5f, 10, 1));
        secuencia.AppendInterval(2);
    }

    void Update()
    {
        if (_myTransform!= null && _transASeguir != null)
        {
            _myTransform.position = _transASeguir.position;
        }
    }

    private void OnDestroy()
    {
		_instanceRef = null;
    }

}
