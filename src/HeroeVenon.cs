using UnityEngine;

/*
 *  Clase que representa a un heroe en concreto;
 */
public class HeroeVenon : Heroe {

    //  Referencia al controlador de juego. Necesario pedirlo en los heroes para controlar datos generales
    private GameController _gameController;

    //  Referencia al controlador de sonido. en start
    private SoundController _soundController;

    //  Referencia a la posición de la particula del personaje 0. esto condiciona a la posición de las bolas que representan las habilidades
    private Transform _posicionParti0TR;

    //  Referencia al controlador del jugador para poder pausar el movimiento
    private PlayerController _playerController;

    //  Referencia el transform de nuestro player para calcular la distancia a los golpes
    private Transform _playerTransform;

    //  Referencia al animator del heroe
    private Animator _animController;

    //  Referencia a datos de usuario para calcular los ataques
    private UserManager _userManager;

    //  CONTROLADOR DE SONIDO*********************************************
    //  Clip de audio que se asignara a un audiosource
    public AudioClip _audioPisada0Clip;
    public AudioClip _audioPisada1Clip;
    public AudioClip _audoEspada0Clip;
    public AudioClip _audoEspada1Clip;
    public AudioClip _audoEspada2Clip;
    public AudioClip _audoEspada3Clip;
    //  audiosource asignado
    private AudioSource _audioPisada0;
    private AudioSource _audioPisada1;
    private AudioSource _audioEspada0;
    private AudioSource _audioEspada1;
    private AudioSource _audioEspada2;
    private AudioSource _audioEspada3;
    //  *******************************

    // Raycast para localizar la punta de la espada
    private RaycastHit hit;

    //  Magia0; asignamos los datos en el inspector. elegimos el gameobject de referencia que provoca un daño
    public GameObject _magia_0_misilPrefab;
    //  Magia1; asignamos los datos en el inspector. elegimos el gameobject de referencia que provoca un daño
    public GameObject _magia_1_misilPrefab;
    //  Punta de la espada en la que se muestra la magia
    public Transform _puntaPosicion;


    //  Referencia a la particula de golpe espada
    private ParticleSystem _particulaChoqueEspada;



    //  Awake
    void Awake()
    {
        IniciarParametrosGenerales();
        MostrarPiel(false);

        //  Controlador de juego
        _gameController = GameObject.Find("GameController").GetComponent<GameController>();
        //  Animator del personaje
        _animController = GetComponent<Animator>();
        //  DatosDeUsuario
        _userManager = GetComponent<UserManager>();

    }

