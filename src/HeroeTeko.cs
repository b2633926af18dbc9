/*
 * Drives one hero during battle. Awake caches the Animator, UserManager and NavMeshAgent, and
 * Start finds the scene's Player controller and builds one effect-bus AudioSource per assigned
 * clip. Animation events then call back into it: they play a random footstep or swoosh, spawn
 * effect prefabs and damage the enemy the global battle manager currently reports, using stats
 * held in UserManager. Magia0 and Magia1 turn player movement off and fire an animator trigger,
 * and the matching animation events turn it back on and clear the controller's spell flag. While
 * magia_1 plays, OnAnimatorMove turns root motion into agent velocity.
 */
using UnityEngine;
using UnityEngine.AI;


public class HeroeTeko : Heroe
{
    PlayerController _playerController;
    Transform _playerTransform;
    Animator _animController;

    UserManager _userManager;

    [Header("Audio")]
    [Tooltip("Estos arrays pueden ir nulos, si no es nulo entonces sel scrip lo rellena")]
    public AudioClip[] _audioPisadasClips;
    AudioSource[] _audioPisadaSources;

    [Tooltip("Estos arrays pueden ir nulos, si no es nulo entonces sel scrip lo rellena")]
    public AudioClip[] _audioGolpeEspadaClips;
    AudioSource[] _audioGolpeEspadaSources;

    [Tooltip("Estos arrays pueden ir nulos, si no es nulo entonces sel scrip lo rellena")]
    public AudioClip[] _audioEspadaSwoshClips;
    AudioSource[] _audioEspadaSwoshSources;


    [Header("Particulas")]
    public Transform _posicionParti_1;
    public Transform _posicionParti_2;
    public Transform _posicionParti_3_mano;


    public GameObject _partiAtaqueBasico1refab;
    public GameObject _partiAtaqueBasico2refab;
    
    public GameObject _partiSlot0Prefab;
    public GameObject _partiSlot0ProyectilPrefab;
    
    public GameObject _partiSlot1Prefab;

    public GameObject _partiDestelloPrefab;
    public GameObject _partiPuntaEspadaPrefab;
    ParticleSystem _particulaChoqueEspada;


    [HideInInspector]
    public NavMeshAgent _navAgent;
    TekoMagia1 _partBarrera;

    /// <summary>
    /// Runs before Start, so the Animator, UserManager and agent are cached before Start and any
    /// animation event use them.
    /// </summary>
    private void Awake()
    {
        IniciarParametrosGenerales();                
        MostrarPiel(false);

        _animController = GetComponent<Animator>();
        _userManager = GetComponent<UserManager>();
        _navAgent = GetComponent<NavMeshAgent>();
    }

    // Start is called before the first frame update
    void Start()
    {
        InitFaseStart();
        

        //Conseguir Referencias
        _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        // Comes from the controller found just above; it positions the barrier and orients every
        // spawned effect.
        _playerTransform = _playerController._myTransform;

        InitAudio();
    }


    public override void InitAudio()
    {
        // Each clip gets its own AudioSource, so sources[i] always plays clips[i]; an empty clip
        // array leaves its sources array null.
        if (_audioPisadasClips.Length > 0){

            _audioPisadaSources = new AudioSource[_audioPisadasClips.Length];
            for (int i = 0; i < _audioPisadaSources.Length; i++)
            {
                _audioPisadaSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioPisadasClips[i], SoundController.TIPO_BUS.EFX);
                // Only footsteps are turned down to 0.2; the sword sources keep whatever volume
                // the helper gives them.
                _audioPisadaSources[i].volume = 0.2f;
            }

        }

