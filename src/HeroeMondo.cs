/*
 * Ranged hero with a single melee trigger, a forward projectile, a cast that locks movement for
 * two seconds, and a paralysing wave. Awake finds the GameController object. Start then finds the
 * Player, copies the GameController's SoundController and calls InitAudio to create the step and
 * magic sources, so SonidoMuerto and the sound methods depend on Start having run. Slot-1 magic
 * reads damage and level from UserManager and hands the result to the battle manager.
 */
using UnityEngine;

public class HeroeMondo : Heroe {

	private GameController _gameController;
	
	private SoundController _soundController;

	//MAGIA
	private Transform _posicionParti0TR;

	private PlayerController _playerController;
	private Transform _playerTransform;
	private Animator _animController;
	private UserManager _userManager;
	// AUDIO
	public AudioClip _audioPisada0Clip;
	public AudioClip _audioPisada1Clip;
	public AudioClip _audioMagia1_InicioClip;
	private AudioSource _audioPisada0;
	private AudioSource _audioPisada1;
	private AudioSource _sonido_magia_1_1;

	public GameObject _misilPrefab;

	private RaycastHit hit ;

	public GameObject _magia_0_misilPrefab;
	
	public GameObject _magia_1_Prefab;
	private GameObject _magia_1_Cacheada;

	void Awake () {
		IniciarParametrosGenerales();
		MostrarPiel(false);
		_gameController = GameObject.Find("GameController").GetComponent<GameController>();
		_animController = GetComponent<Animator>();
		_userManager = GetComponent<UserManager>();
	}
	public override void InitAudio(){
		_audioPisada0 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject,_audioPisada0Clip,SoundController.TIPO_BUS.EFX);
		_audioPisada1 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject,_audioPisada1Clip,SoundController.TIPO_BUS.EFX);
		_audioPisada0.volume = 0.2f;
		_audioPisada1.volume = 0.2f;
		_sonido_magia_1_1 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject,_audioMagia1_InicioClip,SoundController.TIPO_BUS.EFX);
	}
	
	// Use this for initialization
	void Start () {
		InitFaseStart();
		_playerController = GameObject.Find("Player").GetComponent<PlayerController>();
		_playerTransform = _playerController.gameObject.transform;
		_soundController = _gameController._soundController;
		InitAudio();
	}
	// LLAMADO POR EL PLAYER CONTROLLER
	public override void AtaqueBasico(int aleatorio){
		// Every value of aleatorio sets the same Melee Right Attack 01 trigger.
		switch (aleatorio)
		{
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
	public void DispararProyectil(){
		// The shot starts one unit above the player's position.
		Vector3 posicion = new Vector3(_playerTransform.position.x,_playerTransform.position.y+1,_playerTransform.position.z);
		Physics.Raycast(posicion,_playerTransform.forward,out hit);
		GameObject proyectil = Instantiate(_misilPrefab,posicion,_playerTransform.rotation);	
		// A force of 400 along the projectile's forward matches the player's facing because it was
		// spawned with the player's rotation. The raycast's hit normal is handed to the
		// Proyectiles component.
		proyectil.GetComponent<Rigidbody>().AddForce(proyectil.transform.forward*400);
		proyectil.GetComponent<Proyectiles>().impactNormal= hit.normal;
	}
	// MAGIA 1 : Bala
	public override void Magia0(){
		// Movement is switched off for the cast; Magia0Paso2 runs two seconds later to turn it
		// back on and clear the magic flag.
		_playerController._movimientoActivo=false;
		_animController.SetTrigger("magia_0");
		Invoke("Magia0Paso2",2.0f);
	}
	void Magia0Paso1(){
		Vector3 posicion = new Vector3(_playerTransform.position.x,_playerTransform.position.y+1.0f,_playerTransform.position.z);
		GameObject proyectil = Instantiate(_magia_0_misilPrefab,posicion,_playerTransform.rotation);	
	}
	void Magia0Paso2(){
		_playerController._seEstaEjecutandoMagia =false;
		_playerController._movimientoActivo=true;
	}
	// MAGIA 2 : Onda de inmovilizacion
	public override void Magia1(){
		// audio
		_sonido_magia_1_1.Play();
		Magia1Paso1();
	}
	void Magia1Paso1(){
		// efecto animacion
		Vector3 posicion = new Vector3(_playerTransform.position.x,_playerTransform.position.y+1,_playerTransform.position.z);
		_magia_1_Cacheada  = Instantiate(_magia_1_Prefab,posicion,_playerTransform.rotation);
		// The magic flag is cleared at once, while the spawned wave effect is destroyed five
		// seconds later by Magia1Paso2.
		_playerController._seEstaEjecutandoMagia =false;
		Invoke("Magia1Paso2",5.0f);
		// sacar la info del playerController en el momento que se presiono el slot
		float damage = _userManager.DamageSlot1;
		float damageBonus =	((float)_userManager.NivelMagia1/100);
		damage += damage*damageBonus;
		_globalBattleManager.ParalizarEnemigosCercanos(damage);
	}
	void Magia1Paso2(){
		Destroy(_magia_1_Cacheada);
	}
	// llamados desde el animator del player
	public void SonidosPisadas(){
		// Random
		int aleatorio = Random.Range(0,2);
		// Random.Range(0,2) yields 0 or 1, so each step plays one of the two footstep sources with
		// equal chance.
		switch (aleatorio)
		{
			case 0:
				_audioPisada0.Play();	
				break;
			case 1:
				_audioPisada1.Play();
				break;
			default:
				break;
		}		
	}
	public override void SonidoMuerto(){
		_soundController.PlayPlayerMuerto();
	}
}
