/*
 * Runs a melee enemy through patrol, chase and attack states on a NavMeshAgent, using LineSightV2
 * for sight, with agent speed 2 while patrolling and 3 while chasing. Update runs UpdateState then
 * UpdateAnimacion, so the Animator's MoveState integer reflects the state chosen in that frame,
 * with ATTACK shown as its own move state. Awake builds one AudioSource per voice and sword clip,
 * and the public Play methods pick one from each pool at random.
 */
using SWS;
using UnityEngine;

public class AIEnemyOrcoMinion : Enemigo
{

    #region Audio
    [Header("Audio")]
    public AudioClip[] _audioVocesClips;
    AudioSource[] _audioVocesSources;
    public AudioClip[] _audioEspadaClips;
    AudioSource[] _audioEspadaSources;
    #endregion

    void Awake()
    {
        // Health starts full and component references are cached before Start, which already needs
        // _anim and _navmeshAgent.
        _currVida = MaxVida;
        _anim = GetComponent<Animator>();
        _thisLineSightV2 = GetComponent<LineSightV2>();
        _navmeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        _myTransform = GetComponent<Transform>();
        _navMove = gameObject.GetComponent<navMove>();
        InicializarParametros();
        InitAudio();
    }

    // Use this for initialization
    void Start()
    {
        // Requires a scene object named exactly Player; GameObject.Find returns null otherwise and
        // the GetComponent call throws.
        _playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        // Each instance animates at a random rate from 1 to 2, so several of these enemies play
        // their clips at different speeds.
        _anim.speed = Random.Range(1f, 2f);
        _anim.SetInteger("MoveState", 0);
        CurrentState = ENEMY_STATE.PATROL;
        // While in PATROL, UpdateState sets speed to 2 every frame, so this value lasts only until
        // the state logic runs.
        _navmeshAgent.speed = 1f;
        InicializarParametrosStart();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateState();
        UpdateAnimacion();
    }

