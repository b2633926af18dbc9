/*
 * Runs a melee enemy that patrols, chases the last seen player position and attacks at close
 * range, using the LineSight component for sight. Every frame UpdateState decides the state and
 * drives the NavMeshAgent and navMove, then UpdateAnimacion converts that state into the
 * Animator's MoveState integer, where ATTACK is its own move state. DamageToPlayer passes Damage
 * on to the inherited AplicarDamageAlPlayer.
 */
using SWS;
using UnityEngine;

public class AIEnemyMinion : Enemigo
{

    void Awake()
    {
        _currVida = MaxVida;
        _anim = GetComponent<Animator>();
        _thisLineSight = GetComponent<LineSight>();
        _navmeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        _myTransform = GetComponent<Transform>();
        _navMove = gameObject.GetComponent<navMove>();
        InicializarParametros();
    }

    // Use this for initialization
    void Start()
    {
        _playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        // Each instance animates at a random rate from 1 to 2, so several of these enemies play
        // their clips at different speeds.
        _anim.speed = Random.Range(1f, 2f);
        _anim.SetInteger("MoveState", 0);
        CurrentState = ENEMY_STATE.PATROL;
        // In this class only STUNED changes speed afterwards, setting it to 0.
        _navmeshAgent.speed = 3f;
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
                _navmeshAgent.stoppingDistance = 0;
                // STRICT sensitivity is set every frame while patrolling; the other states leave
                // whatever value it already had.
                _thisLineSight.Sensitity = LineSight.SightSensitivity.STRICT;
                _navmeshAgent.isStopped = false;

               if (_thisLineSight.CanSeeTarget)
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
                _navmeshAgent.Resume();
                // The destination is refreshed every frame from LastKnowSighting, so the path
                // follows that point as it changes.
                _navmeshAgent.SetDestination(_thisLineSight.LastKnowSighting);

                // On arrival: lost sight returns to PATROL, a visible player within melee range
                // gives ATTACK, and a visible player out of range keeps CHASE, whose next frame
                // resumes the agent before checking again.
                if (_navmeshAgent.remainingDistance <= _navmeshAgent.stoppingDistance)
                {
                    _navmeshAgent.Stop();
                    if (!_thisLineSight.CanSeeTarget)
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
                RotateTowards(_playerTransform);
                // Two separate exits to CHASE, distance beyond stoppingDistance or outside melee
                // range; either alone is enough.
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
                // Agent speed and animation speed both drop to 0, freezing the enemy's movement
                // and pose.
                _navmeshAgent.speed = 0;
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
}