        if (_audioGolpeEspadaClips.Length > 0){

            _audioGolpeEspadaSources = new AudioSource[_audioGolpeEspadaClips.Length];
            for (int i = 0; i < _audioGolpeEspadaSources.Length; i++)
            {
                _audioGolpeEspadaSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioGolpeEspadaClips[i], SoundController.TIPO_BUS.EFX);
            }

        }

        if (_audioEspadaSwoshClips.Length > 0){

            _audioEspadaSwoshSources = new AudioSource[_audioEspadaSwoshClips.Length];
            for (int i = 0; i < _audioEspadaSwoshSources.Length; i++)
            {
                _audioEspadaSwoshSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioEspadaSwoshClips[i], SoundController.TIPO_BUS.EFX);
            }

        }
    }



    #region Basico
    /// <summary>
    /// Called from the basic-attack animation: 0 spawns the first effect at the first point, 1 the
    /// second effect at the second point, and any other value falls back to the first. The hit is
    /// applied in the same call, so effect and damage land together.
    /// </summary>
    public void ParticulaAtaqueBasico_1(int numero){
        switch (numero)
        {

            case 0:
                    InstanciarPrefabConPosicion(_partiAtaqueBasico1refab, _posicionParti_1, false);
                break;
            case 1:
                    InstanciarPrefabConPosicion(_partiAtaqueBasico2refab, _posicionParti_2, false);
                break;
            default:
                    InstanciarPrefabConPosicion(_partiAtaqueBasico1refab, _posicionParti_1, false);
                break;
        }      
              

        SetDamageAEnemigo();
    }

    public void SetDamageAEnemigo()
    {       
        // Stats are read from UserManager on every hit, so a stat change applies from the next
        // blow.
        SetDamageAEnemigo(_globalBattleManager.GetEnemigoActual(), _userManager.DamageBasico, _userManager.Elemento, _userManager.ProbabiCritico, _userManager.DamageCritico);
    }

    public void PlayEspadaSwosh(){
        // Random.Range with int bounds excludes the maximum, so with three sources aleatorio is 0, 1 or
        // 2.
        if (_audioEspadaSwoshSources == null) return;
        var aleatorio = Random.Range(0, _audioEspadaSwoshSources.Length);
        _audioEspadaSwoshSources[aleatorio].Play();
    }

    #endregion

    #region Magias
    public override void Magia0()
    {
        Debug.Log("Magia0");
        
        // Movement stays off until the Magia0Disparo animation event turns it back on.
        _playerController._movimientoActivo = false;

        _animController.SetTrigger("magia_0");

        // Parented to the hand point, so the charge effect follows the hand for its four-second
        // life.
        InstanciarPrefabConPosicion(_partiSlot0Prefab, _posicionParti_3_mano, true);


    }


    //Evento de animacion
    public void Magia0Disparo()
    {
        // Spawns at the second effect point with that point's rotation; Init hands the projectile
        // the element and the slot-0 damage.
        var proyectil = Instantiate(_partiSlot0ProyectilPrefab, _posicionParti_2.position, _posicionParti_2.rotation);
        proyectil.GetComponent<ProyectilTeko>().Init(_userManager.Elemento, _userManager.DamageSlot0);

        Rigidbody rb = proyectil.GetComponent<Rigidbody>();
        // Applied once with the default force mode, so the launch speed also depends on the
        // Rigidbody's mass.
        rb.AddForce(proyectil.transform.forward * 700f);
        // The spell is marked finished at the moment of the shot, not at the end of the animation.
        _playerController._seEstaEjecutandoMagia = false;
        _playerController._movimientoActivo = true;

    }

    public override void Magia1()
    {
        Debug.Log("Magia1");        

        //solo puede haber uno instanciado
        if(_partBarrera != null){
            //Por si una barrera se hace en menos de 3 seg
            CancelInvoke("FinDeBarrera");

            //Destruir barrera
            Destroy(_partBarrera.gameObject);
        }
        

        // Spawns at the player's position with the second point's rotation; the stored reference
        // only ever holds the newest barrier.
        var barrera = Instantiate(_partiSlot1Prefab, _playerTransform.position, _posicionParti_2.rotation);
        _partBarrera = barrera.GetComponent<TekoMagia1>();
        // The string must match the method name. Recasting within 3 seconds cancels this timer
        // above, so an older timer cannot stop the new barrier.
        Invoke("FinDeBarrera", 3);


        // Movement only comes back through the Magia1_Fin animation event.
        _playerController._movimientoActivo = false;

        _animController.SetTrigger("magia_1");
    }

    //Evento de animacion
    public void Magia1_Fin()
    {
        _playerController._seEstaEjecutandoMagia = false;
        _playerController._movimientoActivo = true;
    }

    private void FinDeBarrera(){

        if(_partBarrera != null){
            _partBarrera.Stop();
        }
        
        // Stop runs first and the object goes 3 seconds later, which gives the barrier's effect
        // time to fade.
        Destroy(_partBarrera.gameObject, 3);

    }
    #endregion


    #region Fisicas Eventos animacion
    public void SonidosPisadas(){
        // Called by an animation event on each step; a random source keeps the footsteps from
        // repeating.
        if (_audioPisadaSources == null) return;
        var aleatorio = Random.Range(0, _audioPisadaSources.Length);
        _audioPisadaSources[aleatorio].Play();
    }


    public void EjecutarTrail()
    {
        // Schedules DetenerTrail two seconds after each call.
        Invoke("DetenerTrail", 2.0f);
        InstanciarPrefab();
    }

    void DetenerTrail() { 
    }

    public void EjecutarDestelloEspada()
    {
    }


    public void InstanciarPrefab()
    {
    }

    public void InstanciarPrefabConPosicion(GameObject prefab, Transform transformPos, bool padre)
    {
        var particula = Instantiate(prefab);

        if(padre){        
            
            // With padre set, the effect follows transformPos; without it, the effect stays where
            // it spawned.
            particula.transform.parent = transformPos;
            
        }

        particula.transform.position = transformPos.position;
        // Rotation always comes from the player rather than from the spawn point, so effects face
        // where the hero faces.
        particula.transform.rotation = _playerTransform.rotation;

        Destroy(particula, 4f);
    }
    #endregion

    public override void SonidoMuerto()
    {
        SoundController._instanceRef.PlayPlayerMuerto();
    }



    private void OnAnimatorMove()
    {
        // Only the magia_1 state on layer 0 moves the agent; at any other time, root motion is
        // ignored here.
        if (_animController.GetCurrentAnimatorStateInfo(0).IsName("magia_1"))
        {
            Debug.Log("2 ----------------------------");
            // Dividing this frame's root-motion displacement by the frame time gives a speed,
            // which is then doubled. For example, 0.02 units moved in a 0.016 s frame gives
            // 0.02*2/0.016 = 2.5 units per second.
            _navAgent.velocity = _animController.deltaPosition * 2 / Time.deltaTime;        
        }
    }
}
