/*
 * Battle hero with a footstep list of any length and a three-hit basic combo. Awake hides the
 * renderers and finds components. Start caches the player, the sound controller and the battle
 * manager, then builds the audio sources. AtaqueBasico reads the animator's base layer and moves
 * the combo along: Grounded or the third hit leads to the first hit, the first to the second, and
 * the second to the third. The magic methods use Invoke timers to restore movement and to end
 * invincibility.
 */
using UnityEngine;

public class HeroeEteriaCharacter : Heroe
{
	//Variables Globales
	private GameController _gameController;
	private SoundController _soundController;
	private Transform _posicionParti0TR;
	private PlayerController _playerController;
	private Transform _playerTransform;
	private Animator _animController;
	private UserManager _userManager;

	//Audios
	public AudioClip[] _audioPisadasClips;
	/// <summary>
	/// Holds one source per clip, in the same order as _audioPisadasClips. It stays null when no
	/// clips are assigned.
	/// </summary>
	private AudioSource[] _audioPisadaSources;

	//Audios
	public AudioClip _audioMagia1_InicioClip;
	public AudioClip _audioMagia1_FinalClip;
	private AudioSource _sonido_magia_1_1;
	private AudioSource _sonido_magia_1_2;

	//prefab Misil (Ataque Basico)
	public GameObject _misilPrefab;
	RaycastHit hit;

	//Prefab de magia
	public GameObject _magia_0_misilPrefab;
	public GameObject _magia_1_Prefab;
	GameObject _magia_1_Cacheada;



	/// <summary>
	/// Each of these strings is used both as an animator state name and as a trigger name for one
	/// combo hit.
	/// </summary>
	private string ataque1 = "AtaqueBasico1";
	private string ataque2 = "AtaqueBasico2";
	private string ataque3 = "AtaqueBasico3";

	void Awake()
	{
		IniciarParametrosGenerales ();
		MostrarPiel (false);
		_gameController = GameObject.Find("GameController").GetComponent<GameController>();
		_animController = GetComponent<Animator>();
		_userManager = GetComponent<UserManager>();
	}

	public override void InitAudio ()
	{
		//Inicializar Pisadas
		if (_audioPisadasClips.Length > 0) {
			_audioPisadaSources = new AudioSource[_audioPisadasClips.Length];
			for( int i = 0; i < _audioPisadaSources.Length; i++ ) {
				_audioPisadaSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audioPisadasClips[i] , SoundController.TIPO_BUS.EFX);
				_audioPisadaSources[i].volume = 0.2f;
			}
		}
			
