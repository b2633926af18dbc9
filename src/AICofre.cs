/*
 * Makes a chest flee from the player over the NavMesh and handles its collection. Start caches the
 * chest's transform, the player and the NavMeshAgent, and picks a random mission; Update needs
 * those references before it runs. While fleeing is on, Update picks a new destination whenever
 * the player is within 6 units, and switches the MoveState animation. The first touch by the
 * "Player" tag locks the chest through _muerto, adds the mission to user data, schedules the next
 * chest, sends analytics, and destroys the chest two seconds later. Detener lets outside code
 * pause and resume the fleeing.
 */
using UnityEngine;
using UnityEngine.AI;

public class AICofre : ExtendedCustomMonoBehavior
{
    private Mision _mision;

    private Transform _player;
    private NavMeshAgent _nav;
    /// <summary>
    /// When false, Update neither flees nor updates the animation; only Detener changes it after
    /// Start.
    /// </summary>
    public bool _huirActivado;

    public Animator _anima;

    public SphereCollider _coliderChico;
    public SphereCollider _coliderGrande;

    public GameObject _pergaminoPrefab;
    public GameObject _particulaPickupPrefab;  //particula al tocar el cofre

    /// <summary>
    /// Set once on collection; it blocks a second pickup and stops further fleeing.
    /// </summary>
    [HideInInspector]
    public bool _muerto;

    private GameController _gameController;
    public SkinnedMeshRenderer _mesh;  //Render necesario

    public AudioSource _sonidoTocado;

    public Sprite _imagenSprite;
    public GameObject _imagenPremioPrefab;

    public GameObject _particulaDesaparecer;



    void Awake()
    {
        // Requires a scene object named exactly "GameController" with that component.
        _gameController = GameObject.Find("GameController").GetComponent<GameController>();
    }


    //  BEHAVIOUR DE AGENTE

    //  Use this for initialization
    void Start()
    {
        _huirActivado = true;

        _myTransform = gameObject.GetComponent<Transform>();
        //  Inicializamos el cofre y le asignamos el player
        _player = GameObject.Find("Player").GetComponent<Transform>();

        _nav = GetComponent<NavMeshAgent>();
        //  Le permitimos girar
        _nav.updateRotation = true;

        GuardarMision();
    }



    // Update is called once per frame
    void Update()
    {
        // Fleeing and animation run only while Detener has not paused them.
        if (_huirActivado)
        {
            //  En el caso de que el player lo atrape; lo hacemos huir solo mientras no le hayan cogido
            if (Vector3.Distance(_myTransform.position, _player.position) <= 6 && !_muerto)
            {
                PosicionAleatoriaV2();
            }

            //  ANIMACION;
            if (_nav.hasPath)
            {
                _anima.SetInteger("MoveState", 1);
            }
            else
            {
                _anima.SetInteger("MoveState", 0);
            }
        }

    }




    //  MOVIMIENTO; 

    //  V2
    private void PosicionAleatoriaV2()
    {
        // A new destination is chosen only when the agent has no horizontal velocity, so a chest
        // that is already moving keeps its current route.
        if (_nav.velocity.x == 0)
        {
            if (_nav.velocity.z == 0)
            {
                float xPos = 0;
                float yPos = 0;
                float zPos = 0;
                // At -1 the target range points away from the player; within 3 units it flips to
                // +1 and the range points toward the player's side. Example: chest x=10, player
                // x=5, at distance 4 gives x in [10, 50]; at distance 2 gives x in [-30, 10].
                float sentido = -1;

                //Buscamos la posicion;
                if (Vector3.Distance(_myTransform.position, _player.position) <= 3)
                {
                    sentido = +1;
                }

                //   X
                if (_myTransform.position.x > _player.position.x)
                {
                    xPos = Random.Range(_myTransform.position.x, _myTransform.position.x + sentido * -40.0f);
                }else
                {
                    xPos = Random.Range(_myTransform.position.x, _myTransform.position.x + sentido * 40.0f);
                }
                //  Y
                if (_myTransform.position.y > _player.position.y)
                {
                    yPos = Random.Range(_myTransform.position.y, _myTransform.position.y + sentido * -40.0f);
                }
                else
                {
                    yPos = Random.Range(_myTransform.position.y, _myTransform.position.y + sentido * 40.0f);
                }
                //  Z
                if (_myTransform.position.z > _player.position.z)
                {
                    zPos = Random.Range(_myTransform.position.z, _myTransform.position.z + sentido * -40.0f);
                }
                else
                {
                    zPos = Random.Range(_myTransform.position.z, _myTransform.position.z + sentido * 40.0f);
                }

                Vector3 finalPosition = new Vector3(xPos, yPos, zPos);

                //  Movemos
                //  METODO PARA SOLUCIONAR EL GUARRO
                NavMeshHit hit;
                // Snaps the random point to the nearest spot on the "Walkable" area within 100
                // units, so the agent gets a destination it can reach on the mesh.
                NavMesh.SamplePosition(finalPosition, out hit, 100, 1 << NavMesh.GetAreaFromName("Walkable"));
                finalPosition = hit.position;

                _nav.SetDestination(finalPosition);
            }

        }
        
    }




