/*
 * Keeps the state of one level run in a persistent singleton: keys, coins, level experience, found
 * items, enemy and chest counts, medal availability and whether a checkpoint continue was used.
 * Each scene's copy runs Awake, which resets the surviving instance. For numeric level scenes and
 * the tutorial it also starts a new run and reports mission start to analytics. During play other
 * code feeds it through the key, coin and item members. NivelCompletado then compares this run's
 * medals with the saved level, awards player and hero experience, moves coins and items to the
 * stored inventory and saves; the class also owns time scale, camera shake, panel and prefab
 * creation and scene loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protipo;
using DeltaDNA;

public class GameController : MonoBehaviour {
    /// <summary>
    /// Other scripts read this every frame; for example, the direction arrow hides itself while the
    /// value is FINALNIVEL.
    /// </summary>
    public ESTADO_DE_JUEGO _estadoDeJuego;
    /// <summary>
    /// Backing field of Pausar; set it through the property so that Time.timeScale follows.
    /// </summary>
    private bool _paused = false;
    
    [HideInInspector]
    public static GameController _instanceRef;
  
    public SceneManagerCustom _sceneManager;
    public GameObject _prafabCajaItems;
    public GameObject _prafabLlaveFinal;
     
    [HideInInspector]
    public SoundController _soundController;
    [HideInInspector]
    private int _llaveChica = 0;
    public bool _llaveGrande = false;

    [HideInInspector]
    public bool _pergaminoconseguido=false;
    public int _coins = 0;
    public int _experienciaDeNivel = 0;
    /// <summary>
    /// Checked against zero at level end: zero or less earns the enemies medal.
    /// </summary>
    public int _numeroDeEnemigosEnNivel = 0;
    public int _numeroDeEnemigosEnNivelInicial = 0;
    public int _numeroDeCofresEnNivel = 0;
    /// <summary>
    /// Drives the chest medal in ComprobarEstrellas and is passed to AddEstrellasANivel when the
    /// level is saved.
    /// </summary>
    public bool _cofreUnicoCogido = false;
    public UserManager.TIPOS_DE_MAGIA _slot0 = UserManager.TIPOS_DE_MAGIA.TIPO0;
    public UserManager.TIPOS_DE_MAGIA _slot1 = UserManager.TIPOS_DE_MAGIA.TIPO1;
    public UIControllerNivel _uiControllerNivel;
    private DatosController _datosController;

    public GameObject _panelPremioPrefab;

    [HideInInspector]
    public bool _muertePorTrampa = false;

    /// <summary>
    /// These counts are reset on every level start and every checkpoint continue; in this class
    /// only the available count is computed, from the keys present in the scene.
    /// </summary>
    public int _numLlavesPlateadasDisponibles = 0;
    public int _numLlavesPlateadasConseguidas = 0;
    public int _numLlavesPlateadasUsadas = 0;


    /// <summary>
    /// Items found during the run, which reach the saved inventory only when NivelCompletado runs;
    /// ReiniciarParametros empties the list on every scene's Awake.
    /// </summary>
    private List<Item> _itemsDeNivel = new List<Item>();
    private CameraController _cameraController;

    /// <summary>
    /// Gets a fresh value from Funciones.GeneradorUUID on every level start and every checkpoint
    /// continue.
    /// </summary>
    public string _identificadorUUID = string.Empty;

    /// <summary>
    /// Only ParametrosInicialesDeComienzoDePartida sets these in this class, at each run: true when
    /// the saved level still lacks that medal.
    /// </summary>
    public bool _disponibleMedallaCofre=false;
    public bool _disponibleMedallaTerminado = false;
    public bool _disponibleMedallaEnemigo = false;
    public GameObject _panelElementosPrefab;
    public GameObject _panelConfirmacionCompra;
    /// <summary>
    /// Awake resets this to false on a fresh level scene, and a checkpoint continue sets it true. A
    /// reload without a checkpoint goes through Awake and so clears it again.
    /// </summary>
    public bool _seHaUsadoUnContinue=false;

    /// <summary>
    /// Setting true puts Time.timeScale at 0, which stops scaled time, physics steps and
    /// WaitForSeconds. Setting false restores 1, not any slow-motion scale set by ReducirDeltaTime.
    /// </summary>
    public bool Pausar    {
        get { return _paused; }
        set {
            _paused = value;
            if (_paused)
            {
                Time.timeScale = 0f;
            }
            else
            {
                Time.timeScale = 1.0f;
            }
        }
    }

    /// <summary>
    /// Any value at or below zero is stored as 0; for example, subtracting one with no keys leaves
    /// 0. Every set fires the small-key UI event, even when the value is unchanged.
    /// </summary>
    public int LlaveChica
    {
        get { return _llaveChica; }
        set
        {
            _llaveChica = value;
            if (_llaveChica <= 0)
            {
                _llaveChica = 0;
            }
            EventManagerCustom.UIActualizarLlaveChicaMethod();
        }
    }

    /// <summary>
    /// Every set fires the big-key UI event; ReiniciarParametros clears the field directly, without
    /// the event.
    /// </summary>
    public bool LlaveGrande
    {
        get { return _llaveGrande; }
        set {
            _llaveGrande = value;
            EventManagerCustom.UIActualizarLlaveGrandeMethod(); }
    }

    [HideInInspector]
    public int CajaItemsNum
    {
        get { return _itemsDeNivel.Count; }

    }

    /// <summary>
    /// The setter raises the coin UI event; NivelCompletado adds _coins to the stored inventory.
    /// </summary>
    public int CoinsNivel
    {
        get { return _coins; }
        set { _coins = value;
            EventManagerCustom.UIActualizarCoinNivelMethod();
        }
    }

    public int ExperienciaDeNivel
    {
        get { return _experienciaDeNivel; }
        set {
            _experienciaDeNivel += value;
        }
    }

    /// <summary>
    /// Runs for every scene that contains a GameController. After a duplicate destroys itself, the
    /// rest of Awake still runs, so the lines below act on the persistent _instanceRef each time a
    /// scene loads.
    /// </summary>
    void Awake() {
    //if singleton
        if (_instanceRef == null)
        {
        //instanciar esta referencia
            _instanceRef = this;
            // Moving the object to DontDestroyOnLoad is what lets run data carry into later
            // scenes; Init runs only here, once.
            DontDestroyOnLoad(gameObject);
            Init();
            SetFrameRate(60);
        }
        else
        {
        //si no es singleton, matar la instancia
            DestroyImmediate(this.gameObject);
        }

        // Runs for the first scene and for every later one, clearing the per-run fields and
        // unpausing.
        _instanceRef.ReiniciarParametros();

      
        // A player is created only when the scene has no object named "Player"; InstanciarPlayer
        // gives the new object that exact name.
        if (!GameObject.Find("Player"))
        {
            InstanciarPlayer();
        }

      

        // A scene name that parses as an integer, such as "3", or the tutorial name counts as a
        // level and starts a new run. "MenuPrincipal" fails the parse and sets the menu state,
        // replacing the PLAYNIVEL set by ReiniciarParametros.
        string escenaActual = SceneManagerCustom.GetNombreEscenaActualSTATIC();
        int numero = 0;
        bool esNumero= int.TryParse(escenaActual, out numero);
        if (esNumero || escenaActual == "1_tutorial"){
            _instanceRef._seHaUsadoUnContinue = false;
            _instanceRef.ParametrosInicialesDeComienzoDePartida();
            AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
            AnaliticsController._instanceRef.MissionStarted();
        }
        else{
            _instanceRef._estadoDeJuego = ESTADO_DE_JUEGO.MENUPRINCIPAL ;
        }
    }

    /// <summary>
    /// Finds the sound controller among this object's children and the scene manager on the object
    /// itself; CargarEscena later uses _soundController directly.
    /// </summary>
    void Init(){
        _soundController = gameObject.GetComponentInChildren<SoundController>();
        _sceneManager = gameObject.GetComponent<SceneManagerCustom>();
        _datosController = DatosController._instanceRef;
        _slot0 = UserManager.TIPOS_DE_MAGIA.TIPO0;
        _slot1 = UserManager.TIPOS_DE_MAGIA.TIPO1;
    }

    /// <summary>
    /// Escape quits only when running in the Windows editor; no other platform reacts here.
    /// </summary>
    private void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// Clears everything tied to one attempt, but not the silver key counts, medal availability or
    /// the continue flag, which ParametrosInicialesDeComienzoDePartida and Awake handle. It writes
    /// the fields directly, so none of the key or coin UI events fire.
    /// </summary>
    public void ReiniciarParametros()
    {
        SoundController._instanceRef.ModoPausa(false);

        _itemsDeNivel.Clear();
        _itemsDeNivel = new List<Item>();
        _estadoDeJuego = ESTADO_DE_JUEGO.PLAYNIVEL;
        _coins= 0;
        _experienciaDeNivel= 0;
        _cofreUnicoCogido = false;
        _llaveChica = 0;
        _llaveGrande = false;
        _muertePorTrampa = false;
        _pergaminoconseguido = false;

        // Goes through Pausar, so Time.timeScale returns to 1 even if the previous scene ended
        // paused or in slow motion.
        _instanceRef.Pausar=false;
    }
    /// <summary>
    /// Called at a fresh level start and at each checkpoint continue. The scene's objects must
    /// already exist, because it finds the camera controller and counts keys from them.
    /// </summary>
    private void ParametrosInicialesDeComienzoDePartida()
    {
        SoundController._instanceRef.ModoPausa(false);
        // Camarashake uses this reference, so a level start must happen before any shake.
        _cameraController = GameObject.FindObjectOfType<CameraController>();

        _identificadorUUID = Funciones.GeneradorUUID();
       
        _numLlavesPlateadasDisponibles = 0;
        _numLlavesPlateadasConseguidas = 0;
        _numLlavesPlateadasUsadas = 0;

        // Each medal still missing from the saved level becomes available for this run; a medal
        // already earned is not.
        _disponibleMedallaCofre = _disponibleMedallaTerminado = _disponibleMedallaEnemigo = false;
        if (DatosController._instanceRef.GetNivel(SceneManagerCustom.GetNombreEscenaActualSTATIC()).CofreUnicoAbierto==false)
        {
            _disponibleMedallaCofre = true;
        }
        if (DatosController._instanceRef.GetNivel(SceneManagerCustom.GetNombreEscenaActualSTATIC()).Terminado == false)
        {
            _disponibleMedallaTerminado = true;
        }
        if (DatosController._instanceRef.GetNivel(SceneManagerCustom.GetNombreEscenaActualSTATIC()).TodosEnemigosEliminados == false)
        {
            _disponibleMedallaEnemigo = true;
        }

        // Counts small keys by object name; for example, objects named "llave_chica" and
        // "llave_chica (1)" give 2, and llave objects with other names are ignored.
        llave[] llaves = Object.FindObjectsOfType<llave>();
        _instanceRef._numLlavesPlateadasDisponibles = 0;
        foreach (llave llaveEnEscena in llaves)
        {
            if (llaveEnEscena.gameObject.name.Contains("llave_chica"))
            {
                _instanceRef._numLlavesPlateadasDisponibles += 1;
            }
        }

        // Potion usage counts restart with each attempt, including after a continue.
        UserManager._instance._numeroDePocionVidaUsadas = 0;
        UserManager._instance._numeroDePocionManaUsadas = 0;
        _muertePorTrampa = false;

    }

    /// <summary>
    /// Non-gameplay scenes get no player. Everywhere else the hero prefab path comes from
    /// DatosController, and Resources.Load must find it.
    /// </summary>
    public void InstanciarPlayer()
    {
        string sceneActual = SceneManagerCustom.GetNombreEscenaActualSTATIC();

        if (sceneActual != "inicio_splash_screen" &&
            sceneActual != "inicio_vacio" &&
            sceneActual != "MenuPrincipal" &&
             sceneActual != "splash_screen")
        {

            string prefabPath = DatosController._instanceRef.GetRutaHeroePrefab();
           
            GameObject player = (GameObject)Instantiate(Resources.Load(prefabPath));
            player.name = "Player";
            // The player always spawns at world position (0, 1, 0), whatever the scene layout.
            Vector3 position = new Vector3(0, 1f, 0);

            player.transform.position = position;
        }
       
         
    }

    void SetFrameRate(int rate)
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Turning movement off also resets the player's route, so a path in progress is dropped rather
    /// than resumed.
    /// </summary>
    public void ActivarMovimientoHeroe(bool activar)
    {
        if (activar)
        {
            PlayerController._instance._movimientoActivo = true;
        }
        else
        {
            PlayerController._instance._movimientoActivo = false;
            PlayerController._instance.ResetearRutaPlayer();
        }
    }

    /// <summary>
    /// The panel goes on the canvas tagged CanvasPrincipalMenu when one exists, otherwise on the
    /// gameplay canvas; if neither exists the factory receives null.
    /// </summary>
    public void CrearPanelElementosInformativos()
    {
        GameObject canvasPadre = null;
        if (GameObject.FindWithTag("CanvasPrincipalMenu") != null)
        {
            canvasPadre = GameObject.FindWithTag("CanvasPrincipalMenu");
        }
        else
        {
            canvasPadre = GameObject.FindWithTag("CanvasGameplay");
        }

        PanelElementos.FactoryCrearPanel(_panelElementosPrefab, canvasPadre);
    }

    /// <summary>
    /// Uses the same canvas choice as CrearPanelElementosInformativos and passes all purchase
    /// details to the panel unchanged.
    /// </summary>
    public void CrearPanelConfirmacionCompra(string textoTituloItem, Sprite spriteDelItem, string cantidadItems,string precio,string moneda,string idCompra)
    {
        GameObject canvasPadre = null;
        if (GameObject.FindWithTag("CanvasPrincipalMenu") != null)
        {
            canvasPadre = GameObject.FindWithTag("CanvasPrincipalMenu");
        }
        else
        {
            canvasPadre = GameObject.FindWithTag("CanvasGameplay");
        }

        PanelConfirmacionCompra.FactoryCrearPanel(_panelConfirmacionCompra, canvasPadre, textoTituloItem, spriteDelItem, cantidadItems,precio,moneda,idCompra);
    }
    /// <summary>
    /// Spawns the item box with chance probabilidad. Random.Range(0f, 1f) can return either end, so
    /// 1 always spawns, 0.25 spawns about a quarter of the time, and 0 spawns only on an exact 0
    /// draw.
    /// </summary>
    public void CrearCajaItem(Vector3 posicion, float probabilidad)
    {
        float rand = UnityEngine.Random.Range(0f, 1f);

        if (rand <= probabilidad)
        {
            GameObject cajaItem = Instantiate(_prafabCajaItems, posicion, Quaternion.identity);
            
        }

    }

    /// <summary>
    /// The final key is spawned rotated 90 degrees around the z axis.
    /// </summary>
    public void CrearLlaveFinal(Vector3 posicion)
    {
        Instantiate(_prafabLlaveFinal, posicion, Quaternion.Euler(0, 0, 90)) ;
    }

    public void CrearPrefab(GameObject prefab, Vector3 posicion)
    {
        GameObject objeto= Instantiate(prefab, posicion, Quaternion.identity);
    }
    /// <summary>
    /// The object is parented first and then given posicion as a local position, so posicion is
    /// relative to padre, not to world space.
    /// </summary>
    public void InstanciarPrefab(GameObject prefab, Vector3 posicion,GameObject padre)
    {
        GameObject objeto=Instantiate(prefab, Vector3.zero, Quaternion.identity, padre.transform);
        objeto.transform.localPosition = posicion;

    }

    public GameObject CrearPanelPremio(List<PanelPremio.Par_Sprite_Texto> listaPar, List<Runa> runas)
    {
        return PanelPremio.FactoryCrearPanel(_panelPremioPrefab, listaPar, runas);

    }

    /// <summary>
    /// References 600 and 601 go into the saved inventory at once, one unit each, and raise
    /// UIActualizarHUDPocionesMethod. Any other item waits in _itemsDeNivel until the level is
    /// completed.
    /// </summary>
    public void AddItemAItemsDeNivel(Item item)
    {
        if (item._referencia() == 600){
            _datosController.AddItemsAlInventarioYCantidad(item,1);
            EventManagerCustom.UIActualizarHUDPocionesMethod();
        }
        else if(item._referencia()== 601){
            _datosController.AddItemsAlInventarioYCantidad(item, 1);
            EventManagerCustom.UIActualizarHUDPocionesMethod();
        }
        else{
            _itemsDeNivel.Add(item);
            EventManagerCustom.UIActualizarCajaItemMethod();
        }
    }

    /// <summary>
    /// Sets the play state first, then finds the player by name, so the object must still be called
    /// "Player".
    /// </summary>
    public void ContinuarEnCheckpoint()
    {
        _estadoDeJuego = GameController.ESTADO_DE_JUEGO.PLAYNIVEL;
        PlayerController playerController = GameObject.Find("Player").GetComponent<PlayerController>();

        // With a checkpoint the run continues in place: the player moves to it, the continue is
        // recorded, and the start parameters are redone (new UUID, silver key counts, potion use
        // counts). Mission start is reported again, while coins, keys and items gathered so far
        // stay as they are.
        if (CheckPoint._checkpointActual != null){
            playerController.ContinuarEnCheckpoint(CheckPoint._checkpointActual.transform);
            _seHaUsadoUnContinue = true;
            ParametrosInicialesDeComienzoDePartida();
            AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
            AnaliticsController._instanceRef.MissionStarted();
        }
        else{
            // Without a checkpoint the whole scene reloads, and its Awake clears the run,
            // including the continue flag.
            _instanceRef.CargarEscena(SceneManagerCustom.GetNombreEscenaActualSTATIC());
        }
    }

    /// <summary>
    /// Order matters here. Saved medals, inventory coins and the hero level are all read before
    /// anything is saved, so the end panel can show before-and-after values. Only afterwards are
    /// coins, items, medals and hero experience stored and written with SaveDatosDeUsuario.
    /// </summary>
    public void NivelCompletado()
    {
        bool[] estrellasDeAhora = new bool[3];
        Nivel nivel=null;
        // The tutorial scene's data is read and saved under level "1".
        if (SceneManagerCustom.GetNombreEscenaActualSTATIC() == "1_tutorial"){
        //el tutorial se llama 1
            nivel = DatosController._instanceRef.GetNivel("1");
        }
        else{
            nivel = DatosController._instanceRef.GetNivel(SceneManagerCustom.GetNombreEscenaActualSTATIC());
        }
        estrellasDeAhora[0] = nivel.Terminado;
        estrellasDeAhora[1] = nivel.CofreUnicoAbierto;
        estrellasDeAhora[2] = nivel.TodosEnemigosEliminados;

        // For example, a level finished before, with the chest taken for the first time now, gives
        // saved {true, false, false} and this run {true, true, false}, which earns 50 + 200 player
        // experience.
        bool[] estrellasDeEstaPartida = ComprobarEstrellas();

        ExperienciaDeJugador(estrellasDeAhora, estrellasDeEstaPartida);
       

        int coinsDeEstaPartidaDeNivel = CoinsNivel;
        int coinsDeAhora = DatosController._instanceRef.GetCoinsInventatio();

        AnaliticaMisionCompletada(estrellasDeEstaPartida,coinsDeEstaPartidaDeNivel);

        string heroe = DatosController._instanceRef.HeroeAJugar;

        HeroeParametros heroeParametros = DatosController._instanceRef.GetParametroDeHeroe(heroe);
        int nivelActualDelHeroe = heroeParametros._nivelHeroe;


        // Called after the current hero level was read, so nivelActualDelHeroe holds the level
        // from before this run's experience.
        IntAndFloat intAndFloat= DatosController._instanceRef.ActualizarNivelHeroe(ExperienciaDeNivel, heroe);
        float porcentajeExperienciaActual = DatosController._instanceRef.GetPorcentajeExperienciaActual(heroe);
      
        // The panel receives both medal arrays, this run's coins, and the inventory coins as they
        // were before this run's coins are added.
        UIControllerNivel._instanceRef.MostrarPanelFinalNivelCompletado(SceneManagerCustom.GetNombreEscenaActualSTATIC(), ExperienciaDeNivel, estrellasDeEstaPartida, estrellasDeAhora, intAndFloat, porcentajeExperienciaActual, nivelActualDelHeroe,coinsDeEstaPartidaDeNivel, coinsDeAhora,heroeParametros, _itemsDeNivel, _pergaminoconseguido);

        // From here on saved data changes; the panel above already has its values.
        DatosController._instanceRef.SumarCoinsACoinsInventario(_coins);
        if (_itemsDeNivel.Count > 0)DatosController._instanceRef.AddListaDeItemsAlInventario(_itemsDeNivel);

        if (SceneManagerCustom.GetNombreEscenaActualSTATIC() == "1_tutorial"){
            //el tutorial se llama 1
            DatosController._instanceRef.AddEstrellasANivel("1", true, _cofreUnicoCogido, _numeroDeEnemigosEnNivel <= 0);
            DatosController._instanceRef.DesbloquearSiguienteNivel("1");
        }
        else{
            DatosController._instanceRef.AddEstrellasANivel(SceneManagerCustom.GetNombreEscenaActualSTATIC(), true, _cofreUnicoCogido, _numeroDeEnemigosEnNivel <= 0);
            DatosController._instanceRef.DesbloquearSiguienteNivel(SceneManagerCustom.GetNombreEscenaActualSTATIC());
        }

        DatosController._instanceRef._datosDeUsuario.ActualizarNivelYExperienciaDeHeroe(ExperienciaDeNivel, heroe);

        DatosController._instanceRef.SaveDatosDeUsuario();


        //para la mision diaria
        MisionManager.GetInstanceCustom().ComprobarDatosParaAnaliticas(AnaliticsPack.SCREEN_TYPE.game);
    }



    /// <summary>
    /// Receives this run's medals. The golden key flag is always reported true, since this runs
    /// only on completion.
    /// </summary>
    private void AnaliticaMisionCompletada(bool[] estrellasDeEstaPartida,int coinsDeNivel)
    {
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._analiticsPack.missionMedalUnlockedComplete = estrellasDeEstaPartida[0];
        AnaliticsController._analiticsPack.missionMedalUnlockedChest= estrellasDeEstaPartida[1];
        AnaliticsController._analiticsPack.missionMedalUnlockedEnemies= estrellasDeEstaPartida[2];
        AnaliticsController._analiticsPack.missionGoldenKeyObtained=true;
        Product product = AnaliticsController.GetProduct(_itemsDeNivel, coinsDeNivel, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);

        AnaliticsController._instanceRef.MissionCompleted(product);
    }
    /// <summary>
    /// A level finished before gives 50 player experience, and a first finish gives two grants of
    /// 200. The chest and enemies medals each add 200 only when they are missing from saved data
    /// and earned in this run, so a first finish with all three medals gives 800.
    /// </summary>
    private void ExperienciaDeJugador( bool[] estrellasEnMemoria, bool[] medallasDeEstaPartida)
    {
        DatosController datosController = DatosController._instanceRef;

        if (estrellasEnMemoria[0])
        {
            datosController._datosDeUsuario.SumarExperienciaDeJugador(50);
        }
        else
        {
            //si es la primera vuelta
            datosController._datosDeUsuario.SumarExperienciaDeJugador(200);
            datosController._datosDeUsuario.SumarExperienciaDeJugador(200);
        }


        if (estrellasEnMemoria[1] == false && medallasDeEstaPartida[1] == true)
            datosController._datosDeUsuario.SumarExperienciaDeJugador(200);

        if (estrellasEnMemoria[2] == false && medallasDeEstaPartida[2] == true)
            datosController._datosDeUsuario.SumarExperienciaDeJugador(200);
    }

    /// <summary>
    /// Index 0 is always true, since this runs only from NivelCompletado. Index 1 is the chest and
    /// index 2 the enemies; for example, two enemies left gives false at index 2.
    /// </summary>
    private bool[] ComprobarEstrellas()   {
        bool[] estrellasDeEstaPartida = new bool[3];
        estrellasDeEstaPartida[0] = true;
        estrellasDeEstaPartida[1] = false;
        estrellasDeEstaPartida[2] = false;

        //Cofre
        if (_cofreUnicoCogido){
            estrellasDeEstaPartida[1] = true;
        }

        //enemigos eliminados
        if (_numeroDeEnemigosEnNivel <= 0){
            estrellasDeEstaPartida[2] = true;
        }

        return estrellasDeEstaPartida;
    }

    /// <summary>
    /// Slow motion: WaitForSeconds counts scaled time, so escala 0.5 with duracion 1 lasts about 2
    /// real seconds before the scale returns to 1.
    /// </summary>
    public void ReducirDeltaTime(float escala, float duracion)
    {
        StartCoroutine(ReducirDeltaTimeCorrutina(escala, duracion));

    }
    IEnumerator ReducirDeltaTimeCorrutina(float escala, float duracion)
    {
        Time.timeScale = escala;
        yield return new WaitForSeconds(duracion);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Writes the shake values straight into the camera controller found at level start; decrease
    /// defaults to 1.
    /// </summary>
    public void Camarashake(float aumento, float tiempo,float decrease=1)
    {
        _cameraController.shakeAmount = aumento;
        _cameraController.decreaseFactor = decrease;
        _cameraController.shakeDuration = tiempo;
    }

    /// <summary>
    /// Stops the background music before the load starts.
    /// </summary>
    public void CargarEscena(string escena)
    {
        _soundController.DetenerBackground();
        SceneManagerCustom.LoadLevel(escena);
    }


    /// <summary>
    /// Reports game end through the analytics controller held by DatosController.
    /// </summary>
    private void OnApplicationQuit()
    {
        _datosController._analiticasController.GameEnded();
    }

    /// <summary>
    /// Acts only when the app goes to the background. It saves and uploads DDNA events, but only
    /// once both tutorial flags are set, so nothing is saved here while those tutorials are
    /// unfinished.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus){
            DatosDeUsuario datosDeUsuario=DatosController._instanceRef._datosDeUsuario;
            if (datosDeUsuario._tutorialNivel1 == true && datosDeUsuario._tutorialGatchaDesbloquearHeroeTomoExp==true){
                DatosController._instanceRef.SaveDatosDeUsuario();
                Singleton<DDNA>.Instance.Upload();
            }
        }
    }

    /// <summary>
    /// The last destination becomes the next origin: calling with A and then B reports main to A,
    /// and then A to B.
    /// </summary>
    private AnaliticsPack.SCREEN_TYPE _screenOrigen = AnaliticsPack.SCREEN_TYPE.main;
    private AnaliticsPack.SCREEN_TYPE _screenDestino = AnaliticsPack.SCREEN_TYPE.main;
    public void AnaliticasScreenChange(AnaliticsPack.SCREEN_TYPE destino)
    {
        _screenOrigen = _screenDestino;
        _screenDestino = destino;
        AnaliticsController._analiticsPack.commonScreen = _screenOrigen.ToString();
        AnaliticsController._analiticsPack.screenChangeNextScreen = _screenDestino.ToString();
        AnaliticsController._instanceRef.ScreenChange();
    }

    /// <summary>
    /// Awake sets MENUPRINCIPAL for non-level scenes, ReiniciarParametros sets PLAYNIVEL, and
    /// ContinuarEnCheckpoint sets PLAYNIVEL again.
    /// </summary>
    public enum ESTADO_DE_JUEGO{
        PLAYNIVEL,
        PAUSE,
        GAMEOVER,
        FINALNIVEL,
        MENUPRINCIPAL
    }

}