		//ExplosionMagia
		_sonido_magia_1_1 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audioMagia1_InicioClip , SoundController.TIPO_BUS.EFX);
		_sonido_magia_1_2 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audioMagia1_FinalClip , SoundController.TIPO_BUS.EFX);
	}

	void Start ()
	{
		InitFaseStart ();
		_playerController = GameObject.Find("Player").GetComponent<PlayerController>();
		_playerTransform = _playerController.gameObject.transform;
		_soundController = _gameController._soundController;
		InitAudio ();
	}

	public override void AtaqueBasico(int aleatorio)
	{
		AnimatorClipInfo[] currentClipInfo = _animController.GetCurrentAnimatorClipInfo(0);
		// The state info is read once, before any trigger changes, so the normalizedTime checks
		// below see the state as it was when the call began.
		AnimatorStateInfo animStateInfo = _animController.GetCurrentAnimatorStateInfo(0);

		// From idle or after the third hit, the combo restarts at hit one. Clearing the triggers
		// for hits two and three stops a queued press from skipping ahead.
		if (_animController.GetCurrentAnimatorStateInfo(0).IsName("Grounded") || _animController.GetCurrentAnimatorStateInfo(0).IsName(ataque3))
		{
			_animController.ResetTrigger(ataque2);
			_animController.ResetTrigger(ataque3);
			_animController.SetTrigger(ataque1);
		}

		if (_animController.GetCurrentAnimatorStateInfo(0).IsName(ataque1))
		{
			// normalizedTime runs from 0 to 1 over one loop of the state. For example, a press at
			// 0.5 queues hit two, while a press at 0.1 or at 1.0 is ignored.
			if (animStateInfo.normalizedTime > 0.2f && animStateInfo.normalizedTime < 1f)
			{
				_animController.ResetTrigger(ataque1);
				_animController.ResetTrigger(ataque3);
				_animController.SetTrigger(ataque2);
			}
		}

		// The animator sits in only one state at a time and triggers do not change the state
		// within this call, so at most one of the three branches fires per press.
		if (_animController.GetCurrentAnimatorStateInfo(0).IsName(ataque2))
		{
			if (animStateInfo.normalizedTime > 0.2f && animStateInfo.normalizedTime < 1f)
			{
				_animController.ResetTrigger(ataque1);
				_animController.ResetTrigger(ataque2);
				_animController.SetTrigger(ataque3);
			}
		}
	}

	public void DispararProyectil()
	{
		Vector3 position = new Vector3 (_playerTransform.position.x, _playerTransform.position.y + 1, _playerTransform.position.z);
		// The ray's only use is the surface normal handed to the spawned projectile.
		Physics.Raycast( position , _playerTransform.forward , out hit );

		GameObject misil = Instantiate( _misilPrefab , position , _playerTransform.rotation );
		misil.GetComponent<Rigidbody>().AddForce( misil.transform.forward * 800f);
		misil.GetComponent<Proyectiles>().impactNormal = hit.normal;
	}

	public override void Magia0()
	{
		_playerController._movimientoActivo = false;
		_animController.SetTrigger("magia_0");
		// Invoke looks up Magia0Paso2 by name, so the string must match the method name exactly.
		Invoke ("Magia0Paso2", 2.0f);
	}

	private void Magia0Paso1()
	{
		Vector3 position = new Vector3 (_playerTransform.position.x, _playerTransform.position.y + 1, _playerTransform.position.z);
		GameObject misil = Instantiate( _magia_0_misilPrefab , position , _playerTransform.rotation );
	}

	private void Magia0Paso2()
	{
		_playerController._seEstaEjecutandoMagia = false;
		_playerController._movimientoActivo = true;
	}

	public override void Magia1()
	{
		_sonido_magia_1_1.Play ();
		Magia1Paso1 ();
	}

	private void Magia1Paso1()
	{
		_userManager.Invencible = true;
		Vector3 position = new Vector3 (_playerTransform.position.x, _playerTransform.position.y + 1, _playerTransform.position.z);
		_magia_1_Cacheada = Instantiate( _magia_1_Prefab , position , _playerTransform.rotation );
		// Parenting the effect keeps it attached to the player until Magia1Paso2 destroys it.
		_magia_1_Cacheada.transform.parent = _playerTransform;
		_playerController._seEstaEjecutandoMagia = false;
		float damageMagia = _userManager.DamageSlot1 + (_userManager.NivelMagia1/100f);
		Invoke ("Magia1Paso2", 5.0f);
	}

	private void Magia1Paso2()
	{
		_sonido_magia_1_2.Play ();
		Destroy (_magia_1_Cacheada);
		_userManager.Invencible = false;
	}

	//Funcion que se ejecuta con eventos en la animacion de las pisadas, reproduce un sonido aleatorio de la lista
	public void SonidosPisadas()
	{
		// This covers the case where no clips were assigned or InitAudio has not yet run.
		if (_audioPisadaSources == null || _audioPisadaSources.Length == 0) {
			return;
		}
		// The integer Range excludes its upper bound, so every clip can play; for example, three
		// clips give index 0, 1 or 2.
		int aleatorio = Random.Range( 0 , _audioPisadaSources.Length );
		_audioPisadaSources [aleatorio].Play ();
	}

	public override void SonidoMuerto(){
		_soundController.PlayPlayerMuerto ();
	}
}
