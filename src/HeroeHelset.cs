/*
 * Drives a sword hero's effects and combat hooks. It builds one audio source per clip, and its
 * public methods, called by the PlayerController or by other components, play random step and
 * sword sounds. They also apply melee and slot-0 magic damage to the battle manager's current
 * enemy and run trails, particles and a timed run-speed boost. Awake caches the Animator and
 * UserManager; Start then finds the object named Player and creates the audio, so sound and combat
 * methods depend on Start having run. Damage, range, critical and magic-level values are read from
 * UserManager at the moment of each call.
 */
using UnityEngine;

public class HeroeHelset : Heroe {

	public Transform _posicionParti0TR;

	private PlayerController _playerController;
	private Transform _playerTransform;
	private Animator _animController;
	private UserManager _userManager;

	// AUDIO
	[Header("Audio")]
	[Tooltip("Estos arrays pueden ir nulos, si no es nulo entonces sel scrip lo rellena")]
	public AudioClip[] _audioPisadasClips;
	private AudioSource[] _audioPisadaSources;
	[Tooltip("Estos arrays pueden ir nulos, si no es nulo entonces sel scrip lo rellena")]
	public AudioClip[] _audioGolpeEspadaClips;
	private AudioSource[] _audioGolpeEspadaSources;
	[Tooltip("Estos arrays pueden ir nulos, si no es nulo entonces sel scrip lo rellena")]
	public AudioClip[] _audioEspadaSwoshClips;
	private AudioSource[] _audioEspadaSwoshSources;

	//MAGIA
	[Header("Particulas")]
	public Transform _puntaPosicion;
	public PigeonCoopToolkit.Effects.Trails.Trail _trail;
	public GameObject _partiSlot0Prefab;
	public GameObject _partiSlot1Prefab;
	public GameObject _partiDestelloPrefab;
	public GameObject _partiPuntaEspadaPrefab;
	public GameObject _partiAtaqueBasicoPrefab;
	private ParticleSystem _particulaChoqueEspada;
	public GameObject _particulaAuraVelocidad;
	private ParticleSystem _particulaAura;

	void Awake () {
		IniciarParametrosGenerales();
		MostrarPiel(false);
		_animController = GetComponent<Animator>();
		_userManager = GetComponent<UserManager>();
	}

