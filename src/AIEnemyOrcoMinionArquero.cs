/*
 * Drives a ranged orc enemy on top of the Enemigo base class. Each frame, UpdateState runs the
 * patrol, chase, attack, stun, victory and death behaviour on the NavMeshAgent and the SWS path
 * follower. UpdateAnimacion then turns the resulting state into the Animator's MoveState integer.
 * Awake caches components and builds one AudioSource per clip, and Start finds the Player object
 * and enters PATROL. DispararProyectil launches a projectile, and while the orc overlaps another
 * enemy, OnTriggerStay sends it to a random nearby walkable point every two seconds.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Controlador de los orcos que puede disparar
/// </summary>
public class AIEnemyOrcoMinionArquero : Enemigo
{
    [Header("Audio")]
    public AudioClip[] _audioVocesClips;
    /// <summary>
    /// Filled by InitAudio with one source per clip; it stays null when there are no voice clips,
    /// and PlayAudioVoide checks for that.
    /// </summary>
    AudioSource[] _audioVocesSources;

    public AudioClip[] _audioEspadaClips;
    AudioSource[] _audioEspadaSources;

    [Header("Disparos")]
    public GameObject _disparoPrefab;
    public Transform _transDisparo;
    /// <summary>
    /// Force passed once to AddForce in DispararProyectil; with the default force mode, the
    /// resulting speed also depends on the projectile Rigidbody's mass.
    /// </summary>
    public float _velcidadDeProyectil = 500;

    /// <summary>
    /// Drawn once per enemy in Awake, between 4.5 and 7, and reapplied on every CHASE frame, so
    /// orcs chase at different speeds.
    /// </summary>
    private float _velocidadRandomParaCHASE;
    /// <summary>
    /// Seconds accumulated while touching another enemy, reset once they reach 2; leaving contact
    /// does not reset it, so separate contacts add up.
    /// </summary>
    private float _tiempoDeActualizarNuevaPosicion;
    private void Awake()
    {
        _currVida = MaxVida;
        _anim = GetComponent<Animator>();
        _thisLineSightV2 = GetComponent<LineSightV2>();
        _navmeshAgent = GetComponent<NavMeshAgent>();
        _myTransform = GetComponent<Transform>();
        _navMove = gameObject.GetComponent<SWS.navMove>();

        InicializarParametros();
        InitAudio();

        _velocidadRandomParaCHASE = Random.Range(4.5f, 7f);
    }

    /// <summary>
    /// Inicilizar valores locales del enemigo
    /// </summary>
    private void Start()
    {
        _playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        // Each enemy gets a random animator speed between 1 and 2, so a group does not animate in
        // lockstep; STUNED later sets it to 0.
        _anim.speed = Random.Range(1f, 2f);
        _anim.SetInteger("MoveState", 0);
        CurrentState = ENEMY_STATE.PATROL;
        _navmeshAgent.speed = 2;
        // The base Start-time setup is deferred by one second through InitConRetardo instead of
        // running in this frame.
        Invoke("InitConRetardo", 1);

    }

    private void InitConRetardo()
    {
        InicializarParametrosStart();
    }
    private void Update()
    {
        // State logic runs before the animation mapping, so the animator receives the state
        // decided in this same frame.
        UpdateState();
        UpdateAnimacion();
    }


    /// <summary>
    /// Actualizar la animacion segun el estado del enemigo
    /// </summary>
    void UpdateAnimacion()
    {

        if (!_vencido)
        {
            // With a path, PATROL maps to Walking, while VICTORIA and STUNED keep the previous
            // MoveState; without a path, PATROL, VICTORIA and STUNED all fall to Idle.
            if (_navmeshAgent.hasPath)
            {

                if (_currentstate == ENEMY_STATE.PATROL)
                {

                    _moveState = MoveStateEnemie.Walking;
                }
                else if (_currentstate == ENEMY_STATE.CHASE)
                {

                    _moveState = MoveStateEnemie.Run;
                }
                else if (_currentstate == ENEMY_STATE.ATTACK)
                    _moveState = MoveStateEnemie.Atack;

                else if (_currentstate == ENEMY_STATE.TAKEDAMAGE)
                {

                    // TAKEDAMAGE fires the hit trigger once and hands over to ATTACK in the same
                    // frame; _moveState is not changed, so its previous value is sent to the
                    // animator.
                    _anim.SetTrigger("Take Damage");
                    _currentstate = ENEMY_STATE.ATTACK;
                }
                else if (_currentstate == ENEMY_STATE.DIE)
                    _moveState = MoveStateEnemie.Die;
            }
            else if (_currentstate == ENEMY_STATE.ATTACK)
                _moveState = MoveStateEnemie.Atack;
            else if (_currentstate == ENEMY_STATE.TAKEDAMAGE)
            {

                _anim.SetTrigger("Take Damage");

                while (_currentstate == ENEMY_STATE.TAKEDAMAGE)
                {
                    _currentstate = ENEMY_STATE.ATTACK;
                }
            }
            else if (_currentstate == ENEMY_STATE.DIE)
                _moveState = MoveStateEnemie.Die;

            else if (_currentstate == ENEMY_STATE.CHASE)
                _moveState = MoveStateEnemie.Run;
            else if (_currentstate == ENEMY_STATE.VICTORIA)
            {
                _moveState = MoveStateEnemie.Idle;
            }
            else
                _moveState = MoveStateEnemie.Idle;
        }
        else
        {
            _moveState = MoveStateEnemie.Die;
            _currentstate = ENEMY_STATE.DIE;
        }

        _anim.SetInteger("MoveState", (int)_moveState);
    }


    /// <summary>
    /// Actualizar el controlador segun su estado y ejecutar logica individual
    /// </summary>
    void UpdateState()
    {
        if (!_vencido)
        {
            if (_currentstate == ENEMY_STATE.PATROL)
            {

                _navmeshAgent.speed = 2f;
                _navmeshAgent.stoppingDistance = 0;
                // Every PATROL frame restores walking speed 2 and zero stopping distance, which
                // undoes the chase and attack settings.
                _navmeshAgent.Resume();


                if (_thisLineSightV2.CanSeeTarget)
                {
                    _navmeshAgent.isStopped = true;

                    CurrentState = ENEMY_STATE.CHASE;
                }

                // With a stopping distance of 0, this fires on reaching the current patrol
                // destination and calls ResetearRuta.
                if (_navmeshAgent.remainingDistance <= _navmeshAgent.stoppingDistance)
                {
                    ResetearRuta();
                }

                // This runs after the CHASE switch, so a visible player already within
                // _distanciaDeAtaque sends the orc straight to ATTACK in the same frame; for
                // example, an attack distance of 10 with the player 8 units away.
                if (_thisLineSightV2.CanSeeTarget)
                    if (Vector3.Distance(_myTransform.position, _playerTransform.position) <= _distanciaDeAtaque)
                        CurrentState = ENEMY_STATE.ATTACK;
            }
            else if (_currentstate == ENEMY_STATE.CHASE)
            {

                if (_navmeshAgent != null)// quick fix because of bug
                    if (_navmeshAgent.enabled == true)
                    {
                        _navmeshAgent.isStopped = false;
                        _navmeshAgent.stoppingDistance = 1;
                        _navMove.Resume();
                        _navmeshAgent.speed = _velocidadRandomParaCHASE;
                        // Heads for the last sighting reported by LineSightV2, not the player's
                        // live position, so it keeps going there after losing sight.
                        _navmeshAgent.SetDestination(_thisLineSightV2.LastKnowSighting);
                    }

                if (_thisLineSightV2.CanSeeTarget)
                {
                    CurrentState = ENEMY_STATE.ATTACK;
                }

                // Checked after the sight test, so coming within 1 unit of the last sighting
                // returns the orc to PATROL even if it saw the player this frame.
                if (Vector3.Distance(_myTransform.position, _thisLineSightV2.LastKnowSighting) <= 1f)
                {
                    CurrentState = ENEMY_STATE.PATROL;
                }
            }
            else if (_currentstate == ENEMY_STATE.ATTACK)
            {


                // _distanciaDeParado is also the range beyond which the orc goes back to chasing.
                _navmeshAgent.stoppingDistance = _distanciaDeParado;

                if (Vector3.Distance(_myTransform.position, _playerTransform.position) > _navmeshAgent.stoppingDistance)
                    CurrentState = ENEMY_STATE.CHASE;
                else
                {
                    // Within range, the path follower is paused and the route reset, so the orc
                    // holds position while attacking.
                    _navMove.Pause(0);
                    ResetearRuta();
                }


                RotateTowards(_playerTransform);
                if (_thisLineSightV2.CanSeeTarget == false)
                {
                    CurrentState = ENEMY_STATE.CHASE;
                }
            }
            else if (_currentstate == ENEMY_STATE.DIE)
            {

                _navmeshAgent.enabled = false;
                return;
            }
            else if (_currentstate == ENEMY_STATE.VICTORIA)
            {
                ResetearRuta();
                _navMove.Stop();
                _navmeshAgent.enabled = false;

            }
            else if (_currentstate == ENEMY_STATE.STUNED)
            {
                ResetearRuta();
                _navMove.Pause(0);
                _navmeshAgent.speed = 0;
                // Zero agent and animator speed freeze the orc in place and mid-animation for as
                // long as it is STUNED.
                _anim.speed = 0;
            }
        }
        else
        {
            _moveState = MoveStateEnemie.Die;
            _currentstate = ENEMY_STATE.DIE;
        }
    }

    /// <summary>
    /// Aplica damage al jugador
    /// </summary>
    private void DamageToPlayer()
    {
        AplicarDamageAlPlayer(Damage, false);
    }

    public void DispararProyectil()
    {
        Vector3 spawnPosition = new Vector3(_transDisparo.position.x,
                   _transDisparo.position.y, _transDisparo.position.z);
        var bulletInstance = Instantiate(_disparoPrefab,
                                spawnPosition, _transDisparo.rotation);
        // The projectile takes this enemy's element type and damage; the prefab needs
        // ProyectilElemental and Rigidbody components for these calls.
        bulletInstance.GetComponent<ProyectilElemental>().Init(_tipo, _damage);
        bulletInstance.GetComponent<Rigidbody>().AddForce(bulletInstance.transform.forward * _velcidadDeProyectil);
    }

    #region AUDIO
    /// <summary>
    /// Inicializar los Audio Sources de cada audio Clip.
    /// </summary>
    private void InitAudio()
    {
        //VOCES
        if (_audioVocesClips.Length > 0)
        {
            // Each clip gets its own source on this GameObject, routed to the EFX bus at volume
            // 0.6, so sounds can overlap.
            _audioVocesSources = new AudioSource[_audioVocesClips.Length];
            for (int i = 0; i < _audioVocesSources.Length; i++)
            {
                _audioVocesSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(this.gameObject,
                    _audioVocesClips[i], SoundController.TIPO_BUS.EFX);
                _audioVocesSources[i].volume = 0.6f;
            }
        }

        //ESPADA
        if (_audioEspadaClips.Length > 0)
        {
            _audioEspadaSources = new AudioSource[_audioEspadaClips.Length];
            for (int i = 0; i < _audioEspadaSources.Length; i++)
            {
                _audioEspadaSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(this.gameObject,
                    _audioEspadaClips[i], SoundController.TIPO_BUS.EFX);
                _audioEspadaSources[i].volume = 0.6f;
            }
        }

    }

    public void PlayAudioVoide()
    {
        if (_audioVocesSources == null) return;
        // Integer Random.Range excludes the upper bound, so with 3 sources the index is 0, 1 or 2.
        var randomValue = Random.Range(0, _audioVocesSources.Length);
        _audioVocesSources[randomValue].Play();
    }

    public void PlayAudioImpacto()
    {
        if (_audioEspadaSources == null) return;
        var randomValue = Random.Range(0, _audioEspadaSources.Length);
        _audioEspadaSources[randomValue].Play();
    }

    #endregion

    /// <summary>
    /// Obtiene una posicion random para calcular una nueva direccion del enemigo
    /// </summary>
    public static Vector3 NuevaDireccion(Vector3 origin, float distance, int layermask)
    {
        // Picks a random point inside a sphere of radius distance around origin, for example
        // within 5 units. SamplePosition then snaps it to the nearest NavMesh point within that
        // same radius, on the areas set in layermask.
        Vector3 randomDirection = Random.insideUnitSphere * distance;
        randomDirection += origin;
        NavMeshHit navHit;
        NavMesh.SamplePosition(randomDirection, out navHit, distance, layermask);
        return navHit.position;
    }


    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Enemigo")
        {
            _tiempoDeActualizarNuevaPosicion += Time.deltaTime;
            // Inside a physics callback, deltaTime is the fixed step, so at 0.02 s this fires
            // after 100 steps of overlap.
            if (_tiempoDeActualizarNuevaPosicion >= 2)
            {
                _tiempoDeActualizarNuevaPosicion = 0;
                if (_navmeshAgent != null)// quick fix because of bug
                    if (_navmeshAgent.enabled == true)
                        _navmeshAgent.SetDestination(NuevaDireccion(_myTransform.position, 5, 1 << NavMesh.GetAreaFromName("Walkable")));
            }

        }
    }
}
