using System.Collections.Generic;
using UnityEngine;

// Va en el objeto "GameController" (el primer componente, antes que GameController, que lee
// _instanceRef en su Awake). Es la puerta de entrada a los datos: el perfil guardado del jugador
// (DatosDeUsuario), el catalogo de items (DatosGenerales), las misiones, las analiticas y las
// compras. El objeto sobrevive a los cambios de escena; la copia que trae cada escena no hace nada
// y GameController la destruye.
public class DatosController : MonoBehaviour
{
    public static DatosController _instanceRef;

    public DatosDeUsuario _datosDeUsuario;
    public DatosGenerales _datosGenerales;
    public MisionManager _misionManager;
    public AnaliticsController _analiticasController;
    public ComprasIAP _comprasIAP;

    // Mismo fichero que escribe DatosDeUsuario.Guardado
    private const string FICHERO_DATOS_DE_USUARIO = "664582145ss.json";

    void Awake()
    {
        if (_instanceRef != null && _instanceRef != this)
        {
            return;
        }
        _instanceRef = this;
        DontDestroyOnLoad(gameObject);

        //El catalogo lee los textos de la localizacion, que tiene que estar cargada antes
        if (CSVReader._localizacion == null)
        {
            Destroy(gameObject.AddComponent<CSVReader>());
        }
        _datosGenerales = DatosGenerales.GetInstanceCustom();

        _datosDeUsuario = CargarDatosDeUsuario();
        DatosDeUsuario._instance = _datosDeUsuario;
        _datosDeUsuario.NumeroDeSesiones++;

        _misionManager = MisionManager.GetInstanceCustom();

        new AnaliticsController();
        _analiticasController = AnaliticsController._instanceRef;
        _analiticasController.PedirTestABTipoDeControl();

        _comprasIAP = new ComprasIAP();
        new ADsController();

        if (_datosDeUsuario._misionEnCursoEspecial == null)
        {
            IniciarMisionEspecial();
        }
    }

    // Lee la partida guardada; si no hay, crea un perfil nuevo.
    DatosDeUsuario CargarDatosDeUsuario()
    {
        string json = SaveLoad.Load(FICHERO_DATOS_DE_USUARIO);
        if (string.IsNullOrEmpty(json))
        {
            return new DatosDeUsuario();
        }

        DatosDeUsuario datos = JsonUtility.FromJson<DatosDeUsuario>(json);

        //Los datos basicos de cada heroe no se guardan: se recargan de Resources conservando el desbloqueo
        foreach (HeroeParametros heroe in datos.Heroes)
        {
            bool desbloqueado = heroe._desbloqueado;
            heroe.CargarDatosBasicosDeMemoria(heroe._nombre, heroe._ascension);
            heroe._desbloqueado = desbloqueado;
        }
        if (datos.Inventario == null)
        {
            datos.Inventario = new InventarioUsuario();
        }
        //Los textos de runas y pociones se toman del catalogo, en el idioma de esta sesion
        foreach (Item item in datos.Inventario.GetTodosLosItems())
        {
            Item delCatalogo = _datosGenerales.GetCopiaDeItemDeDiccionario(item._referencia());
            if (item is Runa) { ((Runa)item)._nombre = delCatalogo._nombre(); ((Runa)item)._descripcion = delCatalogo._descripcion(); }
            if (item is Pocion) { ((Pocion)item)._nombre = delCatalogo._nombre(); ((Pocion)item)._descripcion = delCatalogo._descripcion(); }
        }
        return datos;
    }

    public void SaveDatosDeUsuario()
    {
        _datosDeUsuario.Guardado();
    }

    //Heroes-----------------------------------------------------------------------------------
    public string HeroeAJugar
    {
        get { return _datosDeUsuario._heroeAJugar; }
        set
        {
            _datosDeUsuario._heroeAJugar = value;
            _datosDeUsuario.UltimoHeroeElegido = value;
        }
    }

    public HeroeParametros GetParametroDeHeroe()
    {
        return GetParametroDeHeroe(HeroeAJugar);
    }

    public HeroeParametros GetParametroDeHeroe(string heroe)
    {
        return _datosDeUsuario.GetParametroDeHeroe(heroe);
    }

    public bool HeroeDesbloqueado(string heroe)
    {
        return _datosDeUsuario.HeroeDesbloqueado(heroe);
    }

    public List<HeroeParametros> TodosLosHeroesDesbloqueados()
    {
        return _datosDeUsuario.TodosLosHeroesDesbloqueados();
    }

    // Niveles que sube el heroe con esa experiencia y porcentaje final de la barra.
    // No cambia los datos: eso lo hace DatosDeUsuario.ActualizarNivelYExperienciaDeHeroe.
    public IntAndFloat ActualizarNivelHeroe(int experiencia, string heroe)
    {
        return _datosDeUsuario.GetParVueltasExperienciaParaPanelHeroe(experiencia, heroe);
    }

    public float GetPorcentajeExperienciaActual(string heroe)
    {
        return _datosDeUsuario.GetPorcentajeExperienciaActual(heroe);
    }

    // Prefab del heroe en los niveles, segun su ascension.
    public string GetRutaHeroePrefab()
    {
        return "Prefabs/Heroes/" + HeroeAJugar + "/" + GetParametroDeHeroe()._ascension + "/Player";
    }

    // Prefab del heroe que se ve en el menu principal.
    public string GetRutaHeroeMainPrefab()
    {
        return "Prefabs/HeroesMenu/" + HeroeAJugar + "/" + GetParametroDeHeroe()._ascension + "/Player";
    }

