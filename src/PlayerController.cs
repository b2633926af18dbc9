using UnityEngine;
using UnityEngine.AI;

//  Controlador del heroe (objeto "Player"): vida y mana con sus eventos de HUD, estado de batalla,
//  movimiento con el control tipo 1 (NavMeshAgent + JoystickController), magias de los slots,
//  muerte y vuelta al checkpoint.
public class PlayerController : ExtendedCustomMonoBehavior
{
    public enum ESTADOS_DE_BATALLA { Explorar, Encarar, Atacar, Quieto, Muerto }

    public static PlayerController _instance;

    //  Lo activa ParticulaInicioNivel al terminar la entrada al nivel
    public bool _movimientoActivo = false;
    //  Lo pone BotonMagia al lanzar y lo limpia el heroe al acabar la magia
    public bool _seEstaEjecutandoMagia = false;
    public ESTADOS_DE_BATALLA _estadoActualDeBatalla = ESTADOS_DE_BATALLA.Explorar;

    [HideInInspector]
    public UserManager _userManager;
    [HideInInspector]
    public NavMeshAgent _navAgent;
    [HideInInspector]
    public Animator _animController;
    [HideInInspector]
    public Heroe _heroe;

    //  Distancia del destino que se pone por delante del heroe al mover con el joystick tipo 1
    public float _distanciaDeDestino = 2f;
    public float _velocidadDeGiro = 10f;

    private int _tipoDeControl;
    private JoystickController _joystick;
    private Navegacion _navegacion;
    private bool _muerto;

    public ESTADOS_DE_BATALLA EstadoActualDeBatalla
    {
        get { return _estadoActualDeBatalla; }
        set
        {
            if (_estadoActualDeBatalla == value) return;
            _estadoActualDeBatalla = value;
            if (_animController != null) _animController.SetInteger("EstadoDeBatalla", (int)value);

            if (value == ESTADOS_DE_BATALLA.Muerto)
                Morir();
            else if (value == ESTADOS_DE_BATALLA.Quieto)
                ResetearRutaPlayer();
        }
    }

    void Awake()
    {
        _instance = this;
        _myTransform = transform;
        _myGO = gameObject;
        _userManager = GetComponent<UserManager>();
        _heroe = GetComponent<Heroe>();
        _animController = GetComponent<Animator>();
        _navAgent = GetComponent<NavMeshAgent>();
    }

    void Start()
    {
        _tipoDeControl = DatosController._instanceRef._datosDeUsuario._tipoDeControl;
        _navegacion = GetComponent<Navegacion>();
        if (_navAgent != null)
        {
            _navAgent.speed = _userManager.VelocidadCorrer;
        }
    }

    void Update()
    {
        //  La trampa laser escribe el campo directamente, sin pasar por la propiedad
        if (_estadoActualDeBatalla == ESTADOS_DE_BATALLA.Muerto)
        {
            if (!_muerto) Morir();
            return;
        }

        ActualizarEstadoDeBatalla();

        if (_tipoDeControl == (int)Tipo_De_Control.Clasico)
        {
            MoverConJoystick();
        }
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    //  ESTADO DE BATALLA segun el enemigo mas cercano; Quieto solo lo cambia quien lo puso
    private void ActualizarEstadoDeBatalla()
    {
        if (_estadoActualDeBatalla == ESTADOS_DE_BATALLA.Quieto) return;

        Transform enemigo = null;
        if (GlobalBattleManager._instanceRef != null)
        {
            enemigo = GlobalBattleManager._instanceRef._transformEnemigoActual;
        }

        if (enemigo == null)
        {
            EstadoActualDeBatalla = ESTADOS_DE_BATALLA.Explorar;
        }
        else if (EsAlcanceCuerpoACuerpo(enemigo))
        {
            EstadoActualDeBatalla = ESTADOS_DE_BATALLA.Atacar;
            //  Parado, el heroe se gira hacia el enemigo que tiene a tiro
            if (!EstaMoviendose())
            {
                Vector3 direccion = enemigo.position - _myTransform.position;
                direccion.y = 0;
                if (direccion != Vector3.zero)
                {
                    _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, Quaternion.LookRotation(direccion), Time.deltaTime * _velocidadDeGiro);
                }
            }
        }
        else
        {
            EstadoActualDeBatalla = ESTADOS_DE_BATALLA.Encarar;
        }
    }