	// Use this for initialization
	void Start () {
		InitFaseStart();
		_playerController = GameObject.Find("Player").GetComponent<PlayerController>();
		_playerTransform = _playerController.gameObject.transform;
		InitAudio();
	}
	public override void InitAudio(){
		// Pisadas clip
		if (_audioPisadasClips.Length>0){
			// An empty clip array creates no sources, so the matching sources field stays null and
			// its play method returns early or skips the sound.
			_audioPisadaSources = new AudioSource[_audioPisadasClips.Length];
			for (int i = 0; i<_audioPisadaSources.Length;i++){
				_audioPisadaSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject,_audioPisadasClips[i],SoundController.TIPO_BUS.EFX);	
				// Only footstep sources are turned down to 0.2; sword sources keep whatever volume
				// CrearAudioSourceEFXDesdeCLip gives them.
				_audioPisadaSources[i].volume = 0.2f;
			}
		}
		// Pisadas golpe espada
		if (_audioGolpeEspadaClips.Length>0){
			_audioGolpeEspadaSources = new AudioSource[_audioGolpeEspadaClips.Length];
			for (int i = 0; i<_audioGolpeEspadaSources.Length;i++){
				_audioGolpeEspadaSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject,_audioGolpeEspadaClips[i],SoundController.TIPO_BUS.EFX);	
			}
		}
		// Pisadas espada swosh
		if (_audioEspadaSwoshClips.Length>0){
			_audioEspadaSwoshSources = new AudioSource[_audioEspadaSwoshClips.Length];
			for (int i = 0; i<_audioEspadaSwoshSources.Length;i++){
				_audioEspadaSwoshSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject,_audioEspadaSwoshClips[i],SoundController.TIPO_BUS.EFX);	
			}
		}
	}
	// LLAMADO POR EL PLAYER CONTROLLER
	public override void AtaqueBasico(int aleatorio){
		
	}
	public void PlayEspada(){
		Enemigo enemigo = _globalBattleManager.GetEnemigoActual();
		// A hit needs a current enemy that the player can see and that is within melee reach;
		// otherwise the swing does nothing here, not even a sound.
		if (enemigo!=null && _playerController.PuedeVerAEnemigo(enemigo)){
			if (_playerController.EsAlcanceCuerpoACuerpo(enemigo.transform)){
				if (_audioGolpeEspadaSources!=null){
					// Random.Range with int bounds excludes the upper bound, so the index always
					// falls inside the sources array.
					int aleatorio = Random.Range(0,_audioGolpeEspadaSources.Length);
					_audioGolpeEspadaSources[aleatorio].Play();
				}
				SetDamageAEnemigo(enemigo,_userManager.DamageBasico,_userManager.Elemento,_userManager.ProbabiCritico,_userManager.DamageCritico);
				EjecutarParticulaGolpeEspada(enemigo);
				GameController._instanceRef.ReducirDeltaTime(.15f,0.02f);
			}
		}
	}
	public void PlayEspadaSwosh(){
		if (_audioEspadaSwoshSources == null) return;
		int aleatorio = Random.Range(0,_audioEspadaSwoshSources.Length);
		_audioEspadaSwoshSources[aleatorio].Play();
	}
	
	/// <summary>
	/// Only starts the animation, the trail and the enemy's hit reaction; the damage itself is
	/// applied in EjecutarParticulaSlot0, not here.
	/// </summary>
	public override void Magia0(){
		_animController.SetTrigger("magia_0");
		EjecutarTrail();
		Transform enemigoTR = null;
		if (_globalBattleManager.GetEnemigoActual()!=null){
			enemigoTR = _globalBattleManager.GetEnemigoActual().GetComponent<Transform>();
		}
		if (enemigoTR!=null){
			// The range test compares straight-line distance between enemy and player with
			// DistanciaDeAtaque, inclusive of the limit.
			if (Vector3.Distance(enemigoTR.position,_playerTransform.position)<=_userManager.DistanciaDeAtaque){
				_globalBattleManager.AnimacionTakeDamageAEnemigo();
			}
		}
	}
	public void EjecutarParticulaSlot0(){
		GameObject instanciaTemporal = Instantiate(_partiSlot0Prefab);
		instanciaTemporal.transform.position = _posicionParti0TR.position;
		ParticleSystem ps = instanciaTemporal.GetComponent<ParticleSystem>();	
		ps.Play();
		Transform enemigoTR = null;
		if (_globalBattleManager.GetEnemigoActual()!=null){
			enemigoTR = _globalBattleManager.GetEnemigoActual().GetComponent<Transform>();
		}
		if (enemigoTR!=null){
			if (Vector3.Distance(enemigoTR.position,_playerTransform.position)<=_userManager.DistanciaDeAtaque){
				// Daño basico + nivelmagia * 2 + daño magia 0
				float damage = 0;
				// Example: DamageSlot0 50 and NivelMagia0 10 give a factor of 10/100*2 = 0.2, so
				// 50*0.2 = 10, plus 50 = 60; at level 0 the damage is just DamageSlot0.
				if (_userManager.NivelMagia0!=0){
					float damageBonus =	((float)_userManager.NivelMagia0/100);
					damageBonus *= 2.0f;
					damage = _userManager.DamageSlot0*damageBonus;
				}
				damage+=_userManager.DamageSlot0;
				SetDamageAEnemigo(_globalBattleManager.GetEnemigoActual(),damage,_userManager.Elemento,_userManager.ProbabiCritico,_userManager.DamageCritico);
				// EBABLO SHAKE y desactivo particulas este es el unico momento que el enemigo debe sufrir el daño
				_globalBattleManager.AnimacionTakeDamageAEnemigo();
			}
		}
		// Clearing the magic flag, the camera shake and the time call run whether or not the enemy
		// was in range, so the player leaves the magic state even on a miss.
		_playerController._seEstaEjecutandoMagia =false;
		GameController._instanceRef.Camarashake(0.2f,0.2f,1f);
		GameController._instanceRef.ReducirDeltaTime(.15f,0.02f);
		Destroy(instanciaTemporal,2);
	}
	public override void Magia1(){
		// EjecutarParticulaSlot1 schedules DetenerSuperVelocidad five seconds ahead; the aura
		// below is stored in _particulaAura well before then, which DetenerSuperVelocidad needs in
		// order to stop it.
		EjecutarParticulaSlot1();
		Vector3 posicion = new Vector3(0,1,0);
		GameObject particula = Instantiate(_particulaAuraVelocidad);
		particula.transform.SetParent(gameObject.transform);
		particula.transform.localPosition = new Vector3(0,1,0);
		_particulaAura = particula.GetComponent<ParticleSystem>();;
	}
	public void EjecutarParticulaSlot1(){
		GameObject instanciaTemporal = Instantiate(_partiSlot1Prefab);
		Vector3 posicion = new Vector3(_playerController.transform.position.x,_playerController.transform.position.y+.3f,_playerController.transform.position.z); 	
		instanciaTemporal.transform.position = posicion;
		ParticleSystem ps = instanciaTemporal.GetComponent<ParticleSystem>();	
		ps.Play();
		Destroy(instanciaTemporal,5.0f);
		// Aumentar velocidad de correr
		float bonusVelocidad =	((float)_userManager.NivelMagia1/100);
		_playerController._navAgent.speed = _playerController._userManager.VelocidadCorrer+(_playerController._userManager.VelocidadCorrer*0.4f)+bonusVelocidad;
		_playerController._seEstaEjecutandoMagia =false;
		Invoke("DetenerSuperVelocidad",5);
	}
	/// <summary>
	/// Puts the agent back to plain VelocidadCorrer, then stops the aura emitting and destroys it
	/// three seconds later so particles already emitted can fade out.
	/// </summary>
	void DetenerSuperVelocidad(){
		_playerController._navAgent.speed = _playerController._userManager.VelocidadCorrer;
		_particulaAura.Stop();
		Destroy(_particulaAura.gameObject,3);
	}
	public void SonidosPisadas(){
		if (_audioPisadaSources == null) return;
		int aleatorio = Random.Range(0,_audioPisadaSources.Length);
		_audioPisadaSources[aleatorio].Play();	
	}
	/// <summary>
	/// Turns trail emission on for two seconds and spawns a sword-tip effect that lives for four.
	/// </summary>
	public void EjecutarTrail(){
		_trail.Emit = true;
		Invoke("DetenerTrail",2.0f);
		InstanciarPrefab();
	}
	void DetenerTrail(){
		_trail.Emit = false;
	}
	public void EjecutarDestelloEspada(){
		GameObject partiTemporal = Instantiate(_partiDestelloPrefab);
		partiTemporal.transform.position = _trail.gameObject.transform.position;
		Destroy(partiTemporal,2);
	}
	public void InstanciarPrefab(){
		GameObject obj = Instantiate(_partiPuntaEspadaPrefab);	
		// Parenting to _puntaPosicion makes the tip effect follow the sword for as long as it
		// exists.
		obj.transform.parent = _puntaPosicion;
		obj.transform.position =  _puntaPosicion.transform.position;
		Destroy(obj,4.0f);
	}
	/// <summary>
	/// Spawns the basic-hit effect one unit above the enemy's position with no rotation and removes
	/// it after two seconds; a null enemy spawns nothing.
	/// </summary>
	public void EjecutarParticulaGolpeEspada(Enemigo enemigo){
			if (enemigo!=null){
				Vector3 posicion = enemigo.GetComponent<Transform>().position;
				posicion.y +=1.0f;
				GameObject particula = Instantiate(_partiAtaqueBasicoPrefab,posicion,Quaternion.identity);
				Destroy(particula,2);
			}
	}
	public override void SonidoMuerto(){
		SoundController._instanceRef.PlayPlayerMuerto();
	}
}