    //Niveles----------------------------------------------------------------------------------
    public Nivel GetNivel(string nombre)
    {
        return _datosDeUsuario.GetNivel(nombre);
    }

    public int UltimoNivelDesbloqueado()
    {
        return _datosDeUsuario.UltimoNivelDesbloqueado;
    }

    public bool ComprobarNivelDesbloqueado(string nombre)
    {
        return _datosDeUsuario.ComprobarNivelDesbloqueado(nombre);
    }

    public void AddEstrellasANivel(string nombre, bool terminado, bool cofreUnicoAbierto, bool todosEnemigos)
    {
        _datosDeUsuario.AddEstrellasANivel(nombre, terminado, cofreUnicoAbierto, todosEnemigos);
    }

    public void DesbloquearSiguienteNivel(string nivelAnterior)
    {
        _datosDeUsuario.DesbloquearSiguienteNivel(nivelAnterior);
    }

    //Monedas y gemas--------------------------------------------------------------------------
    public int GetCoinsInventatio()
    {
        return _datosDeUsuario.Coins;
    }

    public int GetGemasInventatio()
    {
        return _datosDeUsuario.Gemas;
    }

    public void SumarCoinsACoinsInventario(int coins)
    {
        _datosDeUsuario.Coins += coins;
    }

    public void RestarCoinsACoinsInventario(int coins)
    {
        _datosDeUsuario.Coins -= coins;
    }

    public void SumarGemasAInventario(int gemas)
    {
        _datosDeUsuario.Gemas += gemas;
    }

    public void RestarGemasAInventario(int gemas)
    {
        _datosDeUsuario.Gemas -= gemas;
    }

    //Inventario-------------------------------------------------------------------------------
    public void AddItemsAlInventarioYCantidad(Item item, int cantidad)
    {
        _datosDeUsuario.Inventario.AddItemYCantidad(item, cantidad);
    }

    // Cada item de la lista cuenta como una unidad (p.ej. los premios recogidos en un nivel).
    public void AddListaDeItemsAlInventario(List<Item> items)
    {
        foreach (Item item in items)
        {
            AddItemsAlInventarioYCantidad(item, 1);
        }
    }

    public void AddRunaDeInventarioYCantidad(Runa runa, int cantidad)
    {
        _datosDeUsuario.AddRunaDeInventarioYCantidad(runa, cantidad);
    }

    public void BorrarRunaDeInventario(Runa runa, int cantidad)
    {
        _datosDeUsuario.BorrarRunaDeInventario(runa, cantidad);
    }

    public List<Runa> GetRunasCoincidentesConInventario(Constantes.TIPO_ELEMENTO tipoRuna, int nivelRuna)
    {
        return _datosDeUsuario.GetRunasCoincidentesCon(tipoRuna, nivelRuna);
    }

    public void BorrarTokenDeInventarioPorCantidad(TokenHeroe token, int cantidad)
    {
        _datosDeUsuario.BorrarTokenDeInventarioPorCantidad(token, cantidad);
    }

    public int GetTokensDeInventario(Constantes.TIPO_HEROE heroe)
    {
        return _datosDeUsuario.GetTokensDeInventario(heroe);
    }

    //Catalogo---------------------------------------------------------------------------------
    public TokenHeroe GetTokenDatosGenerales(Constantes.TIPO_HEROE heroe)
    {
        return _datosGenerales.GetTokensCoincidentesConTipoDeHeroe(heroe);
    }

    public Runa GetCopiaDeRuna(int referencia)
    {
        return _datosGenerales.GetCopiaDeRunaDeDiccionario(referencia);
    }

    public Pocion GetCopiaDePocion(int referencia)
    {
        return _datosGenerales.GetCopiaDePocion(referencia);
    }

    public List<Runa> GetRunasDeDatosGenerales()
    {
        return _datosGenerales.RunasTotales;
    }

    // Nombre del sprite de una referencia de la tienda. Los packs de oro (751-754) y de gemas
    // (851-853) no son items del catalogo y solo tienen sprite. Las runas no tienen un sprite
    // unico (se montan con RunaConstructor) y devuelven vacio, igual que una referencia desconocida.
    public string GetNombreSpriteDeReferencia(int referencia)
    {
        if (referencia >= 751 && referencia <= 759)
        {
            return "softCoinPack" + (referencia - 750);
        }
        if (referencia >= 851 && referencia <= 859)
        {
            return "hardCoinPack" + (referencia - 850);
        }
        foreach (Pocion p in _datosGenerales.PocionesTotales)
        {
            if (p._referencia == referencia)
            {
                return p._nombreSprite;
            }
        }
        foreach (TokenHeroe t in _datosGenerales.TokensHeroeTotales)
        {
            if (t._referencia == referencia)
            {
                return t._nombreSprite;
            }
        }
        return string.Empty;
    }

    //Misiones---------------------------------------------------------------------------------
    public void IniciarMisionEspecial()
    {
        _datosDeUsuario.AddMisionEnCursoEspecial(_misionManager.GetMisionEspecial());
    }

    // Rellena las misiones en curso hasta el maximo de 4 con misiones aleatorias.
    public void PopularMisionesDebugueo()
    {
        int intentos = 0;
        while (_datosDeUsuario._misionesEnCurso.Count < 4 && intentos < 20)
        {
            intentos++;
            Mision mision = _misionManager.GetMisionAleatoria();
            if (mision != null)
            {
                _datosDeUsuario.AddMisionEnCurso(mision);
            }
        }
    }
}
