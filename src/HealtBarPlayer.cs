/*
 * Keeps a health and mana bar above the player and refills it whenever the health or mana change
 * events fire. The bar starts invisible and fades in while the player's battle state is Atacar or
 * Encarar. It fades out once three seconds have passed outside those states.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HealtBarPlayer : MonoBehaviour {

	PlayerController _playerController;
	Transform _playerTransform;
	public CanvasGroup _canvasGroup;
	public Image _barraVida;
	public Image _barraMana;
	public Barra _barraVidaSub;
	public Barra _barraManaSub;

	RectTransform _rectTransThis;

	private void OnEnable() {
		// These subscriptions are paired with the ones in OnDisable, so a disabled bar stops
		// receiving updates.
		EventManagerCustom.AcUIActualizarBarraVida += ActualizarBarraVida;
		EventManagerCustom.AcUIActualizarBarraMana += ActualizarBarraMana;

	}

	private void OnDisable() {
		EventManagerCustom.AcUIActualizarBarraVida -= ActualizarBarraVida;
		EventManagerCustom.AcUIActualizarBarraMana -= ActualizarBarraMana;
	}



	// Use this for initialization
	void Awake () {

		_rectTransThis = this.gameObject.GetComponent<RectTransform>();
		_canvasGroup.alpha = 0;

	}

	private void Start () {
		
		_playerController = GameObject.Find("Player").GetComponent<PlayerController>();
		_playerTransform = _playerController.gameObject.transform;
		_rectTransThis.anchoredPosition = new Vector2 (0, 0);
	}

	float _elapseTimeMostrado;


	void Update () {

		// The timer is reset to zero every frame the player is in combat, so it counts time since
		// combat last ended. Leaving combat at 10 s starts the fade-out just after 13 s.
		_elapseTimeMostrado += Time.deltaTime;

		if (_playerController._estadoActualDeBatalla == PlayerController.ESTADOS_DE_BATALLA.Atacar || _playerController._estadoActualDeBatalla == PlayerController.ESTADOS_DE_BATALLA.Encarar) {
			_canvasGroup.DOFade (1, 0.5f);
			_elapseTimeMostrado = 0;
		}else if(_elapseTimeMostrado > 3.0f)
		{
			_canvasGroup.DOFade (0, 0.5f);
		}
	

		Posicionar ();

	}

	private void Posicionar(){

		Vector3 posicionSobreJugador = new Vector3 (_playerTransform.position.x, _playerTransform.position.y + 2f, _playerTransform.position.z);
		Vector2 posicionViewport = Camera.main.WorldToViewportPoint (posicionSobreJugador);
		_rectTransThis.anchorMin = posicionViewport;
		_rectTransThis.anchorMax = posicionViewport;
	}

	private void ActualizarBarraVida(){

		float porcentajeVida = _playerController.PorcentajeDeVida ();

		_barraVida.fillAmount = porcentajeVida;
		// The plain Image and the Barra get the same fraction, which fillAmount reads on a 0 to 1
		// scale.
		_barraVidaSub.SetAmountBar (porcentajeVida);

	}

	private void ActualizarBarraMana(){

		float porcentajeMana = _playerController.PorcentajeDeMana ();

		_barraMana.fillAmount = porcentajeMana;
		_barraManaSub.SetAmountBar (porcentajeMana);

	}

}
