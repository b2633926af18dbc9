using UnityEngine;
using UnityEngine.AI;

public class AIEnemyBoss : Enemigo {

    //_-_-_-_------IMPORTANTE; TIENE HIJOS; AIENEMYBOSS00 AIENEMYBOSS01  ------_-_-_-_

    //  Creamos un tiempo transcurrido para ataque especial
    private float _elapseTimeAtaqueEspecial;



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

        //	El zombie inicia la animacion
        _anim.SetInteger("MoveState", 0);
        CurrentState = ENEMY_STATE.PATROL;

        _navmeshAgent.speed = 3.0f;

        InicializarParametrosStart();
    }





    void Update()
    {

        UpdateAnimacion();
        UpdateState();
        _elapseTimeAtaqueEspecial = _elapseTimeAtaqueEspecial + Time.deltaTime;
            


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
                    if (_elapseTimeAtaqueEspecial >= 4)
                    {
                        _elapseTimeAtaqueEspecial = 0;
                        _anim.SetTrigger("Especial0");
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





    //	Actualizamos el estado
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
                    _navmeshAgent.Stop();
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
                _navmeshAgent.Resume();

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
                //  Enemigo sigue mirando al player para atacar
                RotateTowards(_playerTransform);

                if (Vector3.Distance(_myTransform.position, _playerTransform.position) > _navmeshAgent.stoppingDistance)
                {
                    CurrentState = ENEMY_STATE.CHASE;
                }
                else
                {
                    _navMove.Pause();
                    ResetearRuta();
                }

            }
            else if (_currentstate == ENEMY_STATE.DIE)
            {
                _navmeshAgent.Stop();

            }
            else if(_currentstate == ENEMY_STATE.STUNED)
            {
                ResetearRuta();
                _navMove.Pause();
                _navmeshAgent.speed = 0;
                _anim.speed = 0;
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

    //  Ataque especial
    private void DamageToPlayerEspecial()
    {
        if (EsAlcanceCuerpoACuerpo(_playerTransform, _distanciaDeAtaque))
        {
            AplicarDamageAlPlayer(DamageEspecial, true);
        }
    }
}