    //  CHOQUÉ CON EL PLAYER; COGEN EL COFRE
    private void OnTriggerEnter(Collider other)
    {
        // The !_muerto check, together with setting it right away, keeps a second trigger contact
        // from collecting the chest twice.
        if (other.gameObject.tag == "Player" && !_muerto)
        {
            _muerto = true;

            // Disabling both colliders and the agent stops further triggers and movement while the
            // death animation plays.
            _coliderChico.enabled = false;
            _coliderGrande.enabled = false;
            _nav.enabled = false;

            _anima.SetTrigger("Die");
            //  Sonido del cofre
            _sonidoTocado.Play();


            // The pickup particle appears 2 units above the chest.
            Vector3 posicionSuperior = new Vector3(_myTransform.position.x, _myTransform.position.y + 2, _myTransform.position.z);
            //  Particula de obtenido
            _gameController.CrearPrefab(_particulaPickupPrefab, posicionSuperior);

            //  El cofre espera un par de segundos y desaparece
            Invoke("Desaparecer", 2.0f);
            // Invoke uses the method name as a string, so renaming Desaparecer would silently
            // break the delayed removal.
            AddMisionADatosDeUsuario();

            //  Imagen superior
            UIControllerNivel._instanceRef.CrearSpritePremio(_imagenSprite, null, other.gameObject.transform);

            //  Le indicamos que ya se ha conseguido el cofre
            _gameController._pergaminoconseguido = true;
        }
    }
    //  DESAPARECE

    protected void Desaparecer()
    {
        // Hides the mesh before the object is destroyed, then leaves a disappearance particle at
        // the chest's last position.
        _mesh.enabled = false;
        Instantiate(_particulaDesaparecer, _myTransform.position, Quaternion.identity);
        Destroy(gameObject);
    }



    //  SE ACTIVA DESDE LA PARTICULA
    public void Detener(bool detener)
    {
        if (detener)
        {
            _huirActivado = false;

            // Clearing the path and forcing MoveState 0 makes the chest stop and show idle at
            // once. Resuming only restores fleeing; a new path is picked on a later frame if the
            // player is near.
            _nav.ResetPath();
            _anima.SetInteger("MoveState", 0);
        }else
        {
            _huirActivado = true;
        }

    }


    //  MISIONES; DATOS DE USUARIO
    private void GuardarMision()
    {
        // The mission is chosen at Start and held until the chest is caught.
        _mision = DatosController._instanceRef._misionManager.GetMisionAleatoria();
    }

    //  Parte de datos de usuario
    private void AddMisionADatosDeUsuario()
    {
        DatosDeUsuario datosDeUsuario = DatosController._instanceRef._datosDeUsuario;
        datosDeUsuario.AddMisionEnCurso(_mision);

        //  Analitica; mision empieza
        AnaliticaQuestStarted(_mision);


        //  Ahora toca el tiempo; el tiempo depende del numero de cofres atrapados
        int minutosHastaSiguienteCofre = 2;
        // The delay grows with the count read before the increment: 0→2, 1→5, 2→10, 3→15, 4→20,
        // 5→30, any higher value→60. Example: with 3 chests caught the next wait is 15 and the
        // count becomes 4.
        if (datosDeUsuario.NumeroDeCofresDeMisionAtrapados == 0)
        {
            minutosHastaSiguienteCofre = 2;
        }
        else if (datosDeUsuario.NumeroDeCofresDeMisionAtrapados == 1)
        {
            minutosHastaSiguienteCofre = 5;
        }
        else if (datosDeUsuario.NumeroDeCofresDeMisionAtrapados == 2)
        {
            minutosHastaSiguienteCofre = 10;
        }
        else if (datosDeUsuario.NumeroDeCofresDeMisionAtrapados == 3)
        {
            minutosHastaSiguienteCofre = 15;
        }
        else if (datosDeUsuario.NumeroDeCofresDeMisionAtrapados == 4)
        {
            minutosHastaSiguienteCofre = 20;
        }
        else if (datosDeUsuario.NumeroDeCofresDeMisionAtrapados == 5)
        {
            minutosHastaSiguienteCofre = 30;
        }
        else
        {
            minutosHastaSiguienteCofre = 60;

        }
        datosDeUsuario.NumeroDeCofresDeMisionAtrapados++;


        datosDeUsuario.SetTiempoSiguienteCofreMision(minutosHastaSiguienteCofre);

    }



    //  ANALITICA

    //  Quest empieza
    private void AnaliticaQuestStarted(Mision mision)
    {
        // The fields of the shared analytics pack must be filled before QuestStarted reads them.
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._analiticsPack.questID = mision.UUID;
        AnaliticsController._analiticsPack.questName = mision._tipoDeMision.ToString();

        AnaliticsController._instanceRef.QuestStarted();
    }


}
