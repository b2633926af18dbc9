/*
 * Shows one hero in the hero menu, using the object's name as the key for that hero's data in
 * DatosController. RefrescarUI rebuilds the button: the portrait, the locked or unlocked state
 * with its matching click listener, the stars, and a notification check. Locked heroes unlock for
 * 15 tokens of their type, which are subtracted and then saved; unlocked heroes open a detail
 * sheet. The refresh runs from Start and, once data is cached, on every enable and on the
 * user-data update event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BotonHeroe : MonoBehaviour
{
    public Button _boton;
    public Image _foto;
    public Image _candado;
    public Image _simboloElemento;
    public Text _texto;
    public Image _barra;

    public Color _colorActivado;

    public GameObject _fichaHeroePrefab;
    public RectTransform _rectPadreFichaHeroe;

    public Image[] _imgEstrellas;

    DatosController _datosController;
    /// <summary>
    /// Cached once in Start and read by the notification checks; the other methods query
    /// DatosController by name each time.
    /// </summary>
    HeroeParametros _heroeParametros;

    private void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        // Needs DatosController._instanceRef to be set before Start; OnEnable skips refreshing
        // until this has run.
        _datosController = DatosController._instanceRef;

        _heroeParametros = _datosController.GetParametroDeHeroe(name);

        _datosController = DatosController._instanceRef;

        RefrescarUI();
    }

    void EstablecerTextoDesbloqueado()
    {
        _texto.text = "Lv " + _datosController.GetParametroDeHeroe(name)._nivelHeroe.ToString();

        // Image.fillAmount clamps the experience fraction to the 0 to 1 range.
        _barra.fillAmount = DatosController._instanceRef.GetPorcentajeExperienciaActual(name);
    }

    void EstablecerTextoBloqueado()
    {
        int tokensDeInventario = _datosController.GetTokensDeInventario(_datosController.GetParametroDeHeroe(name)._tipoHeroe);
        // The unlock cost of 15 is also written in DesbloquearHeroe and ComprobarNotificacion, and
        // all three must match.
        int tokensDeDesBloqueo = 15;

        _texto.text = tokensDeInventario + "/ " + tokensDeDesBloqueo;

        // Uses rich text color tags. With 12 tokens the label shows a white 12/15; with 15 or more
        // the count turns cyan, meaning the hero can be unlocked.
        if (tokensDeInventario >= tokensDeDesBloqueo)
        {
            _texto.text = "<color=cyan>" + tokensDeInventario + "</color>" + "/" + tokensDeDesBloqueo;     //Cian
        }
        else
        {
            _texto.text = "<color=white>" + tokensDeInventario + "</color>" + "/" + tokensDeDesBloqueo;    //Blanco
        }
    }

    void EstablecerElemento()
    {

        // Maps the hero's element to a sprite key. An unhandled value only prints a message and
        // keeps the current sprite.
        switch (_datosController.GetParametroDeHeroe(name)._elemento)
        {
            case Constantes.TIPO_ELEMENTO.Fuego:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("fuego");
                break;
            case Constantes.TIPO_ELEMENTO.Tierra:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("tierra");
                break;
            case Constantes.TIPO_ELEMENTO.Aire:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("aire");
                break;
            case Constantes.TIPO_ELEMENTO.Oscuro:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("oscuro");
                break;
            case Constantes.TIPO_ELEMENTO.Agua:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("agua");
                break;
            default:
                print("Incorrect intelligence level.");
                break;
        }

    }

    void ComprobarDesbloqueado()
    {
        // Clearing first leaves exactly one listener after any number of refreshes. It also lets
        // an unlock swap DesbloquearHeroe for SeleccionarHeroe.
        _boton.onClick.RemoveAllListeners();

        if (_datosController.HeroeDesbloqueado(name))
        {
            _boton.onClick.AddListener(SeleccionarHeroe);

            Desbloqueado();
        }

        else
        {
            Bloqueado();
            _boton.onClick.AddListener(DesbloquearHeroe);
        }
    }

    void Bloqueado()
    {
        // The padlock is not touched here; only Desbloqueado hides it.
        _simboloElemento.enabled = false;
        _barra.enabled = false;

        EstablecerTextoBloqueado();

        _foto.color = Constantes.COLOR_ACTIVADO;
    }

    void Desbloqueado()
    {
        _candado.enabled = false;
        _simboloElemento.enabled = true;
        _barra.enabled = true;

        _foto.color = Constantes.COLOR_ACTIVADO;

        ActualizarImagenHeroe();

        EstablecerTextoDesbloqueado();

        EstablecerElemento();
    }

    public void ActualizarImagenHeroe()
    {

        // Unlocked heroes use a sprite key made of the name, an underscore and the ascension, so
        // ascension 2 gives name_2. Locked heroes use name_bloqueado.
        if (_datosController.GetParametroDeHeroe(name)._desbloqueado)
        {
            string nombreDeHeroe = name + "_" + _datosController.GetParametroDeHeroe(name)._ascension;
            _foto.sprite = GraficosController._instanceRef.GetSprite(nombreDeHeroe);

        }

        else
        {
            string nombreDeHeroe = name + "_bloqueado";
            _foto.sprite = GraficosController._instanceRef.GetSprite(nombreDeHeroe);
        }

    }

    public void ActualizarEstrellas()
    {
        //Estrellas
        int estrellasDeHeroe = _datosController.GetParametroDeHeroe(name)._fusion;

        // Only the first _fusion stars get the active sprite, and none are reset. A _fusion value
        // above the array length throws IndexOutOfRangeException.
        for (int i = 0; i < estrellasDeHeroe; i++)
        {
            _imgEstrellas[i].sprite = GraficosController._instanceRef.GetSprite("estrellaActivada");
        }
    }

    //Se llama por interfaz
    public void SeleccionarHeroe()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        // Records this hero as the one to play before opening its sheet.
        _datosController.HeroeAJugar = name;

        CrearFichaHeroe();

    }

    //Se llama por interfaz
    public void DesbloquearHeroe()
    {
        int tokensDeInventario = _datosController.GetTokensDeInventario(_datosController.GetParametroDeHeroe(name)._tipoHeroe);
        int tokensDeDesBloqueo = 15;

        //Si tenemos los tokens suficientes:
        if (tokensDeInventario >= tokensDeDesBloqueo)
        {
            // Order matters here. The hero is flagged unlocked before ComprobarDesbloqueado, so
            // the refresh takes the unlocked branch. Data is saved only after the tokens have been
            // subtracted.
            SoundController._instanceRef.PlayBotonUIBasico();

            //Activamos el heroe
            _datosController.GetParametroDeHeroe(name)._desbloqueado = true;

            //Buscamos los tkens correspondientes de este heroe 
            TokenHeroe tokenDatosGenerales = DatosController._instanceRef.GetTokenDatosGenerales(_datosController.GetParametroDeHeroe(name)._tipoHeroe);

            //Restamos los tokens del inventario del jugador
            DatosController._instanceRef.BorrarTokenDeInventarioPorCantidad(tokenDatosGenerales, tokensDeDesBloqueo);

            //Refrscamos la UI
            ComprobarDesbloqueado();

            IniciarAnimacionesDesbloqueoHeroe();

            DatosController._instanceRef.SaveDatosDeUsuario();
        }

        else
        {
            SoundController._instanceRef.PlayBotonUICerrarPanel();

            // When there are not enough tokens, plays the close sound and shows a localized
            // floating text tied to _rectPadreFichaHeroe.
            string textoFloatante = CSVReader._localizacion["TEXTO_FLOATANTE_CONSEGUIR_TOKEN"];
            FloatingTextController.CreateFloatingTextGenerico(textoFloatante, _rectPadreFichaHeroe);
        }
    }

    void IniciarAnimacionesDesbloqueoHeroe()
    {
        UIController._instanceRef.MoverCamaraADesbloqueoHeroes(true, name);
    }

    //Se llama a traves de interfaz
    public void CrearFichaHeroe()
    {
        // Passes the prefab, the object tagged CanvasPrincipalMenu (looked up on each call), the
        // hero name and this button to the sheet factory.
        FichaHeroe.FactoryCrearPanel(_fichaHeroePrefab, GameObject.FindGameObjectWithTag("CanvasPrincipalMenu"), name, this);
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so disabled buttons ignore the event and the
        // handler is never added twice.
        EventManagerCustom.AcUIActualizarElementoConDatosDeUsuario += RefrescarUI;

        // On the first enable Start has not run yet, so this field is null and Start does the
        // refresh instead.
        if (_datosController != null)
        {
            RefrescarUI();
        }
    }

    void OnDisable()
    {
        EventManagerCustom.AcUIActualizarElementoConDatosDeUsuario -= RefrescarUI;
    }

    public void RefrescarUI()
    {
        ActualizarImagenHeroe();
        // Restores the portrait to unit scale on every refresh.
        _foto.transform.localScale = new Vector3(1, 1, 1);
        ComprobarDesbloqueado();
        ActualizarEstrellas();
        bool hayNotificacion = ComprobarNotificacion();
    }

    /// <summary>
    /// A locked hero notifies when 15 or more tokens are held. An unlocked hero notifies when any
    /// of the rune, skill, fusion or ascension checks passes.
    /// </summary>
    bool ComprobarNotificacion()
    {
        bool hayNotificacion = false;

        if (!_datosController.HeroeDesbloqueado(name))
        {
            int tokensDeInventario = _datosController.GetTokensDeInventario(_heroeParametros._tipoHeroe);
            int tokensDeDesBloqueo = 15;

            if (tokensDeInventario >= tokensDeDesBloqueo)
            {
                hayNotificacion = true;
            }
        }

        else
        {
            bool podemosCambiarRuna = ComprobarSiHayRunaAdmisibleParaHeroe(_heroeParametros);
            bool podemosSubirSkills = ComprobarSiPuedoSubirAlgunaSkill(_heroeParametros);
            bool podemosFusionar = ComprobarSiPuedeFusionar(_heroeParametros);
            bool podemosAscender = ComprobarSiPuedoAscender(_heroeParametros);

            hayNotificacion = podemosCambiarRuna || podemosSubirSkills || podemosFusionar || podemosAscender;
        }

        return hayNotificacion;
    }

    /// <summary>
    /// Checks the five slots, 0 to 4. A slot counts only if it is empty and the inventory has a
    /// rune of its accepted element and level with at least one in stock.
    /// </summary>
    bool ComprobarSiHayRunaAdmisibleParaHeroe(HeroeParametros heroePara)
    {
        bool hayRuna = false;

        //Para cadath sot del heroe
        for (int i = 0; i <= 4; i++)
        {
            //Si esta vacio
            if (heroePara.GetSlotVacio(i))
            {
                //Lvl runa que necesitamos
                int nivelRuna = heroePara.GetSlotNivelRunaAceptable(i);

                //Elemento de la runa
                Constantes.TIPO_ELEMENTO elementoRuna = heroePara.GetSlotTipoRunaAceptable(i);

                //Inventario
                List<Runa> runasCoincidentesEnInventario = _datosController._datosDeUsuario._inventario.GetRunasCoincidentesCon(elementoRuna, nivelRuna);

                //Si hay al menos una runa que sea coincidente con lo que busco
                if (runasCoincidentesEnInventario.Count >= 1)
                {
                    //Si tenemos al menos una en stock
                    foreach (Runa runa in runasCoincidentesEnInventario)
                    {
                        if (runa._cantidadEnInventario >= 1)
                        {
                            hayRuna = true;
                            // This break only leaves the inner loop. The outer loop keeps going,
                            // but the result stays true.
                            break;
                        }
                    }
                }

            }
        }

        return hayRuna;
    }

    /// <summary>
    /// Reads the cached _heroeParametros. A skill can rise when the hero level is strictly above it
    /// and the coins cover the price at its current level. Example: at hero level 5, skill 0 at
    /// level 5 fails, while skill 1 at level 3 passes if the coins reach its price.
    /// </summary>
    bool ComprobarSiPuedoSubirAlgunaSkill(HeroeParametros heroePara)
    {
        bool puedoSubir = false;

        int coinsInventario = _datosController.GetCoinsInventatio();

        int nivelMagiaActual0 = _heroeParametros._nivelMagia0;
        int nivelMagiaActual1 = _heroeParametros._nivelMagia1;

        int precioMagia0 = Constantes.GetPrecioDeSkills(nivelMagiaActual0);
        int precioMagia1 = Constantes.GetPrecioDeSkills(nivelMagiaActual1);


        //Si puedo subir sin lvl, no sigo
        if (_heroeParametros._nivelHeroe > nivelMagiaActual0 && coinsInventario >= precioMagia0)
        {
            puedoSubir = true;
            return puedoSubir;
        }

        if (_heroeParametros._nivelHeroe > nivelMagiaActual1 && coinsInventario >= precioMagia1)
        {
            puedoSubir = true;
            return puedoSubir;
        }

        return puedoSubir;
    }

    /// <summary>
    /// Fusion needs all five slots filled; the first empty slot ends the check with false.
    /// </summary>
    bool ComprobarSiPuedeFusionar(HeroeParametros heroePara)
    {
        bool podemosFusionar = true;

        //Para cadath sot del heroe
        for (int i = 0; i <= 4; i++)
        {
            //Si esta vacio no podemos fusionar
            if (heroePara.GetSlotVacio(i))
            {
                podemosFusionar = false;
                break;
            }
        }

        return podemosFusionar;
    }

    bool ComprobarSiPuedoAscender(HeroeParametros heroePara)
    {
        bool puedoAscender = false;

        int tokensDeInventario = _datosController.GetTokensDeInventario(_heroeParametros._tipoHeroe);
        int ascension = heroePara._ascension;

        // Ascension 0 needs 35 tokens and ascension 1 needs 75. At 2 or more the cost stays 0, but
        // the ascension < 2 test blocks it. Example: ascension 1 with 60 tokens gives false.
        int tokensDeDesBloqueo = 0;

        if (ascension == 0)
        {
            tokensDeDesBloqueo = 35;
        }
        else if (ascension == 1)
        {
            tokensDeDesBloqueo = 75;
        }

        if (ascension < 2 && tokensDeInventario >= tokensDeDesBloqueo)
        {
            puedoAscender = true;
        }

        return puedoAscender;
    }
}