    private bool EstaMoviendose()
    {
        if (_navAgent != null && _navAgent.isActiveAndEnabled && _navAgent.hasPath) return true;
        return _navegacion != null && _navegacion.Move != Vector3.zero;
    }

    //  CONTROL TIPO 1: el joystick da una direccion (x,z) relativa a la camara
    private void MoverConJoystick()
    {
        if (_navAgent == null || !_navAgent.isActiveAndEnabled) return;

        if (_movimientoActivo && _estadoActualDeBatalla != ESTADOS_DE_BATALLA.Quieto)
        {
            if (_joystick == null) _joystick = FindObjectOfType<JoystickController>();
            if (_joystick != null)
            {
                Vector2 eje = _joystick.GetDestinoPlayer();
                if (eje.x != 0 || eje.y != 0)
                {
                    Vector3 direccion = new Vector3(eje.x, 0, eje.y);
                    if (Camera.main != null)
                    {
                        Transform camara = Camera.main.transform;
                        Vector3 frente = Vector3.Scale(camara.forward, new Vector3(1, 0, 1)).normalized;
                        direccion = eje.y * frente + eje.x * camara.right;
                    }
                    _navAgent.SetDestination(_myTransform.position + direccion * _distanciaDeDestino);
                }
            }
        }

        if (_animController != null)
        {
            float velocidad = 0;
            if (_navAgent.speed > 0) velocidad = _navAgent.velocity.magnitude / _navAgent.speed;
            _animController.SetFloat("Forward", velocidad, 0.1f, Time.deltaTime);
        }
    }

    public void ResetearRutaPlayer()
    {
        if (_navAgent != null && _navAgent.isActiveAndEnabled)
        {
            _navAgent.ResetPath();
        }
    }

    //  MAGIAS: cada slot lanza el tipo de magia que GameController tiene asignado a ese slot
    public void Slot0()
    {
        LanzarMagia(GameController._instanceRef._slot0);
    }

    public void Slot1()
    {
        LanzarMagia(GameController._instanceRef._slot1);
    }

    private void LanzarMagia(UserManager.TIPOS_DE_MAGIA tipo)
    {
        if (_muerto)
        {
            _seEstaEjecutandoMagia = false;
            return;
        }

        _userManager.GastarMana(tipo);
        EventManagerCustom.UIActualizarBarraManaMethod();
        MirarAEnemigoActual();

        if (tipo == UserManager.TIPOS_DE_MAGIA.TIPO0)
            _heroe.Magia0();
        else
            _heroe.Magia1();
    }

    private void MirarAEnemigoActual()
    {
        Transform enemigo = GlobalBattleManager._instanceRef._transformEnemigoActual;
        if (enemigo != null)
        {
            _myTransform.LookAt(new Vector3(enemigo.position.x, _myTransform.position.y, enemigo.position.z));
        }
    }

    //  ALCANCE Y VISION
    public bool EsAlcanceCuerpoACuerpo(Transform objetivo)
    {
        return Vector3.Distance(_myTransform.position, objetivo.position) <= _userManager.DistanciaDeAtaque;
    }

    //  Ve al enemigo si entre ambos no hay ningun obstaculo solido
    public bool PuedeVerAEnemigo(Enemigo enemigo)
    {
        if (enemigo == null) return false;
        Vector3 origen = _myTransform.position + Vector3.up;
        Vector3 destino = enemigo.transform.position + Vector3.up;
        RaycastHit hit;
        if (Physics.Raycast(origen, destino - origen, out hit, Vector3.Distance(origen, destino)))
        {
            GameObject tocado = hit.collider.gameObject;
            return tocado == enemigo.gameObject || tocado == gameObject || hit.collider.isTrigger;
        }
        return true;
    }

