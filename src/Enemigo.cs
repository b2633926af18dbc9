using UnityEngine;
using UnityEngine.AI;

//  Base de todos los enemigos con IA: estado, estadisticas, daño recibido, paralisis y muerte.
//  Cada hijo (AIEnemy...) lleva su propio Awake, Start y Update con su maquina de estados.
public class Enemigo : ExtendedCustomMonoBehavior
{
    public enum ENEMY_STATE { PATROL, CHASE, ATTACK, TAKEDAMAGE, DIE, VICTORIA, STUNED }

    //  El valor entero va al parametro "MoveState" del animator (0 = quieto)
    public enum MoveStateEnemie { Idle, Walking, Run, Atack, Die }

    //  ESTADO
    protected ENEMY_STATE _currentstate = ENEMY_STATE.PATROL;
    protected MoveStateEnemie _moveState = MoveStateEnemie.Idle;
    public bool _vencido;

    //  ESTADISTICAS (las asigna ConstructorDeNivel segun los datos del nivel)
    [SerializeField]
    private float _maxVida = 1;
    public float _currVida;
    public float _damage;
    public float _damageEspecial;
    public float _distanciaDeAtaque;
    public float _distanciaDeParado;
    public int _experienciaParaHeroe;
    public Constantes.TIPO_ELEMENTO _tipo;
    //  El enemigo que guarda la llave final del nivel (lo marca la escena) la suelta donde cae
    public bool _llevaLlaveFinal;

    //  COMPONENTES
    [HideInInspector]
    public Transform _playerTransform;
    protected Animator _anim;
    protected NavMeshAgent _navmeshAgent;
    protected SWS.navMove _navMove;
    protected LineSightV2 _thisLineSightV2;
    protected LineSight _thisLineSight;
    protected float _multiplicadorDeRotacion = 5f;

    //  Velocidades guardadas al paralizar, para devolverlas al terminar
    private float _velocidadAntesDeParalizar;
    private float _velocidadAnimAntesDeParalizar = 1f;

    //  Segundos que el cuerpo sigue en escena tras morir (animacion de muerte)
    private float _tiempoHastaDestruir = 4f;

    public ENEMY_STATE CurrentState
    {
        get { return _currentstate; }
        set
        {
            //  Vencido no cambia mas de estado; paralizado solo sale con DesParalizar o muriendo
            if (_vencido) return;
            if (_currentstate == ENEMY_STATE.STUNED && value != ENEMY_STATE.DIE) return;
            _currentstate = value;
        }
    }

    public float MaxVida
    {
        get { return _maxVida; }
        set { _maxVida = value; }
    }

    public float Damage
    {
        get { return _damage; }
    }

    public float DamageEspecial
    {
        get { return _damageEspecial; }
    }

    public Constantes.TIPO_ELEMENTO Tipo
    {
        get { return _tipo; }
        set { _tipo = value; }
    }

    //  Se llama en el Awake de cada hijo, con los componentes ya enganchados
    protected void InicializarParametros()
    {
        _myGO = gameObject;
        _vencido = false;
        _currentstate = ENEMY_STATE.PATROL;
        _moveState = MoveStateEnemie.Idle;

        //  Valores base segun el nombre; ConstructorDeNivel los sobreescribe con el nivel del enemigo
        EnemigoEstadistica estadistica = EnemigoEstadistica.GetEstadistica(gameObject.name);
        MaxVida = estadistica._vidaBase;
        _currVida = MaxVida;
        _damage = estadistica._damageBase;
        _damageEspecial = estadistica._damageAtaqueEspecialBase;
        _distanciaDeAtaque = estadistica._distanciaDeAtaque;
        _distanciaDeParado = estadistica._distanciaDeParado;
        _experienciaParaHeroe = estadistica._experienciaParaHeroe;
    }

    //  Se llama en el Start de cada hijo, con el player ya encontrado
    protected void InicializarParametrosStart()
    {
        if (_playerTransform == null)
        {
            _playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        }
        //  Un enemigo creado despues del Awake del GlobalBattleManager se registra aqui
        if (_id == 0 && GlobalBattleManager._instanceRef != null)
        {
            GlobalBattleManager._instanceRef.SetEnemigo(this);
        }
    }

    //  El player muere: los enemigos celebran; continua en checkpoint: vuelven a patrullar
    protected void OnEnable()
    {
        EventManagerCustom.ActIAGameOver += Victoria;
        EventManagerCustom.ActIAReanudar += Reanudar;
    }

