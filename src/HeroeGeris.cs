/*
 * Sword hero whose sword sounds, hit particles, blade flash and footstep audio are public hooks,
 * and each sword sound also deals basic damage to the battle manager's current enemy. Awake hides
 * the renderers and finds components. Start caches the battle manager, the player and the sound
 * controller, then builds the audio sources. Magia0 plays a particle and deals single-target
 * damage scaled by magic level. Magia1 deals fixed area damage and heals the player toward a share
 * of maximum life. Both magic methods fetch the battle manager themselves if Start has not cached
 * it yet.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;


public class HeroeGeris : Heroe
{
	//Variables Globales
	private GameController _gameController;		//Controller del juego
	private SoundController _soundController;
	private PlayerController _playerController;
	private Transform _playerTransform;
	private Animator _animController;
	private UserManager _userManager;

	[Header("Audio")]
	public AudioClip _audioPisada0Clip;
	public AudioClip _audioPisada1Clip;
	public AudioClip _audoEspada0Clip;
	public AudioClip _audoEspada1Clip;
	public AudioClip _audoEspada2Clip;
	public AudioClip _audoEspada3Clip;
	private AudioSource _audioPisada0;
	private AudioSource _audioPisada1;
	private AudioSource _audioEspada0;
	private AudioSource _audioEspada1;
	private AudioSource _audioEspada2;
	private AudioSource _audioEspada3;

	[Header("Particulas")]
	//Referencias a particulas
	public Transform _puntaPosicion;
	/// <summary>
	/// Only the trail's position is used, as the spot where the blade flash appears.
	/// </summary>
	public Trail _trail;
	/// <summary>
	/// This particle is created on the first sword hit and reused for every later hit.
	/// </summary>
	private ParticleSystem _particulaChoqueEspada;					//Particula, choque de espada
	public GameObject _partiSlot0Prefab;							//Particula Slot de habilidad 0
	public GameObject _partiSlot1Prefab;							//Particula Slot de habilidad 1
	public GameObject _partiDestelloPrefab;							//Particula Destello de espada
	public GameObject _partiPuntaEspadaPrefab;						//Particula que sigue la punta de la espada
	public GameObject _PartigolpeEspadaGO;							//Particula de golpe de espada al chocar con enemigo

	void Awake()
	{
		IniciarParametrosGenerales ();
		MostrarPiel (false);								//Al estar en la pantalla de seleccion ocultaremos la piel de los personajes
		_gameController = GameObject.Find("GameController").GetComponent<GameController>();
		_animController = GetComponent<Animator>();
		_userManager = GetComponent<UserManager>();
	}

	public override void InitAudio ()
	{
		//Pisada 0
		_audioPisada0 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audioPisada0Clip , SoundController.TIPO_BUS.EFX);
		//Pisada 1
		_audioPisada1 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audioPisada1Clip , SoundController.TIPO_BUS.EFX);
		//Pisada 0
		_audioPisada0.volume = 0.2f;
		//Pisada 1
		_audioPisada1.volume = 0.2f;
		//EspadaGolpe
		_audioEspada0 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audoEspada0Clip , SoundController.TIPO_BUS.EFX);
		_audioEspada1 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audoEspada1Clip , SoundController.TIPO_BUS.EFX);
		_audioEspada2 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audoEspada2Clip , SoundController.TIPO_BUS.EFX);
		_audioEspada3 = SoundController.CrearAudioSourceEFXDesdeCLip( gameObject, _audoEspada3Clip , SoundController.TIPO_BUS.EFX);
	}

	void Start ()
	{
		InitFaseStart ();
		_playerController = GameObject.Find("Player").GetComponent<PlayerController>();
		_playerTransform = _playerController.gameObject.transform;
		_soundController = _gameController._soundController;
		InitAudio ();
	}

	public override void Magia0()
	{
		// A spell cast before Start runs would otherwise reach a null battle manager.
		if (_globalBattleManager == null) {
			_globalBattleManager = GlobalBattleManager._instanceRef;
		}

		_animController.SetTrigger("magia_0");
		// AnimacionTakeDamageAEnemigo is called here and again inside EjecutarParticulaSlot0, so
		// one cast triggers it twice.
		_globalBattleManager.AnimacionTakeDamageAEnemigo();
		EjecutarParticulaSlot0();
	}

	public void EjecutarParticulaSlot0()
	{
		GameObject part0GO = Instantiate (_partiSlot0Prefab);

		Vector3 position = new Vector3(_playerController.transform.position.x,
			_playerController.transform.position.y + 0.2f,_playerController.transform.position.z);
		// The particle sits 0.2 units above the player's pivot.
		part0GO.transform.position = position;
		ParticleSystem part0 = part0GO.GetComponent<ParticleSystem> ();
		part0.Play ();
		float damageFinal = 0;
		//se realiza un ataque con el primer ataque magico
		if (_userManager.NivelMagia0 != 0) {
			float valorNivelMagia0 = _userManager.NivelMagia0 / 100f;
			valorNivelMagia0 = valorNivelMagia0 * 2;
			damageFinal = _userManager.DamageSlot0 * valorNivelMagia0;
		} 

		damageFinal = damageFinal + _userManager.DamageSlot0;

		SetDamageAEnemigo( _globalBattleManager.GetEnemigoActual(), damageFinal , _userManager.Elemento, _userManager.ProbabiCritico, _userManager.DamageCritico );
		_globalBattleManager.AnimacionTakeDamageAEnemigo();

		_playerController._seEstaEjecutandoMagia = false;

		// The instance is removed after three seconds whether or not the particle has finished.
		Destroy (part0GO, 3f);
	}

	public override void AtaqueBasico(int aleatorio)
	{
		// Only 0 picks the second attack animation; 1 and every other value use the first.
		switch (aleatorio) {
		case 0:
			_animController.SetTrigger("Melee Right Attack 02");
			break;
		case 1:
			_animController.SetTrigger("Melee Right Attack 01");
			break;
		default:
			_animController.SetTrigger("Melee Right Attack 01");
			break;
		}
	}

	/// <summary>
	/// The heal target is VidaMaxima × (DamageSlot1 + NivelMagia1 / 100). For example, DamageSlot1
	/// of 0.3 at level 20 gives 0.5, so with VidaMaxima 200 ActualizarVida receives 100 and the
	/// floating text shows 100.
	/// </summary>
	public override void Magia1()
	{
		if (_globalBattleManager == null) {
			_globalBattleManager = GlobalBattleManager._instanceRef;
		}

		//Aqui generamos particulas que ejecutaran el slot 1 de habilidades magicas
		EjecutarParticulaSlot1();
		//obtenemos el porcentaje de salud igual que el damage
		float porcentajeDeVida = _userManager.DamageSlot1 + (_userManager.NivelMagia1/100f);
		//Obtenemos la vida hasta la que queremos aumentarla
		float vidaObjetivo = _userManager.VidaMaxima * porcentajeDeVida;
		//Llamamos a la funcion que gestiona la vida
		_playerController.ActualizarVida(vidaObjetivo);
		//Finalmente creamos el texto icono que indica el numero de vida obtenida
		FloatingTextController.CreateFloatingTextVida(vidaObjetivo, this.transform);
	}

	public void EjecutarParticulaSlot1()
	{
		GameObject part1GO = Instantiate (_partiSlot1Prefab);

		Vector3 position = new Vector3(_playerController.transform.position.x,
			_playerController.transform.position.y + 0.5f,_playerController.transform.position.z);
		// Area damage uses the fixed amount 200 rather than the user's slot damage. It is applied
		// before the particle is positioned.
		_globalBattleManager.DamageToEnemysArea(200, _userManager.Elemento, _userManager.ProbabiCritico, _userManager.DamageCritico);
		part1GO.transform.position = position;
		ParticleSystem part1 = part1GO.GetComponent<ParticleSystem> ();
		part1.Play ();

		_playerController._seEstaEjecutandoMagia = false;
		Destroy (part1GO, 3f);
	}

	public void PlayEspada()
	{
		// The integer Range excludes 4, so one of the four clips plays. Pitch and volume vary on
		// each swing, for example pitch 0.95 and volume 0.8, so repeated hits sound different.
		int audioAleatorio = Random.Range( 0 , 4 );
		float randomPitch = Random.Range( 0.9f , 1.1f );
		float randomVolume = Random.Range( 0.6f , 1.0f );
		switch (audioAleatorio) {
		case 0:
			_audioEspada0.pitch = randomPitch;
			_audioEspada0.volume = randomVolume;
			_audioEspada0.Play ();
			break;
		case 1:
			_audioEspada1.pitch = randomPitch;
			_audioEspada1.volume = randomVolume;
			_audioEspada1.Play ();
			break;
		case 2:
			_audioEspada2.pitch = randomPitch;
			_audioEspada2.volume = randomVolume;
			_audioEspada2.Play ();
			break;
		case 3:
			_audioEspada3.pitch = randomPitch;
			_audioEspada3.volume = randomVolume;
			_audioEspada3.Play ();
			break;
		default:

			break;
		}
		// Every swing sound also applies basic damage to the current enemy, so damage lands when
		// this hook is called.
		SetDamageAEnemigo( _globalBattleManager.GetEnemigoActual(), _userManager.DamageBasico, _userManager.Elemento,
			_userManager.ProbabiCritico, _userManager.DamageCritico );
		EjecutarParticulaGolpeEspada ();
	}
		
	public void SonidosPisadas()
	{
		// The integer Range excludes 2, so only footstep 0 or 1 is played.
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

	//Con el evento de la animacion del Ataque basico, Llamamos a estas 3 funciones para hacer la estela del ataque
	public void EjecutarDestelloEspada()
	{
		GameObject destelloGO = Instantiate (_partiDestelloPrefab);
		destelloGO.transform.position = _trail.gameObject.transform.position;
		// The flash spawns at the trail's position and is removed after two seconds.
		DestroyObject (destelloGO, 2f);
	}

	public void InstanciarPrefab()
	{
		GameObject puntaEspadaGO = Instantiate (_partiPuntaEspadaPrefab);
		// Parenting to the blade tip makes this effect move with the swing.
		puntaEspadaGO.transform.parent = _puntaPosicion;
		puntaEspadaGO.transform.position =_puntaPosicion.transform.position;
	}

	public void EjecutarParticulaGolpeEspada()
	{
		// The particle is created only when the cached reference is null, which happens on the
		// first hit or if the instance is destroyed.
		if (_particulaChoqueEspada == null) {
			GameObject partGolpeGO = Instantiate (_PartigolpeEspadaGO);
			_particulaChoqueEspada = partGolpeGO.GetComponent<ParticleSystem> ();
		}
		_particulaChoqueEspada.transform.position = _puntaPosicion.position;
		// Each hit moves the single shared particle to the blade tip, turns it to the player's
		// facing, and restarts it there.
		_particulaChoqueEspada.transform.rotation = _playerTransform.rotation;
		_particulaChoqueEspada.Play();
	}

	public override void SonidoMuerto(){
		_soundController.PlayPlayerMuerto ();
	}
}