    //  VIDA Y MANA
    public float PorcentajeDeVida()
    {
        return _userManager.PorcentajeDeVida();
    }

    public float PorcentajeDeMana()
    {
        return _userManager.PorcentajeDeMana();
    }

    //  Curacion (pociones, robo de vida); el setter de UserManager no deja pasar del maximo
    public void ActualizarVida(float cantidad)
    {
        if (_muerto) return;
        _userManager.VidaActual += cantidad;
        EventManagerCustom.UIActualizarBarraVidaMethod();
    }

    public void ActualizarMana(float cantidad)
    {
        if (_muerto) return;
        _userManager.ManaActual += cantidad;
        EventManagerCustom.UIActualizarBarraManaMethod();
    }

    //  Daño de los enemigos, ya aumentado por elemento en GlobalBattleManager
    public void DecreasedVida(float damage, bool esAumentado, bool esMagico)
    {
        if (_muerto || _userManager.Invencible) return;
        if (GameController._instanceRef._estadoDeJuego == GameController.ESTADO_DE_JUEGO.FINALNIVEL) return;

        //  Esquivo / bloqueo
        if (Random.Range(0f, 1f) < _userManager.EsquivoPorcentaje)
        {
            FloatingTextController.CreateFloatingTextBloqueo(_myTransform);
            return;
        }

        //  La defensa reduce el daño sin anularlo nunca: 100 de defensa lo deja a la mitad
        float defensa = esMagico ? _userManager.DefensaMagica : _userManager.DefensaFisica;
        if (defensa < 0) defensa = 0;
        float damageFinal = damage * 100f / (100f + defensa);

        if (esAumentado)
            FloatingTextController.CreateFloatingTextDamageAumentoElemento(damageFinal, _myTransform);
        else
            FloatingTextController.CreateFloatingTextDamage(damageFinal, _myTransform);
        SoundController._instanceRef.PlayDamagePlayer();

        _userManager.VidaActual -= damageFinal;
        EventManagerCustom.UIActualizarBarraVidaMethod();

        if (_userManager.VidaActual <= 0)
        {
            EstadoActualDeBatalla = ESTADOS_DE_BATALLA.Muerto;
        }
    }

    //  MUERTE: fin de partida; UIControllerNivel ofrece el checkpoint a los 3 segundos
    private void Morir()
    {
        if (_muerto) return;
        _muerto = true;
        _estadoActualDeBatalla = ESTADOS_DE_BATALLA.Muerto;
        if (_animController != null) _animController.SetInteger("EstadoDeBatalla", (int)_estadoActualDeBatalla);

        _userManager.VidaActual = 0;
        EventManagerCustom.UIActualizarBarraVidaMethod();

        _movimientoActivo = false;
        _seEstaEjecutandoMagia = false;
        ResetearRutaPlayer();
        _heroe.SonidoMuerto();

        GameController._instanceRef._estadoDeJuego = GameController.ESTADO_DE_JUEGO.GAMEOVER;
        EventManagerCustom.IAGameOverMethod();

        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._instanceRef.MissionFailed();
    }

    //  Se revive en el checkpoint con vida y mana llenos
    public void ContinuarEnCheckpoint(Transform checkpoint)
    {
        CharacterController characterController = GetComponent<CharacterController>();
        if (_navAgent != null) _navAgent.enabled = false;
        if (characterController != null) characterController.enabled = false;
        _myTransform.position = checkpoint.position;
        if (characterController != null) characterController.enabled = true;
        if (_navAgent != null) _navAgent.enabled = true;

        _userManager.VidaActual = _userManager.VidaMaxima;
        _userManager.ManaActual = _userManager.ManaMaxima;
        EventManagerCustom.UIActualizarBarraVidaMethod();
        EventManagerCustom.UIActualizarBarraManaMethod();

        _muerto = false;
        _seEstaEjecutandoMagia = false;
        EstadoActualDeBatalla = ESTADOS_DE_BATALLA.Explorar;
        _movimientoActivo = true;

        EventManagerCustom.IAReanudarMethod();
    }
}