    protected void OnDisable()
    {
        EventManagerCustom.ActIAGameOver -= Victoria;
        EventManagerCustom.ActIAReanudar -= Reanudar;
    }

    private void Victoria()
    {
        if (_vencido) return;
        if (_currentstate == ENEMY_STATE.STUNED) DesParalizar();
        _currentstate = ENEMY_STATE.VICTORIA;
    }

    private void Reanudar()
    {
        if (_vencido || _currentstate != ENEMY_STATE.VICTORIA) return;
        _navmeshAgent.enabled = true;
        if (_navMove != null) _navMove.Resume();
        _currentstate = ENEMY_STATE.PATROL;
    }

    //  Borra el camino actual del navmesh
    protected void ResetearRuta()
    {
        if (_navmeshAgent != null && _navmeshAgent.isActiveAndEnabled)
        {
            _navmeshAgent.ResetPath();
        }
    }

    //  Gira poco a poco hacia el objetivo, solo en el plano
    protected void RotateTowards(Transform target)
    {
        Vector3 direccion = (target.position - _myTransform.position).normalized;
        direccion.y = 0;
        if (direccion != Vector3.zero)
        {
            Quaternion rotacion = Quaternion.LookRotation(direccion);
            _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotacion, Time.deltaTime * _multiplicadorDeRotacion);
        }
    }

    public bool EsAlcanceCuerpoACuerpo(Transform objetivo, float distancia)
    {
        return Vector3.Distance(_myTransform.position, objetivo.position) <= distancia;
    }

    //  Lo llaman los eventos de animacion de ataque de cada hijo
    protected void AplicarDamageAlPlayer(float damage, bool esMagico = false)
    {
        if (_vencido || _currentstate == ENEMY_STATE.STUNED || _currentstate == ENEMY_STATE.VICTORIA) return;
        GlobalBattleManager._instanceRef.AplicarDamageAPlayer(damage, _tipo, esMagico);
    }

    //  El daño ya llega calculado (elemento y critico) desde GlobalBattleManager
    public void DecreasedVida(float damage)
    {
        if (_vencido) return;
        _currVida -= damage;
        if (_currVida <= 0)
        {
            _currVida = 0;
            Morir();
        }
    }

    private void Morir()
    {
        if (_currentstate == ENEMY_STATE.STUNED) DesParalizar();
        CancelInvoke("DesParalizar");
        CurrentState = ENEMY_STATE.DIE;
        _vencido = true;
        _moveState = MoveStateEnemie.Die;
        ResetearRuta();

        GlobalBattleManager battleManager = GlobalBattleManager._instanceRef;
        battleManager.BorrarEnemigoVencido(_id);
        battleManager.AddExperienciaDeNivel(_experienciaParaHeroe);
        GameController._instanceRef._numeroDeEnemigosEnNivel--;
        DatosController._instanceRef._datosDeUsuario._enemigosVencidos[0]++;

        if (_llevaLlaveFinal)
        {
            battleManager.CrearLlaveFinal(_myTransform.position);
        }

        Destroy(gameObject, _tiempoHastaDestruir);
    }

    //  tiempo <= 0: queda paralizado hasta que alguien llame a DesParalizar
    public void Paralizar(float tiempo = -1)
    {
        if (_vencido) return;
        if (_currentstate != ENEMY_STATE.STUNED)
        {
            _velocidadAntesDeParalizar = _navmeshAgent.speed;
            _velocidadAnimAntesDeParalizar = _anim.speed;
        }
        CancelInvoke("DesParalizar");
        ResetearRuta();
        if (_navMove != null) _navMove.Pause();
        _navmeshAgent.speed = 0;
        _anim.speed = 0;
        _currentstate = ENEMY_STATE.STUNED;

        if (tiempo > 0)
        {
            Invoke("DesParalizar", tiempo);
        }
    }

    public void DesParalizar()
    {
        if (_currentstate != ENEMY_STATE.STUNED) return;
        CancelInvoke("DesParalizar");
        _navmeshAgent.speed = _velocidadAntesDeParalizar;
        _anim.speed = _velocidadAnimAntesDeParalizar;
        if (_navMove != null) _navMove.Resume();
        _currentstate = ENEMY_STATE.PATROL;
    }
}
