/*
 * Drives one ranged hero in battle. Awake gathers and hides its renderers and finds the game
 * controller. Start caches the battle manager, the player transform and the sound controller, then
 * builds the audio sources that the attack and sound methods play. Basic attacks fire an animator
 * trigger and launch a projectile from just above the player. Magia0 freezes movement for two
 * seconds. Magia1 makes the user invincible under an effect attached to the player for five
 * seconds.
 */
using UnityEngine;

public class HeroeEteria : Heroe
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
	public AudioClip _audioPisada0Clip;
	public AudioClip _audioPisada1Clip;
	public AudioClip _audioMagia1_InicioClip;
	public AudioClip _audioMagia1_FinalClip;
	private AudioSource _audioPisada0;
	private AudioSource _audioPisada1;
	private AudioSource _sonido_magia_1_1;
	private AudioSource _sonido_magia_1_2;

	//prefab Misil (Ataque Basico)
	public GameObject _misilPrefab;
	RaycastHit hit;

	//Prefab de magia
	public GameObject _magia_0_misilPrefab;
	public GameObject _magia_1_Prefab;
	GameObject _magia_1_Cacheada;

	void Awake()
	{
		IniciarParametrosGenerales ();
		// The renderers stay hidden until MostrarPiel(true) is called.
		MostrarPiel (false);
		_gameController = GameObject.Find("GameController").GetComponent<GameController>();
		_animController = GetComponent<Animator>();
		_userManager = GetComponent<UserManager>();
	}

	public override void InitAudio ()
	{
		//Pisadas
		_audioPisada0 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audioPisada0Clip , SoundController.TIPO_BUS.EFX);
		_audioPisada1 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audioPisada1Clip , SoundController.TIPO_BUS.EFX);
		// Footsteps play at a fifth of full volume.
		_audioPisada0.volume = 0.2f;
		_audioPisada1.volume = 0.2f;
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
		// Every branch fires the same trigger, so the value of aleatorio does not change the
		// animation.
		switch (aleatorio) {
		case 0:
			_animController.SetTrigger("Melee Right Attack 01");

			break;
		case 1:
			_animController.SetTrigger("Melee Right Attack 01");

			break;
		default:
			_animController.SetTrigger("Melee Right Attack 01");

			break;
		}
	}

	public void DispararProyectil()
	{
		// The projectile spawns one unit above the player's pivot; for example, a player at
		// (3,0,5) fires from (3,1,5).
		Vector3 position = new Vector3 (_playerTransform.position.x, _playerTransform.position.y + 1, _playerTransform.position.z);
		// The ray's only use is the surface normal stored on the projectile below.
		Physics.Raycast( position , _playerTransform.forward , out hit );
		GameObject misil = Instantiate( _misilPrefab , position , _playerTransform.rotation );
		// The missile was spawned with the player's rotation, so this force of 800 pushes it the
		// way the player faces.
		misil.GetComponent<Rigidbody>().AddForce( misil.transform.forward * 800f);
		misil.GetComponent<Proyectiles>().impactNormal = hit.normal;
	}

	public override void Magia0()
	{
		// Movement stays off until Magia0Paso2 runs two seconds later. Invoke finds that method by
		// its name string, so renaming the method breaks the timer.
		_playerController._movimientoActivo = false;
		_animController.SetTrigger("magia_0");
		Invoke ("Magia0Paso2", 2.0f);
	}

	private void Magia0Paso1()
	{
		Vector3 position = new Vector3 (_playerTransform.position.x, _playerTransform.position.y + 1, _playerTransform.position.z);
		GameObject misil = Instantiate( _magia_0_misilPrefab , position , _playerTransform.rotation );
	}

	private void Magia0Paso2()
	{
		// Clearing the spell flag and restoring movement together hands control back to the
		// player.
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
		// Invincibility lasts the five seconds until Magia1Paso2 turns it off.
		_userManager.Invencible = true;
		Vector3 position = new Vector3 (_playerTransform.position.x, _playerTransform.position.y + 1, _playerTransform.position.z);
		_magia_1_Cacheada = Instantiate( _magia_1_Prefab , position , _playerTransform.rotation );
		// Parenting the effect to the player makes it follow the player for its whole lifetime.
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

	public void SonidosPisadas()
	{
		// The integer Random.Range excludes its upper bound, so this picks 0 or 1 and the default
		// branch is never reached.
		int aleatorio = Random.Range( 0 , 2 );
		switch (aleatorio) {
		case 0:
			_audioPisada0.Play ();
			break;
		case 1:
			_audioPisada1.Play ();
			break;
		default:

			break;
		}
	}

	public override void SonidoMuerto(){
		_soundController.PlayPlayerMuerto ();
	}
}
