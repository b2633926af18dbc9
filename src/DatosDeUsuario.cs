/*
 * Holds one player's saved profile in a single serializable object that GetInstanceCustom creates
 * on first use and shares through the static _instance. The profile covers counters, currency,
 * heroes, 31 levels, inventory, three rune-crafting slots, timers and tutorial flags. The
 * constructor builds a new profile: field initializers run first, so the lists, slots and empty
 * timer strings exist before Init fills the rosters, sets the starting currency and arms the
 * timers. Game code changes the data through properties and helpers, and some of them also signal
 * the UI or analytics. Guardado turns every serialized field into JSON and saves it, while each
 * timer is kept as an invariant-culture UTC date string that is compared with the current UTC time
 * whenever it is queried.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// JsonUtility writes public fields and private [SerializeField] fields of a [Serializable] class,
/// but not properties, so every saved value has to live in one of these backing fields.
/// </summary>
[System.Serializable]
public class DatosDeUsuario
{
    [SerializeField] int _numeroDeSesiones;//totemIAnaliticas
    [SerializeField] int _totalVideosVistosConExito;//totemIAnaliticas
    [SerializeField] int _Jugador_Exp;
    [SerializeField] int _Jugador_Nivel;
    [SerializeField] int _coins;
    [SerializeField] int _gemas;
    [SerializeField] string _ultimoHeroeElegido;
    /// <summary>
    /// Every inventory helper further down forwards to this object without a null check, so it must
    /// stay assigned; Init creates it for a new profile.
    /// </summary>
    [SerializeField] public InventarioUsuario _inventario;
    /// <summary>
    /// Holds at most one special mission. AddMisionEnCursoEspecial overwrites it, and a null value
    /// means no special mission is active.
    /// </summary>
    [SerializeField] public Mision _misionEnCursoEspecial;
    [SerializeField] public int _numeroDeMisionesCompletadas;
    [SerializeField] int _numeroDeCofresDeMisionAtrapados;
    [SerializeField] public bool _tutorialNivel1;
    [SerializeField] public bool _tutorialGatchaDesbloquearHeroeTomoExp;
    /// <summary>
    /// Index of the furthest first-time-user step reported so far, within the step list of the
    /// current control type. PasoFTUE only ever raises it.
    /// </summary>
    [SerializeField] int _tutorialFTUStep;
    /// <summary>
    /// Highest coin balance ever assigned through the Coins setter. Nothing here lowers it, and
    /// Init's direct write to _coins does not update it.
    /// </summary>
    [SerializeField] public int _numeMaximoDeCoinsConseguidos;

    /// <summary>
    /// Instancia unica de los datos del usuario
    /// </summary>
    static public DatosDeUsuario _instance = null;

    //Constructores------------------------------------------------------------------------

    public DatosDeUsuario()
    {
        _ultimoNivelDesbloqueado = 1;
        // The field initializers at the bottom of the class have already run at this point, so
        // _heroes is an empty list and the timer strings are string.Empty, which Init depends on.
        Init();
    }

    //Propiedades--------------------------------------------------------------------------
    public int NumeroDeSesiones
    {
        get { return _numeroDeSesiones; }
        set { _numeroDeSesiones = value; }
    }

    public int TotalVideosVistosConExito
    {
        get { return _totalVideosVistosConExito; }
        set { _totalVideosVistosConExito = value; }
    }

    public int Jugador_Exp
    {
        get { return _Jugador_Exp; }
        set { _Jugador_Exp = value; }
    }

    public int Jugador_Nivel
    {
        get { return _Jugador_Nivel; }
        // Every assignment sets the analytics screen to game and fires LevelUp, even when the
        // value is unchanged or lower. Because SumarExperienciaDeJugador assigns this property
        // only once per call, it reports a single event however many levels are gained.
        set 
        { 
            _Jugador_Nivel = value;
            //AnaliticsController
            AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
            AnaliticsController._instanceRef.LevelUp();
        }
    }
    

    public List<Nivel> Niveles
    {
        get { return _niveles; }
        set { _niveles = value; }
    }

    public List<HeroeParametros> Heroes
    {
        get { return _heroes; }
        set { _heroes = value; }
    }
    public int Coins
    {
        get { return _coins; }
        set
        {
            // The maximum only moves up. Example: with a maximum of 3000, setting 2800 leaves it
            // at 3000, and setting 3200 raises it to 3200.
            if(_numeMaximoDeCoinsConseguidos < value)
            {
                _numeMaximoDeCoinsConseguidos = value;
            }
            
            // The UI refresh event fires after the new balance is stored, on every assignment,
            // including spending and unchanged values.
            _coins = value;
            //llamar evento de actualizacion de coins
            EventManagerCustom.UIActualizarCoinsInventarioMethod();
        }
    }

    public int Gemas
    {
        get { return _gemas; }
        set 
        { 
            // Unlike Coins, gems keep no historical maximum, and every assignment raises the gem
            // UI refresh event.
            _gemas = value;
            EventManagerCustom.UIActualizarGemasInventarioMethod();
        }
    }
    
    public int UltimoNivelDesbloqueado
    {
        get { return _ultimoNivelDesbloqueado; }
        set { _ultimoNivelDesbloqueado = value; }
    }

    public string UltimoHeroeElegido
    {
        get { return _ultimoHeroeElegido; }
        set { _ultimoHeroeElegido = value; }
    }

    public InventarioUsuario Inventario
    {
        get { return _inventario; }
        set { _inventario = value; }
    }

    public int NumeroDeCofresDeMisionAtrapados
    {
        get { return _numeroDeCofresDeMisionAtrapados; }
        set 
        { 
            // Values of 20 or more are silently ignored and the old count stays. For example,
            // setting 19 stores 19, and setting 20 afterwards leaves it at 19. Values below zero
            // are not rejected.
            if(value < 20)
            {
                _numeroDeCofresDeMisionAtrapados = value;
            }
        }
    }
    


    //Metodos-------------------------------------------------------------------------------

    //Singleton por codigo, llamar a este metodo
    public static DatosDeUsuario GetInstanceCustom()
    {
        //Esta variable instance solo almacena la memoria de datos
        //desde donde se serializan los datos de usuario
        if(_instance == null)
        {
            // Built lazily on the first call. Because it is static, _instance is not part of the
            // JSON that Guardado writes.
            _instance = new DatosDeUsuario();
        }

        return _instance;
    }

    /// <summary>
    /// Los datos del nuevo perfil del jugador al registrarse por primera vez
    /// </summary>
    private void Init()
    {
        // The inventory is created before anything else, because the inventory helper methods
        // dereference it directly.
        _inventario = new InventarioUsuario();//inicializando inventario
        // Appends the six starting heroes to the _heroes list that the field initializer already
        // created.
        CargaPrimerHeroe();
        IniciarNivelesSoloPrimeroDesbloqueado();
        // Writing the backing fields directly skips the Coins and Gemas setters, so no UI events
        // fire and _numeMaximoDeCoinsConseguidos stays at its default until Coins is first set.
        _coins = 2500;
        _gemas = 150;

        // The field initializer sets this flag to true, and a new profile overrides it to false.
        // The other tutorial flags keep their initial values.
        _tutorialNivel2 = false;
        // On a new object the mission chest timer string is still empty, so the first mission
        // chest becomes due five minutes from now.
        SetPrimeraFechaDeCofreDeMision();
        // Each timer is armed only while its string is empty. On a fresh object the free gatcha
        // becomes available 60 minutes from now, and the video gatcha is available immediately
        // because of the 0-minute offset.
        if(_fechaSiguienteGatcha0 == string.Empty)
        {
            SetTiempoGatchaGratis(60);
        }

        if (_fechaSiguienteGatchaVideo == string.Empty)
        {
            SetTiempoGatchaVideo(0);
        }
    }

    
    /// <summary>
    /// Builds the same six-hero roster as CargaPrimerHeroe but unlocks the last five. The first
    /// hero's unlock flag is left as CargarDatosBasicosDeMemoria sets it.
    /// </summary>
    private void CrearHeroesParaDebuguear()
    {
        HeroeParametros helset = new HeroeParametros();
        helset.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Helset.ToString(), 0);
        _heroes.Add(helset);

        HeroeParametros eteria = new HeroeParametros();
        eteria.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Eteria.ToString(), 0);
        eteria._desbloqueado = true;
        _heroes.Add(eteria);

        HeroeParametros geris = new HeroeParametros();
        geris.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Geris.ToString(), 0);
        geris._desbloqueado = true;
        _heroes.Add(geris);

        HeroeParametros mondo = new HeroeParametros();
        mondo.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Mondo.ToString(), 0);
        mondo._desbloqueado = true;
        _heroes.Add(mondo);

        HeroeParametros venon = new HeroeParametros();
        venon.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Venon.ToString(), 0);
        venon._desbloqueado = true;
        _heroes.Add(venon);

        HeroeParametros teko = new HeroeParametros();
        teko.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Teko.ToString(), 0);
        teko._desbloqueado = true;
        _heroes.Add(teko);
    }

    /// <summary>
    /// Starting roster for a new profile. The first hero's unlock flag is left as the loader sets
    /// it, and the other five are explicitly locked. Each hero starts from the loader with a second
    /// argument of 0.
    /// </summary>
    private void CargaPrimerHeroe()
    {
        HeroeParametros helset = new HeroeParametros();
        helset.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Helset.ToString(), 0);
        _heroes.Add(helset);

        HeroeParametros eteria = new HeroeParametros();
        eteria.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Eteria.ToString(), 0);
        eteria._desbloqueado = false;
        _heroes.Add(eteria);

        HeroeParametros geris = new HeroeParametros();
        geris.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Geris.ToString(), 0);
        geris._desbloqueado = false;
        _heroes.Add(geris);

        HeroeParametros mondo = new HeroeParametros();
        mondo.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Mondo.ToString(), 0);
        mondo._desbloqueado = false;
        _heroes.Add(mondo);

        HeroeParametros venon = new HeroeParametros();
        venon.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Venon.ToString(), 0);
        venon._desbloqueado = false;
        _heroes.Add(venon);

        HeroeParametros teko = new HeroeParametros();
        teko.CargarDatosBasicosDeMemoria(Constantes.TIPO_HEROE.Teko.ToString(), 0);
        teko._desbloqueado = false;
        _heroes.Add(teko);
    }

    /// <summary>
    /// Replaces the level list with 31 entries named "1" through "31", of which only "1" is
    /// unlocked. Level lookups elsewhere match on these names as strings.
    /// </summary>
    private void IniciarNivelesSoloPrimeroDesbloqueado()
    {
        _niveles = new List<Nivel>();
        for (int i = 1; i <= 31; i++)
        {
            Nivel nuevo = new Nivel();
            if(i == 1)
            {
                nuevo.Desbloqueado = true;
            }
            nuevo.Nombre = i.ToString();
            _niveles.Add(nuevo);
        }
    }

    /// <summary>
    /// Same 31 names, all unlocked but none marked as finished.
    /// </summary>
    private void IniciarNiveles()
    {
        _niveles = new List<Nivel>();
        for (int i = 1; i <= 31; i++)
        {
            Nivel nuevo = new Nivel();
            nuevo.Desbloqueado = true;
            nuevo.Nombre = i.ToString();
            _niveles.Add(nuevo);
        }
    }

    /// <summary>
    /// Desbloquea todos los niveles para qa
    /// </summary>
    public void IniciarNivelesParaQA()
    {
        // All 31 levels are unlocked and marked finished, so GetNumeroDeNivelesCompletados returns
        // 31 and GetNumeroDeMundosCompletados returns 3.
        _niveles = new List<Nivel>();
        for (int i = 1; i <= 31; i++)
        {
            Nivel nuevo = new Nivel();
            nuevo.Desbloqueado = true;
            nuevo.Terminado = true;
            nuevo.Nombre = i.ToString();
            _niveles.Add(nuevo);
        }
    }

    public Nivel GetNivel(string name)
    {
        Nivel nivel = null;

        //Caso especialp para el nivel 1 tutorial
        if(name == "1_tutorial")
        {
            foreach (Nivel n in Niveles)
            {
                if (n.Nombre == "1")
                {
                    return n;
                }
            }
        }

        // Returns the first level whose name matches, or null if none does; callers that
        // dereference the result need an existing name.
        foreach (Nivel n in Niveles)
        {
            if(n.Nombre == name)
            {
                nivel = n;
                break;
            }
        }
        return nivel;
    }

    public bool ComprobarNivelDesbloqueado(string name)
    {
        bool desbloqueado = false;

        // Only the first level with a matching name is checked, and an unknown name gives false.
        foreach (Nivel n in Niveles)
        {
            if (n.Nombre == name)
            {
                if (n.Desbloqueado)
                {
                    desbloqueado = true;
                }
                else
                {
                    desbloqueado = false;
                }
                break;
            }
        }
        return desbloqueado;
    }

    public void DesbloquearSiguienteNivel(string nivelAnterior)
    {
        // Progress only advances when the level just finished is the furthest one unlocked.
        // Example: with UltimoNivelDesbloqueado at 5, finishing "5" unlocks "6" and stores 6,
        // while replaying "3" changes nothing. Finishing "31" finds no "32", so the counter stays
        // at 31.
        int nivelAct = Constantes.StringAInt(nivelAnterior);
        if (nivelAct == UltimoNivelDesbloqueado)
        {
            nivelAct++;
            string siguienteNivel = nivelAct.ToString();
            foreach (Nivel n in Niveles)
            {
                if (n.Nombre == siguienteNivel)
                {
                    n.Desbloqueado = true;
                    UltimoNivelDesbloqueado = nivelAct;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each of the three star flags is sticky: once true, a later run that passes false does not
    /// clear it. Only the first level with a matching name is updated, and an unknown name does
    /// nothing.
    /// </summary>
    public void AddEstrellasANivel(string name, bool terminado, bool cofreUnicoAbierto, bool todosEnemigos)
    {
        foreach (Nivel n in Niveles)
        {
            if (n.Nombre == name)
            {
                if(!n.Terminado)
                {
                    n.Terminado = terminado;
                }

                if (!n.CofreUnicoAbierto)
                {
                    n.CofreUnicoAbierto = cofreUnicoAbierto;
                }

                if (!n.TodosEnemigosEliminados)
                {
                    n.TodosEnemigosEliminados = todosEnemigos;
                }

                break;
            }
        }
    }

    public int GetNumeroDeNivelesCompletados()
    {
        int valor = 0;

        // Counts every level whose Terminado flag is true, whatever its unlock state.
        List<Nivel> niveles = Niveles.FindAll(x =>
        {
            return x.Terminado.Equals(true);
        });

        valor = niveles.Count;

        return valor;
    }

    /// <summary>
    /// Mundos son 3
    /// </summary>
    public int GetNumeroDeMundosCompletados()
    {
        // A world counts as completed when its final level is finished, and those levels are named
        // "10", "20" and "30". Each is fetched through GetNivel, so all three must exist in the
        // list.
        int totalMundos = 3;
        int valor = 0;

        for (int i = 1; i <= totalMundos; i++)
        {
            string nombreDelMundo = (i * 10).ToString();

            if(GetNivel(nombreDelMundo).Terminado)
            {
                valor ++;
            } 
        }

        return valor;
    }

    public HeroeParametros GetParametroDeHeroe(string heroe)
    {
        // Returns the first hero whose _nombre matches, or null. The experience methods below use
        // the result directly, so the name they receive must exist.
        HeroeParametros hp = null;

        foreach (HeroeParametros h in Heroes)
        {
            if(h._nombre == heroe)
            {
                hp = h;
                break;
            }
        }

        return hp;
    }

    public bool HeroeDesbloqueado(string nombreHeroe)
    {
        bool desbloqueado = false;

        // Scans the whole list without stopping at the first match, so the result is true if any
        // entry with that name is unlocked.
        foreach (HeroeParametros h in Heroes)
        {
            if (h._nombre == nombreHeroe)
            {
                if(h._desbloqueado)
                {
                    desbloqueado = true;
                }
            }
        }
        return desbloqueado;
    }

    public List<HeroeParametros> TodosLosHeroesDesbloqueados()
    {
        List<HeroeParametros> desbloqueados = new List<HeroeParametros>();

        foreach (HeroeParametros h in Heroes)
        {
            if (h._desbloqueado)
            {
                desbloqueados.Add(h);
            }
        }

        return desbloqueados;
    }

    /// <summary>
    /// Previews a gain without changing the hero. It returns the number of levels gained and the
    /// fill fraction of the resulting level. Example: if the thresholds were 100 for level 1 and
    /// 200 for level 2, a hero at level 1 with 80 experience gaining 250 reaches 330, then 230 at
    /// level 2, then 30 at level 3. The result is 2 levels and 30 divided by the level-3 threshold.
    /// </summary>
    public IntAndFloat GetParVueltasExperienciaParaPanelHeroe(int experiencia, string nombreHeroe)
    {

        IntAndFloat par;
        par = new IntAndFloat();

        HeroeParametros hP = GetParametroDeHeroe(nombreHeroe);

        int experienciaActualHeroe = hP.Experiencia;
        int nivelActualHeroe = hP._nivelHeroe;
        int experienciaDelNivel = Constantes.GetExperienciaPorNivelDeHeroe(nivelActualHeroe);
        //ganar nivel
        int ganarUnNivel = 0;
        //porcentaje de barra de experiencia
        float porcentaje = 0f;

        int experienciaTemporal = experienciaActualHeroe + experiencia;

        // Carries the overflow from one level into the next until it no longer reaches the current
        // threshold. The loop only ends if GetExperienciaPorNivelDeHeroe returns positive
        // thresholds.
        while (experienciaTemporal >= experienciaDelNivel)
        {
            int nuevaExperiencia = experienciaTemporal - experienciaDelNivel;
            nivelActualHeroe++;
            ganarUnNivel++;//se aumenta el nivel de héroe cuántas veces por haber superado la fases de experiencia sobrepasada
            experienciaActualHeroe = 0;
            experienciaDelNivel = Constantes.GetExperienciaPorNivelDeHeroe(nivelActualHeroe);
            experienciaTemporal = nuevaExperiencia;
        }

        porcentaje = (float)experienciaTemporal / (float)experienciaDelNivel;//porcentaje, total de experiencia actual respecto al nivel de experiencia máximo

        par._int = ganarUnNivel;
        par._float = porcentaje;

        return par;
    }

    /// <summary>
    /// Performs the same calculation as GetParVueltasExperienciaParaPanelHeroe and also leaves the
    /// hero unchanged.
    /// </summary>
    public IntAndFloat GetParVueltasExperienciaParaPanelHeroeV2(int experiencia, string nombreHeroe)
    {

        IntAndFloat par;
        par = new IntAndFloat();

        HeroeParametros hP = GetParametroDeHeroe(nombreHeroe);

        int experienciaActualHeroe = hP.Experiencia;
        int nivelActualHeroe = hP._nivelHeroe;
        int experienciaDelNivel = Constantes.GetExperienciaPorNivelDeHeroe(nivelActualHeroe);
        //ganar nivel
        int ganarUnNivel = 0;
        //porcentaje de barra de experiencia
        float porcentaje = 0f;

        int experienciaTemporal = experienciaActualHeroe + experiencia;

        while (experienciaTemporal >= experienciaDelNivel)
        {
            int nuevaExperiencia = experienciaTemporal - experienciaDelNivel;
            nivelActualHeroe++;
            ganarUnNivel++;//se aumenta el nivel de héroe por haber superado la fases de experiencia sobrepasada
            experienciaActualHeroe = 0;
            experienciaDelNivel = Constantes.GetExperienciaPorNivelDeHeroe(nivelActualHeroe);
            experienciaTemporal = nuevaExperiencia;
        }

        porcentaje = (float)experienciaTemporal / (float)experienciaDelNivel;//porcentaje, total de experiencia actual respecto al nivel de experiencia máximo

        par._int = ganarUnNivel;
        par._float = porcentaje;

        return par;
    }

    /// <summary>
    /// Applies a gain with the same carry-over loop as the preview methods, so the level and
    /// remainder stored here match what the preview reported for the same input.
    /// </summary>
    public void ActualizarNivelYExperienciaDeHeroe(int experiencia, string nombreHeroe)
    {
        HeroeParametros hP = GetParametroDeHeroe(nombreHeroe);

        int experienciaActualHeroe = hP.Experiencia;
        int nivelActualHeroe = hP._nivelHeroe;
        int experienciaDelNivel = Constantes.GetExperienciaPorNivelDeHeroe(nivelActualHeroe);

        int experienciaTemporal = experienciaActualHeroe + experiencia;

        while (experienciaTemporal >= experienciaDelNivel)
        {
            int nuevaExperiencia = experienciaTemporal - experienciaDelNivel;
            nivelActualHeroe++;//se aumenta el nivel de héroe por haber superado la fases de experiencia sobrepasada
            experienciaDelNivel = Constantes.GetExperienciaPorNivelDeHeroe(nivelActualHeroe);
            experienciaTemporal = nuevaExperiencia;
        }

        // The hero keeps only the remainder above its last completed threshold. In the preview
        // example, that is level 3 with 30 experience.
        hP._nivelHeroe = nivelActualHeroe;
        hP.Experiencia = experienciaTemporal;
    }

    public float GetPorcentajeExperienciaActual(string nombreHeroe)
    {
        HeroeParametros hP = GetParametroDeHeroe(nombreHeroe);
        float experienciaActual = hP.Experiencia;
        float experienciaMaxima = Constantes.GetExperienciaPorNivelDeHeroe(hP._nivelHeroe);
        // Current experience divided by the threshold of the hero's level. It stays below 1 as
        // long as the hero's stored experience never reaches that threshold, which
        // ActualizarNivelYExperienciaDeHeroe guarantees.
        return (experienciaActual / experienciaMaxima);
    }

    public int GetNivelMasBajoDeHeroe()
    {
        // Starts from 99, so the result is 99 when no hero is unlocked, and also when every
        // unlocked hero's level is 99 or higher.
        int valor = 99;

        foreach (HeroeParametros h in TodosLosHeroesDesbloqueados())
        {
            if (h._nivelHeroe < valor)
            {
                valor = h._nivelHeroe;
            }
        }

        return valor;
    }
    


    /// <summary>
    /// Serializa los datos y los guarda en disco
    /// </summary>
    public void Guardado()
    {
        Debug.Log("_");

        // JsonUtility serializes this instance's public and [SerializeField] fields, including
        // nested lists, slots and timer strings. Static _instance and the properties are not
        // included.
        string datosPersistentesEnJsonFormatoString = JsonUtility.ToJson(this);

        byte[] bytesDelString = SaveLoad.StringToByte(datosPersistentesEnJsonFormatoString);
        
        // Each call writes the whole profile, converted to bytes by SaveLoad, under the same fixed
        // file name.
        SaveLoad.Save("664582145ss.json", bytesDelString);
    }

    public List<Runa> GetRunasCoincidentesCon(Constantes.TIPO_ELEMENTO tipoRuna, int nivelRunaAceptable)
    {
        // Inventory operations below are thin forwards to _inventario and keep no state of their
        // own here.
        return _inventario.GetRunasCoincidentesCon(tipoRuna, nivelRunaAceptable);
    }

    public void BorrarRunaDeInventario(Runa runa, int cantidad)
    {
        _inventario.BorrarRunaYCantidad(runa, cantidad);
    }

    public void AddRunaDeInventarioYCantidad(Runa runa, int cantidad)
    {
        _inventario.AddRunaYCantidad(runa, cantidad);
    }

    public void BorrarTokenDeInventario(TokenHeroe token)
    {
        _inventario.BorrarToken(token);
    }

    public void BorrarTokenDeInventarioPorCantidad(TokenHeroe token, int cantidad)
    {
        _inventario.BorrarTokenYCantidad(token, cantidad);
    }

    public void AddTokenDeInventario(TokenHeroe token)
    {
        _inventario.AddToken(token);
    }

    public void AddTokenDeInventarioYCantidad(TokenHeroe token, int cantidad)
    {
        _inventario.AddTokenYCantidad(token, cantidad);
    }

    public int GetTokensDeInventario(Constantes.TIPO_HEROE heroe)
    {
        return _inventario.GetTokensCoincidentesConTipoDeHeroe(heroe);
    }

    
    //Métodos de los slots del crafteo automático de runas

    public void SetTiempoYRunaSlotsRunasCrafting(int slot, int minutos, int runaRef)
    {
        // The crafting slots are three separate fields, not an array, so each slot method maps
        // index 0, 1 or 2 by hand. Any other index falls through and does nothing.
        switch (slot)
        {
            case 0:
                _slotRunacraft0.SetTiempoYRuna(minutos, runaRef);
                break;
            case 1:
                _slotRunacraft1.SetTiempoYRuna(minutos, runaRef);
                break;
            case 2:
                _slotRunacraft2.SetTiempoYRuna(minutos, runaRef);
                break;

            default:
                break;
        }
    }

    public System.TimeSpan GetTiempoRestanteSlotsRunasCrafting(int slot)
    {
        // A default TimeSpan is zero, so an index outside 0 to 2 reports no time remaining.
        System.TimeSpan tiempoRestante = new System.TimeSpan();

        switch (slot)
        {
            case 0:
                tiempoRestante = _slotRunacraft0.GetTiempoRestante();
                break;
            case 1:
                tiempoRestante = _slotRunacraft1.GetTiempoRestante();
                break;
            case 2:
                tiempoRestante = _slotRunacraft2.GetTiempoRestante();
                break;

            default:
                break;
        }

        return tiempoRestante;
    }

    public bool GetSlotLibreRunasCrafting(int slot)
    {
        // A slot is free only when its state is Vacio, and any index outside 0 to 2 reports false.
        bool libre = false;

        switch (slot)
        {
            case 0:
                if (_slotRunacraft0.Estado == Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Vacio)
                {
                    libre = true;
                }
                break;
            case 1:
                if (_slotRunacraft1.Estado == Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Vacio)
                {
                    libre = true;
                }
                break;
            case 2:
                if (_slotRunacraft2.Estado == Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Vacio)
                {
                    libre = true;
                }
                break;

            default:
                break;
        }

        return libre;
    }

    public SlotRunaCraftDatos GetRunaSlotCraftDatos(int slot)
    {
        // Returns the slot object itself; because it can be null, it is a reference type, so
        // changes made through it alter the profile. An index outside 0 to 2 gives null.
        SlotRunaCraftDatos slotDatos = null;

        switch (slot)
        {
            case 0:
                slotDatos = _slotRunacraft0;
                break;
            case 1:
                slotDatos = _slotRunacraft1;
                break;
            case 2:
                slotDatos = _slotRunacraft2;
                break;

            default:
                break;
        }

        return slotDatos;
    }

    public int GetGemasPorTiempoRestante(int slot)
    {
        System.TimeSpan tiempoRestante = new System.TimeSpan();

        switch (slot)
        {
            case 0:
                tiempoRestante = _slotRunacraft0.GetTiempoRestante();
                break;
            case 1:
                tiempoRestante = _slotRunacraft1.GetTiempoRestante();
                break;
            case 2:
                tiempoRestante = _slotRunacraft2.GetTiempoRestante();
                break;

            default:
                break;
        }

        // One gem per ten remaining minutes, truncated, plus one. Example: 45 minutes gives 4.5,
        // truncated to 4, plus 1 is 5 gems. Zero minutes, or an index outside 0 to 2, still costs
        // 1 gem.
        float minutos = (float)tiempoRestante.TotalMinutes;
        int gemas = (int)(minutos * 0.1f);
        gemas += 1;

        return gemas;
    }

    public Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING GetEstadoSlotsCraft(int slot)
    {
        // An index outside 0 to 2 reports Vacio here, even though GetSlotLibreRunasCrafting
        // reports false for the same index.
        Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING estado = Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Vacio;

        switch (slot)
        {
            case 0:
                estado = _slotRunacraft0.Estado;
                break;
            case 1:
                estado = _slotRunacraft1.Estado;
                break;
            case 2:
                estado = _slotRunacraft2.Estado;
                break;

            default:
                break;
        }

        return estado;
    }

    //tiempo Gatcha
    public void SetTiempoGatchaGratis(int minutos)
    {
        // Stores the due time as a UTC timestamp formatted with the invariant culture, so parsing
        // is independent of the device locale. The format keeps whole seconds only.
        System.DateTime fechaSiguiente = System.DateTime.UtcNow.AddMinutes(minutos);
        _fechaSiguienteGatcha0 = fechaSiguiente.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public System.TimeSpan GetTiempoRestanteGatchaGratis()
    {
        System.DateTime fechaFin;
        // If parsing fails, TryParse sets fechaFin to DateTime.MinValue. The remaining time is
        // then hugely negative, and the free gatcha counts as available.
        System.DateTime.TryParse(_fechaSiguienteGatcha0, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out fechaFin);

        return fechaFin - System.DateTime.UtcNow;
    }

    public bool EsHoraDeGatchaGratis()
    {
        bool esHora = true;

        // The gatcha is ready once the remaining time is zero or negative, for example after
        // SetTiempoGatchaVideo(0).
        if(GetTiempoRestanteGatchaGratis().TotalMinutes > 0)
        {
            esHora =  false;
        }
        return esHora;
    }

    public void SetTiempoGatchaVideo(int minutos)
    {
        System.DateTime fechaSiguiente = System.DateTime.UtcNow.AddMinutes(minutos);
        _fechaSiguienteGatchaVideo = fechaSiguiente.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public System.TimeSpan GetTiempoRestanteGatchaVideo()
    {
        System.DateTime fechaFin;
        // Same parsing rule as the free gatcha: an unparsable string gives DateTime.MinValue, so
        // the video gatcha counts as ready.
        System.DateTime.TryParse(_fechaSiguienteGatchaVideo, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out fechaFin);

        return fechaFin - System.DateTime.UtcNow;
    }

    public bool EsHoraDeGatchaVideo()
    {
        bool esHora = true;

        if(GetTiempoRestanteGatchaVideo().TotalMinutes > 0)
        {
            esHora = false;
        }
        return esHora;
    }

    //tiempo cofre de misión
    private void SetPrimeraFechaDeCofreDeMision()
    {
        // Arms the first mission chest only when no due time was stored, so existing timer data is
        // never pushed back.
        if(_fechaSiguienteCofreDeMision == string.Empty)
        {
            SetTiempoSiguienteCofreMision(5);
        }
    }

    public void SetTiempoSiguienteCofreMision(int minutos)
    {
        System.DateTime fechaSiguiente = System.DateTime.UtcNow.AddMinutes(minutos);
        _fechaSiguienteCofreDeMision = fechaSiguiente.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public System.TimeSpan GetTiempoRestanteCofreMision()
    {
        System.DateTime fechaFin;
        // An empty or unparsable string gives DateTime.MinValue and therefore a chest that is
        // already due.
        System.DateTime.TryParse(_fechaSiguienteCofreDeMision, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out fechaFin);

        return fechaFin - System.DateTime.UtcNow;
    }

    public bool EsHoraDeCofreMision()
    {
        bool esHora = true;

        if(GetTiempoRestanteCofreMision().TotalMinutes > 0)
        {
            esHora =  false;
        }
        return esHora;
    }

    public void AddMisionEnCurso(Mision mision)
    {
        // Caps the list at four missions. Further additions are silently dropped, and
        // BorrarTodasLasMisionesEnCurso is the only way to free space here.
        if(_misionesEnCurso.Count < 4)
        {
            _misionesEnCurso.Add(mision);//max 4
        }
    }

    public void BorrarTodasLasMisionesEnCurso()
    {
        _misionesEnCurso.Clear();//E limina todas
    }

    public void SetTiempoSiguienteCofreMisionEspecial()
    {
        System.DateTime actualUTC = System.DateTime.UtcNow;
        // Aims the special chest at the next UTC midnight. Example: at 14:20 UTC, 23 minus 14
        // gives 9 hours, or 540 minutes, plus 40 minutes to the end of the hour, for 580 in total,
        // so the chest is due at 00:00. Seconds already elapsed carry over, so 14:20:30 gives
        // 00:00:30. At exactly 14:00 the total is 600 minutes, which also lands on midnight.
        int horasRestantes = 23 - actualUTC.Hour;

        int horasAConvertirEnMinutos = horasRestantes * 60;//para sumar minutos al tiempo final
        //los minutos restantes de hora
        int minutosActual = actualUTC.Minute;//el minuto actual
        int minutosRestantes = 60 - minutosActual;//numero de minutos restantes para terminar la hora

        int totalMinutos = minutosRestantes + horasAConvertirEnMinutos;//minutos actual para sumar después

        actualUTC.AddHours(horasRestantes);
        actualUTC.AddMinutes(minutosRestantes);

        // The due time is computed from a fresh UtcNow plus the total minutes.
        System.DateTime fechaSiguiente = System.DateTime.UtcNow.AddMinutes(totalMinutos);
        _fechaSiguienteCofreDeMisionEspecial = fechaSiguiente.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public System.TimeSpan GetTiempoRestanteCofreMisionEspecial()
    {
        // Lazily arms the special chest the first time it is queried, so an empty string never
        // reaches TryParse here.
        if(_fechaSiguienteCofreDeMisionEspecial == string.Empty)
        {
            SetTiempoSiguienteCofreMisionEspecial();
        }

        System.DateTime fechaFin;
        System.DateTime.TryParse(_fechaSiguienteCofreDeMisionEspecial, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out fechaFin);

        return fechaFin - System.DateTime.UtcNow;
    }

    public bool EsHoraDeCofreMisionEspecial()
    {
        bool esHora = true;

        if(GetTiempoRestanteCofreMisionEspecial().TotalMinutes > 0)
        {
           esHora = false;
        }
        return esHora;
    }

    public void AddMisionEnCursoEspecial(Mision mision)
    {
        // Whatever the earlier value, the slot ends up holding the passed mission, so passing null
        // clears the special mission.
        if(_misionEnCursoEspecial == null)
        {
            _misionEnCursoEspecial = mision;
        }

        if(mision == null)
        {
            _misionEnCursoEspecial = null;
        }
        else
        {
            _misionEnCursoEspecial = mision;
        }
    }

    public int TotalDeEnemigosVencidos()
    {
        int valor = 0;

        // Adds up all 14 per-type counters; the total depends only on their values, not on which
        // index holds them.
        foreach( int i in _enemigosVencidos)
        {
            valor += i;
        }
        return valor;
    }

    public int TotalCofresAbiertos()
    {
        int valor = 0;

        foreach( int i in _cofresAbiertos)
        {
            valor += i;
        }
        return valor;
    }

    public void SumarExperienciaDeJugador(int experiencia)
    {
        //añadimos experiencia al usuario
        //sumar la exper
        int experienciaTotal = Jugador_Exp + experiencia;

        // Every 2000 experience is one player level, and the rest is carried over. Example: 1500
        // plus 2700 gives 4200, which adds 2 levels and leaves 200 experience. Gains that stay
        // below 2000 change only the experience, so no level-up analytics fire.
        if (experienciaTotal >= 2000)
        {
            //subimos de nivel
            Jugador_Nivel += experienciaTotal / 2000;
            //dividimos la experiencia restante
            Jugador_Exp = experienciaTotal % 2000;
        }
        else
        {
            Jugador_Exp = experienciaTotal;
        }
    }

    public bool PasoFTUE(string nombreStep)
    {
        // Looks up the step name in the list for the current control type. IndexOf returns -1 for
        // an unknown name, and a control type matching neither branch leaves the index at 0. In
        // both cases the step never exceeds the stored index, so nothing is reported.
        int indiceStep = 0;
        if(_tipoDeControl == (int)Tipo_De_Control.Clasico)
        {
            indiceStep = AnaliticsPack.FTUEStepTipo_1.IndexOf(nombreStep);
        }
        else if(_tipoDeControl == (int)Tipo_De_Control.JuanmaC)
        {
            indiceStep = AnaliticsPack.FTUEStepTipo_2.IndexOf(nombreStep);
        }

        bool avanzado = false;

        // Steps only move forward. Reporting a step at or before the furthest one returns false
        // and sends no analytics, which makes repeated calls for the same step harmless.
        if(indiceStep > _tutorialFTUStep)
        {
            _tutorialFTUStep = indiceStep;
            if(_tipoDeControl == (int)Tipo_De_Control.Clasico)
            {
                // The analytics pack receives the step name and number before FtueLandmark fires,
                // so the event carries the new step.
                AnaliticsController._analiticsPack.ftueStepName = AnaliticsPack.FTUEStepTipo_1[_tutorialFTUStep];
            }
            else if(_tipoDeControl == (int)Tipo_De_Control.JuanmaC)
            {
                AnaliticsController._analiticsPack.ftueStepName = AnaliticsPack.FTUEStepTipo_2[_tutorialFTUStep];
            }

            AnaliticsController._analiticsPack.ftueStepNumber = _tutorialFTUStep;
            AnaliticsController._instanceRef.FtueLandmark();
            avanzado = true;
        }

        return avanzado;
    }

    //Variables----------------------------------------------------------------------------
    [SerializeField] public string _nivelAJugar = "1";
    /// <summary>
    /// Default hero to play, a name that matches the first hero built by CargaPrimerHeroe.
    /// </summary>
    [SerializeField] public string _heroeAJugar = "Helset";
    [SerializeField] List<Nivel> _niveles = new List<Nivel>();
    [SerializeField] List<HeroeParametros> _heroes = new List<HeroeParametros>();
    /// <summary>
    /// Number of the furthest unlocked level, kept in step with the level list by
    /// DesbloquearSiguienteNivel.
    /// </summary>
    [SerializeField] int _ultimoNivelDesbloqueado = 1;
    /// <summary>
    /// Public, so code can add to it directly, but AddMisionEnCurso keeps it at four missions or
    /// fewer.
    /// </summary>
    [SerializeField] public List<Mision> _misionesEnCurso = new List<Mision>();

    [SerializeField] SlotRunaCraftDatos _slotRunacraft0 = new SlotRunaCraftDatos();
    [SerializeField] SlotRunaCraftDatos _slotRunacraft1 = new SlotRunaCraftDatos();
    [SerializeField] SlotRunaCraftDatos _slotRunacraft2 = new SlotRunaCraftDatos();
    /// <summary>
    /// An empty string means the timer was never armed. Init, SetPrimeraFechaDeCofreDeMision and
    /// GetTiempoRestanteCofreMisionEspecial check for this before setting a first due time.
    /// </summary>
    [SerializeField] string _fechaSiguienteGatcha0 = string.Empty;
    [SerializeField] string _fechaSiguienteGatchaVideo = string.Empty;
    [SerializeField] string _fechaSiguienteCofreDeMision = string.Empty;
    [SerializeField] string _fechaSiguienteCofreDeMisionEspecial = string.Empty;
    /// <summary>
    /// Tutorial flags start as true for every object, and Init then sets _tutorialNivel2 to false
    /// for a new profile.
    /// </summary>
    [SerializeField] public bool _tutorialNivel2 = true;
    [SerializeField] public bool _tutorialNivel3 = true;

    [SerializeField] public bool _tutorialAddRunasCompletado = true;
    [SerializeField] public bool _tutorialCrafting = true;
    [SerializeField] public bool _tutorialMision = true;

    /// <summary>
    /// Fixed-size counters: 14 enemy tallies and 2 chest tallies, which TotalDeEnemigosVencidos and
    /// TotalCofresAbiertos sum.
    /// </summary>
    [SerializeField] public int[] _enemigosVencidos = new int[14];
    [SerializeField] public int[] _cofresAbiertos = new int[2];

    /// <summary>
    /// Stored as an int and compared against Tipo_De_Control casts in PasoFTUE to choose which step
    /// list applies.
    /// </summary>
    [SerializeField] public int _tipoDeControl = 2;

    

    

    
}