    public override void InitAudio()
    {
        _audioPisada0 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioPisada0Clip, SoundController.TIPO_BUS.EFX);
        _audioPisada1 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioPisada1Clip, SoundController.TIPO_BUS.EFX);
        _audioPisada0.volume = 0.2f;
        _audioPisada1.volume = 0.2f;

        //  SONIDO ESPADA
        _audioEspada0 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audoEspada0Clip, SoundController.TIPO_BUS.EFX);
        _audioEspada1 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audoEspada1Clip, SoundController.TIPO_BUS.EFX);
        _audioEspada2 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audoEspada2Clip, SoundController.TIPO_BUS.EFX);
        _audioEspada3 = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audoEspada3Clip, SoundController.TIPO_BUS.EFX);

    }

    //  Start
    void Start ()
    {
        InitFaseStart();
        //  Controlador del movimiento del jugador
        _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        _playerTransform = _playerController.gameObject.transform;

        //  Controlador de sonido; asignado en start
        _soundController = _gameController._soundController;
        InitAudio();

    }//_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-


    //  _-_-_-_-_-_-_-_-_-_-_    Comportamiento block 0  _-_-_-_-_-_-_-_-_-_-_-_-_-_-_-
    public override void AtaqueBasico(int aleatorio)
    {
        switch (aleatorio)
        {
            case 0:
                _animController.SetTrigger("Melee Right Attack 01");
                break;

            case 1:
                _animController.SetTrigger("Melee Right Attack 01");
                break;

            default:
                _animController.SetTrigger("Melee Right Attack 01");
                break;
        }

    }//_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-

    //  Controladora de animacion; SE GOLPEA CON LA ESPADA
    public void PlayEspada()
    {
        //  Numero aleatorio para elegir el clip de audio que se reproducira
        int aleatorio = Random.Range(0, 4);

        //  Sonido golpe espada
        float pitchAleatorio = Random.Range(0.9f, 1.1f);
        float volumen = Random.Range(0.6f, 1f);
        switch (aleatorio)
        {
            case 0:
                _audioEspada0.pitch = pitchAleatorio;
                _audioEspada0.volume = volumen;
                _audioEspada0.Play();
                break;
            case 1:
                _audioEspada1.pitch = pitchAleatorio;
                _audioEspada1.volume = volumen;
                _audioEspada1.Play();
                break;
            case 2:
                _audioEspada2.pitch = pitchAleatorio;
                _audioEspada2.volume = volumen;
                _audioEspada2.Play();
                break;
            case 3:
                _audioEspada3.pitch = pitchAleatorio;
                _audioEspada3.volume = volumen;
                _audioEspada3.Play();
                break;
            default:
                break;
        }


        //  ROBO DE VIDA
        SetDamageAEnemigo(_globalBattleManager.GetEnemigoActual(), _userManager.DamageBasico, _userManager.Elemento, _userManager.ProbabiCritico, _userManager.DamageCritico);
        float roboDeVida = _userManager.DamageBasico * _userManager.RoboDeVidaPorcentaje;
        _playerController.ActualizarVida(roboDeVida);
        //  Texto de robo de vida
        FloatingTextController.CreateFloatingTextVida(roboDeVida, transform);

        //  Lanzamos la particula en la posición del arma (al final)

        EjecutarParticulaGolpeEspada();
    }


    //  Ejecutar la particula de choque de espada. esta en la raiz del proyecto
    public void EjecutarParticulaGolpeEspada()
    {
        if (_particulaChoqueEspada == null)
        {
            GameObject nuevaPartiActivada = (GameObject)Instantiate(Resources.Load("Particulas/GolpeEspada"));
            _particulaChoqueEspada = nuevaPartiActivada.GetComponent<ParticleSystem>();
        }

        _particulaChoqueEspada.transform.position = _puntaPosicion.position;
        _particulaChoqueEspada.transform.rotation = _playerTransform.rotation;

        _particulaChoqueEspada.Play();

    }




    //  _-_-_-_-_-_-_-_-_-_-_    Comportamiento magia 0  _-_-_-_-_-_-_-_-_-_-_-_-_-_-_-
    public override void Magia0()
    {
        _playerController._movimientoActivo = false;
        _animController.SetTrigger("magia_0");

        Magia0Paso1();
        Magia0Paso2();

    }//_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-


    //  Paso 1;
    private void Magia0Paso1()
    {

        if (_globalBattleManager == null)
        {
            _globalBattleManager = GlobalBattleManager._instanceRef;
        }

        //  Posición default; la utilizaremos si no hay ningun enemigo en la escena; la posicon de la magia correspondera 
        //  a la cara del jugador
        Vector3 posicionObjetivo = new Vector3(_playerTransform.localPosition.x, _playerTransform.localPosition.y + 3f, _playerTransform.localPosition.z);
        //  Posición en la que se quedara si asignamos un enemigo la magia se inicia en la posición del JUGADOR UNITY LOCAL SPACE

        //  POSICION OBJETIVO = POSICION DEL ENEMIGO
        //  Vemos el enemigo al que apuntaba el jugador
        if (_globalBattleManager.GetEnemigoActual() != null)
        {
            Transform transformEnemigoActual = _globalBattleManager.GetEnemigoActual().GetComponent<Transform>();
            //  Vemos la distancia
            if (Vector3.Distance(transformEnemigoActual.position, _playerTransform.position) <= _userManager.DistanciaDeAtaque)
            {

                float damage = 0;
                //  Si tenemos nivel en la magia; multiplicamos la magia por el nivel; habra un multiplicador por cada nivel de la magia
                if (_userManager.NivelMagia0 != 0)
                {
                    //  Eliminamos los dos ultimos numeros es decir, del 115 quedara 1,15
                    float bonusDeNivel = (float)_userManager.NivelMagia0 / 100;
                    //  El multiplicador corresponde a un slot y en este caso es de 2
                    bonusDeNivel = bonusDeNivel * 2;
                    //  Lo multiplicamos por el daño de slot
                    damage = (_userManager.DamageSlot0) * bonusDeNivel;
                    //  (115/100 * 2) * 100 = 2,3 * damage
                }
                //  DAÑO DE SLOT0
                damage = damage + _userManager.DamageSlot0;
                SetDamageAEnemigo(_globalBattleManager.GetEnemigoActual(), damage, _userManager.Elemento, _userManager.ProbabiCritico, _userManager.DamageCritico);
                _globalBattleManager.AnimacionTakeDamageAEnemigo();


                posicionObjetivo = transformEnemigoActual.position;
            }
        }

        //  UNITY GLOBAL SPACE
        GameObject nuevoMisil = Instantiate(_magia_0_misilPrefab, posicionObjetivo, _playerTransform.rotation);
        Destroy(nuevoMisil, 3.0f);

    }

    //  Paso dos;
    private void Magia0Paso2()
    {
        _playerController._seEstaEjecutandoMagia = false;
        _playerController._movimientoActivo = true;
    }




    //      _-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-     Comportamiento magia 1      _-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-_-
    public override void Magia1()
    {
        _playerController._movimientoActivo = false;
        _animController.SetTrigger("magia_0");

        Magia1Paso1();
        Magia1Paso2();
    }

    //  paso 1;
    private void Magia1Paso1()
    {
        Vector3 posicionObjetivo = new Vector3(_playerTransform.localPosition.x, _playerTransform.localPosition.y + 1.0f, _playerTransform.localPosition.z);
        GameObject nuevoMisil = Instantiate(_magia_1_misilPrefab, posicionObjetivo, _playerTransform.rotation);
        Destroy(nuevoMisil, 3.0f);
    }

    //  paso 2
    private void Magia1Paso2()
    {
        if (_globalBattleManager == null)
        {
            _globalBattleManager = GlobalBattleManager._instanceRef;
        }

        //  POSICION OBJETIVO = POSICION DEL ENEMIGO
        //  Vemos el enemigo al que apuntaba el jugador
        if (_globalBattleManager.GetEnemigoActual() != null)
        {
            Transform transformEnemigoActual = _globalBattleManager.GetEnemigoActual().GetComponent<Transform>();
            //  Vemos la distancia
            if (Vector3.Distance(transformEnemigoActual.position, _playerTransform.position) <= 10.0f)
            {

                float damage = 0;
                //  Si tenemos nivel en la magia; multiplicamos la magia por el nivel; habra un multiplicador por cada nivel de la magia
                if (_userManager.NivelMagia1 != 0)
                {
                    //  Eliminamos los dos ultimos numeros es decir, del 115 quedara 1,15
                    float bonusDeNivel = (float)_userManager.NivelMagia1 / 100;
                    //  El multiplicador corresponde a un slot y en este caso es de 2
                    bonusDeNivel = bonusDeNivel * 2;
                    //  Lo multiplicamos por el daño de slot
                    damage = (_userManager.DamageSlot1) * bonusDeNivel;
                    //  (115/100 * 2) * 100 = 2,3 * damage
                }
                //  DAÑO DE SLOT1
                damage = damage + _userManager.DamageSlot1;
                SetDamageAEnemigo(_globalBattleManager.GetEnemigoActual(), damage, _userManager.Elemento, _userManager.ProbabiCritico, _userManager.DamageCritico);
                _globalBattleManager.AnimacionTakeDamageAEnemigo();

                //  ROBO DE VIDA
                float roboDeVida = damage * 0.25f;
                _playerController.ActualizarVida(roboDeVida);
                FloatingTextController.CreateFloatingTextVida(roboDeVida, transform);

            }
        }



        _playerController._seEstaEjecutandoMagia = false;
        _playerController._movimientoActivo = true;
    }






    public void SonidosPisadas()
    {
        //  Numeor de 0 a 1
        int aleatorio = Random.Range(0, 2);
        switch(aleatorio)
        {
            case 0:
                _audioPisada0.Play();
                break;
            case 1:
                _audioPisada1.Play();
                break;
            default:
                break;
        }
    }


    public override void SonidoMuerto()
    {
        _soundController.PlayPlayerMuerto();
    }
}