    private void UpdateAnimacion()
    {
        if (!_vencido)
        {
            // With a path, TAKEDAMAGE keeps the previous _moveState, and VICTORIA or STUNED match
            // no branch and keep it too.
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
                {
                    _moveState = MoveStateEnemie.Atack;
                }
                else if (_currentstate == ENEMY_STATE.TAKEDAMAGE)
                {
                    _anim.SetTrigger("Take Damage");
                    // Switching to ATTACK right after the trigger makes the hit reaction fire once
                    // per TAKEDAMAGE entry rather than every frame.
                    _currentstate = ENEMY_STATE.ATTACK;
                }
                else if (_currentstate == ENEMY_STATE.DIE)
                {
                    _moveState = MoveStateEnemie.Die;
                }
            }
            else if (_currentstate == ENEMY_STATE.ATTACK)
            {
                _moveState = MoveStateEnemie.Atack;
            }
            else if (_currentstate == ENEMY_STATE.TAKEDAMAGE)
            {
                _anim.SetTrigger("Take Damage");
                while (_currentstate == ENEMY_STATE.TAKEDAMAGE)
                {
                    _currentstate = ENEMY_STATE.ATTACK;
                }
            }
            else if (_currentstate == ENEMY_STATE.DIE)
            {
                _moveState = MoveStateEnemie.Die;
            }
            else if (_currentstate == ENEMY_STATE.CHASE)
            {
                _moveState = MoveStateEnemie.Run;
            }
            else if (_currentstate == ENEMY_STATE.VICTORIA)
            {
                _moveState = MoveStateEnemie.Idle;
            }
            else
            {
                // PATROL without a path and STUNED both end up here as Idle.
                _moveState = MoveStateEnemie.Idle;
            }

        }
        else
        {
            _moveState = MoveStateEnemie.Die;
            _currentstate = ENEMY_STATE.DIE;
        }
        _anim.SetInteger("MoveState", (int)_moveState);
    }

    private void UpdateState()
    {
        if (!_vencido)
        {
            if (_currentstate == ENEMY_STATE.PATROL)
            {
                // Patrol settings are reapplied every frame, overwriting whatever CHASE or STUNED
                // left on the agent.
                _navmeshAgent.speed = 2f;
                _navmeshAgent.stoppingDistance = 0f;
                _navmeshAgent.isStopped = false;

                if (_thisLineSightV2.CanSeeTarget)
                {
                    _navmeshAgent.isStopped = true;
                    CurrentState = ENEMY_STATE.CHASE;
                }
                // This still runs in the frame sight has just switched the state to CHASE.
                if (_navmeshAgent.remainingDistance <= _navmeshAgent.stoppingDistance)
                {
                    ResetearRuta();
                }
            }
            else if (_currentstate == ENEMY_STATE.CHASE)
            {

                _navmeshAgent.stoppingDistance = _distanciaDeParado;
                _navMove.Resume();
                _navmeshAgent.speed = 3;
                _navmeshAgent.isStopped = false;
                // The destination is refreshed every frame from LastKnowSighting, so the path
                // follows that point as it changes.
                _navmeshAgent.SetDestination(_thisLineSightV2.LastKnowSighting);

                // On arrival: lost sight returns to PATROL, a visible player within melee range
                // gives ATTACK, and a visible player out of range keeps CHASE, whose next frame
                // resumes the agent before checking again.
                if (_navmeshAgent.remainingDistance <= _navmeshAgent.stoppingDistance)
                {
                    _navmeshAgent.isStopped = true;
                    if (!_thisLineSightV2.CanSeeTarget)
                    {
                        CurrentState = ENEMY_STATE.PATROL;
                    }
                    else if (EsAlcanceCuerpoACuerpo(_playerTransform, _distanciaDeAtaque))
                    {
                        CurrentState = ENEMY_STATE.ATTACK;
                    }
                }
            }
            else if (_currentstate == ENEMY_STATE.ATTACK)
            {
                _navmeshAgent.stoppingDistance = _distanciaDeParado;
                // First of two separate exits to CHASE; the melee range check below can also
                // trigger it in the same frame.
                if (Vector3.Distance(_myTransform.position, _playerTransform.position) >
                   _navmeshAgent.stoppingDistance)
                {
                    CurrentState = ENEMY_STATE.CHASE;
                }
                else
                {
                    _navMove.Pause();
                    ResetearRuta();
                }

                // Turning comes after the distance check, so it also runs in the frame the state
                // has just switched to CHASE.
                RotateTowards(_playerTransform);
                if (!EsAlcanceCuerpoACuerpo(_playerTransform, _distanciaDeAtaque))
                {
                    CurrentState = ENEMY_STATE.CHASE;
                }
            }
            else if (_currentstate == ENEMY_STATE.DIE)
            {
                _navmeshAgent.enabled = false;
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
                _navMove.Pause();
                _navmeshAgent.speed = 0;
                // Agent speed and animation speed both drop to 0, freezing the enemy's movement
                // and pose.
                _anim.speed = 0f;
            }
        }
        else
        {
            _moveState = MoveStateEnemie.Die;
            _currentstate = ENEMY_STATE.DIE;
        }
    }

    void DamageToPlayer()
    {
        AplicarDamageAlPlayer(Damage);
    }

    void InitAudio()
    {
        if (_audioVocesClips.Length > 0)
        {
            _audioVocesSources = new AudioSource[_audioVocesClips.Length];
            for (int i = 0; i < _audioVocesSources.Length; i++)
            {
                // Each clip gets its own source, routed to the EFX bus and set to 0.6 volume.
                _audioVocesSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioVocesClips[i], SoundController.TIPO_BUS.EFX);
                _audioVocesSources[i].volume = 0.6f;
            }
        }

        if (_audioEspadaClips.Length > 0)
        {
            _audioEspadaSources = new AudioSource[_audioEspadaClips.Length];
            for (int i = 0; i < _audioEspadaSources.Length; i++)
            {
                _audioEspadaSources[i] = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioEspadaClips[i], SoundController.TIPO_BUS.EFX);
                _audioEspadaSources[i].volume = 0.6f;
            }
        }
    }

    public void PlayAudioVoide()
    {
        if (_audioVocesSources == null) return;
        // Integer Random.Range excludes the upper bound, so the index is always 0 to Length - 1;
        // Length is at least 1 because the array is only created for a non-empty clip list.
        int random = Random.Range(0, _audioVocesSources.Length);
        _audioVocesSources[random].Play();
    }

    public void PlayAudioImpacto()
    {
        if (_audioEspadaSources == null) return;
        // Same random pick as the voice pool, over the sword sources.
        int random = Random.Range(0, _audioEspadaSources.Length);
        _audioEspadaSources[random].Play();
    }
}
