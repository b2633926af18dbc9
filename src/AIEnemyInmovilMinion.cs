/*
 * Controls an enemy that does not walk: its agent speed is set to 0 in PATROL and never raised in
 * this class, so the state machine only switches between watching, chasing and attacking from
 * sight and distance to the player. Each frame UpdateState picks the state and turns the enemy
 * flat toward the player while attacking, then UpdateAnimacion writes the matching MoveState to
 * the Animator. DispararProyectil spawns a projectile at _transDisparo and pushes it forward.
 */
using UnityEngine;
using SWS;

public class AIEnemyInmovilMinion : Enemigo
{

    //Para que el misil se configure bien en los disparos.

    public Transform _transDisparo;
    /// <summary>
    /// The prefab must carry ProyectilEnemigo and Rigidbody, since DispararProyectil fetches both
    /// with GetComponent and uses them directly.
    /// </summary>
    public GameObject _misilPrefab;

    void Awake()
    {
        _currVida = MaxVida;
        _anim = GetComponent<Animator>();
        _thisLineSightV2 = GetComponent<LineSightV2>();
        _navmeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        _myTransform = GetComponent<Transform>();
        _navMove = gameObject.GetComponent<navMove>();
        InicializarParametros();
    }

    // Use this for initialization
    void Start()
    {
        _playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        _anim.speed = 1f;
        _anim.SetInteger("MoveState", 0);
        CurrentState = ENEMY_STATE.PATROL;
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
            if (_currentstate == ENEMY_STATE.ATTACK)
            {
                // ATTACK is shown through MoveState itself here, with no separate attack trigger
                // in this class.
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
                // Speed 0 keeps the agent in place, so only sight moves it out of PATROL.
                _navmeshAgent.speed = 0;
                _navmeshAgent.stoppingDistance = 0f;

                if (_thisLineSightV2.CanSeeTarget)
                {
                    CurrentState = ENEMY_STATE.CHASE;
                }
                if (_navmeshAgent.remainingDistance <= _navmeshAgent.stoppingDistance)
                {
                    ResetearRuta();
                }
            }
            else if (_currentstate == ENEMY_STATE.CHASE)
            {

                _navmeshAgent.stoppingDistance = _distanciaDeParado;

                // Example: with _distanciaDeAtaque at 10, a visible player 8 units away moves to
                // ATTACK, one 12 units away keeps CHASE, and a hidden player returns to PATROL at
                // any distance.
                if (Vector3.Distance(_myTransform.position, _playerTransform.position) <= _distanciaDeAtaque ||
                    !_thisLineSightV2.CanSeeTarget)
                {
                    if (!_thisLineSightV2.CanSeeTarget)
                    {
                        CurrentState = ENEMY_STATE.PATROL;
                    }
                    else
                    {
                        CurrentState = ENEMY_STATE.ATTACK;
                    }
                }
            }
            else if (_currentstate == ENEMY_STATE.ATTACK)
            {
                _navmeshAgent.stoppingDistance = _distanciaDeParado;

                //Hay que ver si esta dentro de la linea de vision y si esta dentro del rango de ataque
                if (Vector3.Distance(_myTransform.position, _playerTransform.position) > _distanciaDeAtaque ||
                    !_thisLineSightV2.CanSeeTarget)
                {
                    // The next frame CHASE picks PATROL if sight is lost, or ATTACK again once the
                    // player is back in range.
                    CurrentState = ENEMY_STATE.CHASE;
                }
                else
                { }
                // Turning runs every ATTACK frame, including the frame the state has just switched
                // to CHASE.
                RotateTowardsPlano(_playerTransform);
            }
            else if (_currentstate == ENEMY_STATE.DIE)
            {
                _navmeshAgent.enabled = false;
            }
            else if (_currentstate == ENEMY_STATE.VICTORIA)
            {
                _navmeshAgent.enabled = false;
            }
        }
        else
        {
            _moveState = MoveStateEnemie.Die;
            _currentstate = ENEMY_STATE.DIE;
        }

    }

    protected void RotateTowardsPlano(Transform target)
    {
        // Normalising happens before y is zeroed, so the flattened vector can be shorter than 1;
        // LookRotation only uses its direction, which keeps the turn on the horizontal plane.
        Vector3 direction = (target.position - _myTransform.position).normalized;
        direction.y = 0;
        Quaternion lookRotation = Quaternion.LookRotation(direction);
        // Slerp clamps t to 1, so at 60 frames per second t = 90/60 = 1.5 snaps straight to the
        // target; only above 90 frames per second is the turn spread across frames.
        _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, lookRotation, Time.deltaTime * (90));
    }

    public void DispararProyectil()
    {
        Vector3 posicion = new Vector3(_transDisparo.position.x, _transDisparo.position.y, _transDisparo.position.z);
        GameObject misil = Instantiate(_misilPrefab, posicion, _transDisparo.rotation);
        // The projectile receives this enemy's _damage before it is launched.
        misil.GetComponent<ProyectilEnemigo>().Init(_damage);
        // AddForce uses the default Force mode, so the 400 is applied over one physics step and
        // the launch speed depends on the Rigidbody's mass.
        misil.GetComponent<Rigidbody>().AddForce(misil.transform.forward * 400);
    }
}
