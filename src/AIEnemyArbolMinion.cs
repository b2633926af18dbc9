using UnityEngine;
using UnityEngine.AI;

public class AIEnemyArbolMinion : Enemigo {

    //  Indicaremos el tiempo desde el que hemos lanzado la magia
    private float _tiempoParaMagia;


    //	AWAKE
    void Awake()
    {
        //	El zombi comienza con la maxima vida
        _currVida = MaxVida;
        //	Rendimiento
        _anim = GetComponent<Animator>();
        _thisLineSightV2 = GetComponent<LineSightV2>();
        _navmeshAgent = GetComponent<NavMeshAgent>();

        //	Enganchamos mi transform
        _myTransform = GetComponent<Transform>();
        //  Enganchamos el navmove del overwatch
        _navMove = gameObject.GetComponent<SWS.navMove>();

        //	iniciamos los parametros
        InicializarParametros();
    }

    //	START
    void Start()
    {
        //	Asignamos referencia al player
        _playerTransform = GameObject.Find("Player").GetComponent<Transform>();

        //	Velocidad de andar a correr
        _anim.speed = Random.Range(1.0f, 2f);

        //	El zombie inicia la animacion
        _anim.SetInteger("MoveState", 0);
        CurrentState = ENEMY_STATE.PATROL;

        _navmeshAgent.speed = 3.0f;

        InicializarParametrosStart();
    }





    void Update()
    {
        UpdateState();
        UpdateAnimacion();
    }






    // 	Este metodo controla el Idle, su ciclo de vida en el tiempo
    private void UpdateAnimacion()
    {
        if (!_vencido)
        {
            //	Si esta en movimiento el navmesh

            if (_navmeshAgent.hasPath)
            {
                if (_currentstate == ENEMY_STATE.PATROL)
                {
                    //  El estado de animacion pasa a 1; el moveState es la variable que controla la animacion en el futuro animator

                    _moveState = MoveStateEnemie.Walking;
                }
                else if (_currentstate == ENEMY_STATE.CHASE)
                {
                    _moveState = MoveStateEnemie.Run;
                }
                //  Animacion de ataque; cuando
                else if (_currentstate == ENEMY_STATE.ATTACK)
                {
                    _moveState = MoveStateEnemie.Atack;
                }
                else if (_currentstate == ENEMY_STATE.TAKEDAMAGE)
                {
                    _anim.SetTrigger("Take Damage");
                    _currentstate = ENEMY_STATE.ATTACK;
                }
                //  Animacion de muerte
                else if (_currentstate == ENEMY_STATE.DIE)
                {
                    _moveState = MoveStateEnemie.Die;
                }

            }//  Si no es el caso
            else
            {
                //  Estado de ataque
                if (_currentstate == ENEMY_STATE.ATTACK)
                {
                    _tiempoParaMagia = _tiempoParaMagia + Time.deltaTime;

                    if (_tiempoParaMagia > 3)
                    {
                        _tiempoParaMagia = 0;
                        _anim.SetTrigger("Magia");
                    }

                    _moveState = MoveStateEnemie.Atack;

                    //  RECIBIENDO DAÑO, CORTADA AQUI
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
                //  Estado de correr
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
        }//  Si el enemigo ha perdido la batalla
        else
        {
            _moveState = MoveStateEnemie.Die;
            _currentstate = ENEMY_STATE.DIE;
        }

        _anim.SetInteger("MoveState", (int)_moveState);
    }





    //	Actualizamos el estado del Idle
    void UpdateState()
    {
        //  Si el enemigo es vencido
        if (!_vencido)
        {
            //	Si estamos parados
            if (_currentstate == ENEMY_STATE.PATROL)
            {
                //	USAMOS EL VALOR DEL NAVMESH PARA "PRECISSION"
                _navmeshAgent.stoppingDistance = 0f;
                //  Reanudamos el movimiento al perserguir
                _navmeshAgent.isStopped = false;

                //  Path de linesight del overwatch
                if (_thisLineSightV2.CanSeeTarget)
                {
                    CurrentState = ENEMY_STATE.CHASE;
                }

                //	Si estamos en la posicion de parada del navmove
                if (_navmeshAgent.remainingDistance <= _navmeshAgent.stoppingDistance)
                {
                    ResetearRuta();
                }
            }
            //	Si estamos en initcampo
            else if (_currentstate == ENEMY_STATE.CHASE)
            {
                _navmeshAgent.stoppingDistance = _distanciaDeParado;
                //  Reanudamos el movimiento al perserguir
                _navMove.Resume();
                _navmeshAgent.isStopped = false;

                //  Path de linesight del overwatch
                _navmeshAgent.SetDestination(_thisLineSightV2.LastKnowSighting);

                if (_navmeshAgent.remainingDistance <= _navmeshAgent.stoppingDistance)
                {
                    //  Detenemos el navmesh para pararle
                    _navmeshAgent.Stop();

                    //  Usamos path de overwatch
                    if (!_thisLineSightV2.CanSeeTarget)
                    {
                        //  Si hemos perdido de vista el objetivo pasa a modo PATROL
                        CurrentState = ENEMY_STATE.PATROL;
                    }
                    else
                    {
                        //  Si seguimos viendo el objetivo pasamos a modo ATTACK
                        CurrentState = ENEMY_STATE.ATTACK;
                    }
                }

            }
            //	Si estamos en onchase; movemos la distancia del enemigo para actualizar la posicion
            else if (_currentstate == ENEMY_STATE.ATTACK)
            {
                _navmeshAgent.stoppingDistance = _distanciaDeParado;

                if (Vector3.Distance(_myTransform.position, _playerTransform.position) > _navmeshAgent.stoppingDistance)
                {
                    CurrentState = ENEMY_STATE.CHASE;
                }
                else
                {
                    _navMove.Pause();
                    ResetearRuta();
                }

                //  DISTANCIA ENTRE EL ENEMIGO Y EL JUGADOR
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
        }//  Si es vencido
        else
        {
            _moveState = MoveStateEnemie.Die;
            _currentstate = ENEMY_STATE.DIE;
        }
    }



    private void DamageToPlayer()
    {
        AplicarDamageAlPlayer(Damage, false);
    }
    //  Cuando el enemigo lanza una magia
    private void DamageToPlayerMagia00()
    {
        AplicarDamageAlPlayer(DamageEspecial, true);
    }

}
