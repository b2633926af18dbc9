/*
 * Builds and drives the hero detail panel, which has hero, stats and ascension tabs.
 * FactoryCrearPanel instantiates the prefab and calls Init before Unity's Start runs, so the
 * hero's parameters exist when Start fills in the localized titles. RefrescarPanel is the shared
 * redraw: it rebuilds the rune slots, stats, stars, experience, ascension data and skill prices
 * from the hero's HeroeParametros. Fusion, ascension and skill upgrades change that
 * HeroeParametros object, then redraw through RefrescarPanel, either directly or after their
 * animations finish. Cerrar saves the user data, refreshes the originating BotonHeroe and destroys
 * the panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FichaHeroe : MonoBehaviour
{
    //referencias en escena
    public Text _tituloCarta;
    public Text _textoTiuloSuperior;
    public Text _textoTiuloSkills;
    public Text _textoTiuloRunas;
    public Text _textoTiuloTabHEROE;
    public Text _textoNombreHeroeTabHEROE;
    public Text _textoNombreHeroeTabAscension;
    public Text _textoTiuloTabSTATS;
    public Text _textoTiuloTabASCENSION;
    public Text _textoSkills0;
    public Text _textoSkills1;
    public Text _textoEstadisticasElemento;

    public GameObject _padre;
    private string _nombreHeroe;

    /// <summary>
    /// Set in Init and read by almost every other method, including Start. Any method that runs
    /// before Init would find it null.
    /// </summary>
    private HeroeParametros _heroeParametros;

    // graficos referentes a las runas
    public Image[] _imagenesDeTabs = new Image[3]; // 0 es la imagen del tab 1, 1 es la imagen del tab 2 y 2 es la imagen del tab 3
    public Image[] _imagenesSkills = new Image[28]; // son todas las imagenes que engloban el fondo de las skills
    /// <summary>
    /// Each rune slot is expected to have at least four children. Child 0 is the empty-slot
    /// background and child 1 holds the rune graphic. Child 2 carries both the colored border Image
    /// and the slot Button. Child 3 is an overlay that is shown only while the slot is empty. The
    /// code reads exactly five entries.
    /// </summary>
    public GameObject[] _botonesRunas;
    public GameObject _panelAddRunasPrefab;
    public Image _magia0Image;
    public Image _magia1Image;
    public Text _magia0Texto;
    public Text _magia1Texto;

    // elementos del tab ascension
    public Image _imagenToken;
    public Text _textoToken;
    public Button _botonAscender;
    public Text _textNivelFicha;
    public Image _imageExpFicha;
    public Text _textoExperienciaFicha;
    public Sprite _spriteTabResatado;
    public Sprite _spriteTabNoResatado;
    public Text _textoEstadisticasDescripcion;
    public Button _botonTomos;

    // elementos de fondo que hay que cambiar dependiendo de los estados de pantalla
    public RectTransform _recBackNegro;
    private BotonHeroe _botonHeroe;
    private PanelMain _panelMain;

    // referencias al tab de stats
    public Image _imagenEstMarcoHeroe;
    public Image _imagenEstHeroe;
    public Image _imagenEstElemento;
    public Text _textElemento; // string
    public Image _imagenFuerteCon;
    public Image _imagenDevilCon;
    public Text _textoTituloFuerteCon;
    public Text _textoTituloDevilCon;
    public Text _textoElementoFuerteCon;
    public Text _textoElementoDevilCon;

    //titulos estadisticas
    public Text _textEstPVTitulo;
    public Text _textEstPMTitulo;
    public Text _textEstADTitulo;
    public Text _textEstAPTitulo;
    public Text _textEstCRITitulo;
    public Text _textEstCRIPORTitulo;
    public Text _textEstLSTitulo;
    public Text _textEstBLTitulo;
    public Text _textEstSDTitulo;
    public Text _textEstDPTitulo;
    public Text _textEstDMTitulo;

    // referencias a textos de las estadisticas
    public Text _textEstPV;
    public Text _textEstPM;
    public Text _textEstAD;
    public Text _textEstAP;
    public Text _textEstCRI;
    public Text _textEstCRIPOR;
    public Text _textEstLS;
    public Text _textEstBL;
    public Text _textEstSD;
    public Text _textEstDP;
    public Text _textEstDM;

    // referencias del tab ascension
    public Image _barraTokens;
    /// <summary>
    /// The first `_fusion` children get the activated star sprite. Children 3 and 4 are hidden
    /// until the hero has at least one ascension.
    /// </summary>
    public GameObject _contenedorDeEstrellas;
    public RectTransform _contenedorImagenSkill0;
    public RectTransform _contenedorImagenSkill1;
    public Button _botonSubirSkill0;
    public Button _botonSubirSkill1;
    public Text _textSubirSkill0;
    public Text _textSubirSkill1;
    public ParticleSystem _particulasSkill0;
    public ParticleSystem _particulasSkill1;

    public Button _botonFuion;
    public RectTransform _rectDestinoRunasFusion;
    public Text _textoBotonfusionar;
    /// <summary>
    /// Indexed by `_fusion - 1` during fusion, so it needs at least as many entries as the highest
    /// fusion level, which is 5 here.
    /// </summary>
    public Image[] _estrellasImagenes;

    // referencias para animacion de fusion
    public GameObject _particulaEstrellaPrefab;
    public GameObject _partRunaFollowFuegoPrefab;
    public GameObject _partRunaFollowAguaPrefab;
    public GameObject _partRunaFollowTierraPrefab;
    public GameObject _partRunaFollowOscuroPrefab;
    public GameObject _partRunaFollowAirePrefab;
    /// <summary>
    /// Holds the flying rune copies made by CrearCopiasDeRunasParaAnimacion. Index i belongs to
    /// slot i, and EjecutarUnaRunaFusion reads them back by that index.
    /// </summary>
    private List<GameObject> _copiasDeRunasParaAnimacion = new List<GameObject>();

    // referencias tomos
    public GameObject _popTomosExperienciaPrefab;

    /// <summary>
    /// The panel is parented to the RectTransform of `padre`, then reset to zero local and anchored
    /// position so it sits centered. Init runs right after Instantiate, before Start, which is what
    /// makes `_heroeParametros` available in Start.
    /// </summary>
    public static void FactoryCrearPanel(GameObject prefab, GameObject padre, string nombreHeroe, BotonHeroe botonHeroe)
    {
        var panel = Instantiate(prefab, new Vector3(1.0f, 1.0f, 0f), Quaternion.identity, padre.GetComponent<RectTransform>());
        panel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0.0f);
        panel.GetComponent<FichaHeroe>().Init(nombreHeroe, padre, botonHeroe);
    }

    private void Start()
    {
        // These render-texture cameras are switched on for the panel's lifetime. OnDestroy
        // switches them off again.
        UIController._instanceRef._camaraRenderTextura.gameObject.SetActive(true);
        UIController._instanceRef._camaraRenderTexturaRotacion.gameObject.SetActive(true);
        UIController._instanceRef.AjustarSizeDePanelesSuperiores(_recBackNegro);

        _panelMain = PanelMain._instanceRef;

        // Every key lookup on `CSVReader._localizacion` must exist in the table. It is indexed
        // directly, so a missing key fails here.
        _textoTiuloSuperior.text = CSVReader._localizacion["POP_FICHAHEROE_TITULO_SUPERIOR"];
        _textoTiuloSkills.text = CSVReader._localizacion["POP_FICHAHEROE_TITULO_SKILLS"];
        _textoTiuloRunas.text = CSVReader._localizacion["POP_FICHAHEROE_TITULO_RUNAS"];
        _textoTiuloTabHEROE.text = CSVReader._localizacion["POP_FICHAHEROE_TITULO_HEROE"];
        _textoTiuloTabSTATS.text = CSVReader._localizacion["POP_FICHAHEROE_TITULO_STATS"];
        _textoTiuloTabASCENSION.text = CSVReader._localizacion["POP_FICHAHEROE_TITULO_ASCENSION"];
        _textoSkills0.text = CSVReader._localizacion["POP_FICHAHEROE_BOTON_SKILLS"];
        _textoSkills1.text = CSVReader._localizacion["POP_FICHAHEROE_BOTON_SKILLS"];
        _textoEstadisticasElemento.text = CSVReader._localizacion["POP_FICHAHEROE_ESTADISTICAS_ELEMENTO"];
        _textoBotonfusionar.text = CSVReader._localizacion["POP_FICHAHEROE_BOTON_FUSION"];

        //titulo estadisticas
        _textEstPVTitulo.text = CSVReader._localizacion["STATS_PV"];
        _textEstPMTitulo.text = CSVReader._localizacion["STATS_PM"];
        _textEstADTitulo.text = CSVReader._localizacion["STATS_AD"];
        _textEstAPTitulo.text = CSVReader._localizacion["STATS_AP"];
        _textEstCRITitulo.text = CSVReader._localizacion["STATS_CRI"];
        _textEstCRIPORTitulo.text = CSVReader._localizacion["STATS_PROCRI"];
        _textEstLSTitulo.text = CSVReader._localizacion["STATS_LS"];
        _textEstBLTitulo.text = CSVReader._localizacion["STATS_BL"];
        _textEstSDTitulo.text = CSVReader._localizacion["STATS_SD"];
        _textEstDPTitulo.text = CSVReader._localizacion["STATS_DP"];
        _textEstDMTitulo.text = CSVReader._localizacion["STATS_DM"];

        // This depends on Init having already run, because it reads `_heroeParametros`.
        TextoDescriptivoDeHeroe(_heroeParametros._tipoHeroe);
    }

    private void OnDestroy()
    {
        // Mirrors Start, so closing the panel turns off the two cameras it turned on.
        UIController._instanceRef._camaraRenderTextura.gameObject.SetActive(false);
        UIController._instanceRef._camaraRenderTexturaRotacion.gameObject.SetActive(false);
    }
    /// <summary>
    /// Picks the localized description key from the hero type and writes it into the stats tab. A
    /// hero type outside the five listed cases leaves the description text unchanged and only
    /// prints to the console.
    /// </summary>
    private void TextoDescriptivoDeHeroe(Constantes.TIPO_HEROE tipoHeroe)
    {
        switch (tipoHeroe)
        {
            case Constantes.TIPO_HEROE.Helset:
                _textoEstadisticasDescripcion.text = CSVReader._localizacion["HEROE_HELSET_DESCRIPCION"];
                break;
            case Constantes.TIPO_HEROE.Eteria:
                _textoEstadisticasDescripcion.text = CSVReader._localizacion["HEROE_ETERIA_DESCRIPCION"];
                break;
            case Constantes.TIPO_HEROE.Geris:
                _textoEstadisticasDescripcion.text = CSVReader._localizacion["HEROE_GERIS_DESCRIPCION"];
                break;
            case Constantes.TIPO_HEROE.Venon:
                _textoEstadisticasDescripcion.text = CSVReader._localizacion["HEROE_VENON_DESCRIPCION"];
                break;
            case Constantes.TIPO_HEROE.Mondo:
                _textoEstadisticasDescripcion.text = CSVReader._localizacion["HEROE_MONDO_DESCRIPCION"];
                break;
            default:
                print("Incorrect intelligence level.");
                break;
        }
    }

    public void Init(string nombreHeroe, GameObject padre, BotonHeroe botonHeroe)
    {
        //estado y referencias
        _botonHeroe = botonHeroe;
        // The card title keeps the name as given, while both tab headers show it in upper case.
        _tituloCarta.text = nombreHeroe;
        _textoNombreHeroeTabHEROE.text = nombreHeroe.ToUpper();
        _textoNombreHeroeTabAscension.text = nombreHeroe.ToUpper();
        _padre = padre;
        _nombreHeroe = nombreHeroe;
        // The hero's data is fetched once here and kept for the panel's lifetime. Later changes
        // from fusion, ascension or skills are made on this same object.
        _heroeParametros = DatosController._instanceRef.GetParametroDeHeroe(nombreHeroe);
        /// inits
        InicioFicha();
        AsignarPosicionesDeSlotsDeRunas(this._nombreHeroe);
        AsignarTipoDeSlotsDeRunas(this._nombreHeroe);
        AsignarImagenesDeMagias(this._nombreHeroe);
        AsignaTextoNivelesDeMagias();
        EstablecerImagenHeroe();
        EstablecerSimboloDeElemento();
        ActualizarDatosAscension();
        RefrescarPanel();

        // animacion
        this.transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.4f, 1, 1f);
    }

    public void Cerrar()
    {
        // Saves before destroying, so any fusion, ascension or skill change made while the panel
        // was open is written out. It then refreshes the hero button in the list.
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        DatosController._instanceRef.SaveDatosDeUsuario();
        _botonHeroe.RefrescarUI();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Highlights the tab whose Image has the same GameObject name as the one clicked and resets
    /// the other two. It only swaps sprites; showing and hiding tab content is handled elsewhere.
    /// </summary>
    public void SeleccionDePestaña(Image imagenDeTab)
    {
        SoundController._instanceRef.PlayBotonUIBasico();
        foreach(Image imagen in _imagenesDeTabs)
        {
            if (imagen.name.Equals(imagenDeTab.name))
            {
                imagen.sprite = _spriteTabResatado;
            }
            else
            {
                imagen.sprite = _spriteTabNoResatado;
            }
        }
    }

    /// <summary>
    /// Asigna la posicion de los cinco botones de runas en el panel.
    /// </summary>
    /// <param name="nombreHeroe"></param>
    void AsignarPosicionesDeSlotsDeRunas(string nombreHeroe)
    {
        // Lays the five slots out on a horizontal row centered on the parent. With a spacing of
        // 180 the x positions are -360, -180, 0, 180 and 360.
        float separacion = 180;
        _botonesRunas[0].transform.localPosition = new Vector3((-separacion * 2), 0, 0);
        _botonesRunas[1].transform.localPosition = new Vector3(-separacion, 0, 0);
        _botonesRunas[2].transform.localPosition = new Vector3(0, 0, 0);
        _botonesRunas[3].transform.localPosition = new Vector3(separacion, 0, 0);
        _botonesRunas[4].transform.localPosition = new Vector3((separacion * 2), 0, 0);
    }

    /// <summary>
    /// Cambia el color del borde del slot para asimilar el tipo aceptable de runa.
    /// </summary>
    /// <param name="nombreHeroe"></param>
    void AsignarTipoDeSlotsDeRunas(string nombreHeroe)
    {
        // Gets the hero data again by name rather than using `_heroeParametros`, and colors each
        // slot's border (child 2) from the element that slot accepts.
        HeroeParametros heroe = DatosController._instanceRef.GetParametroDeHeroe(nombreHeroe);
        _botonesRunas[0].transform.GetChild(2).GetComponent<Image>().color = Constantes.TipoElementoAColorDeElemento(heroe.GetSlotTipoRunaAceptable(0));
        _botonesRunas[1].transform.GetChild(2).GetComponent<Image>().color = Constantes.TipoElementoAColorDeElemento(heroe.GetSlotTipoRunaAceptable(1));
        _botonesRunas[2].transform.GetChild(2).GetComponent<Image>().color = Constantes.TipoElementoAColorDeElemento(heroe.GetSlotTipoRunaAceptable(2));
        _botonesRunas[3].transform.GetChild(2).GetComponent<Image>().color = Constantes.TipoElementoAColorDeElemento(heroe.GetSlotTipoRunaAceptable(3));
        _botonesRunas[4].transform.GetChild(2).GetComponent<Image>().color = Constantes.TipoElementoAColorDeElemento(heroe.GetSlotTipoRunaAceptable(4));
    }

    /// <summary>
    /// Redraws each rune slot from the hero data. While fusion is below 5, the slot's old rune
    /// graphics are destroyed, then it shows either the empty state or a freshly built rune, and
    /// its button stays interactable. At fusion 5 or above, the overlay is hidden and the slot
    /// button is disabled.
    /// </summary>
    void RellenarSlotsDeRunas(string nombreHeroe)
    {
        for (int i = 0; i < _botonesRunas.Length; i++)
        {
            // si aun no se ha llegado al limite de fusion del hroe
            if (_heroeParametros._fusion < 5)
            {
                // destruimos lo que hubiera dentro
                if (_botonesRunas[i].transform.GetChild(1).transform.childCount > 0)
                {
                    // Destroy is deferred until the end of the frame, so childCount does not
                    // shrink during this loop and every index up to the original count is visited.
                    for (int ii = 0; ii < _botonesRunas[i].transform.GetChild(1).transform.childCount; ii++)
                    {
                        Destroy(_botonesRunas[i].transform.GetChild(1).transform.GetChild(ii).gameObject);
                    }
                }
                // miramos si la runa de ese slot existe
                if (_heroeParametros.GetSlotVacio(i))
                {
                    //activamos la imagen de fondo whiteSquare
                    _botonesRunas[i].transform.GetChild(0).gameObject.SetActive(true);
                    // Empty slot: the background and the overlay are shown, and the button stays
                    // clickable so a rune can be added.
                    _botonesRunas[i].transform.GetChild(3).gameObject.SetActive(true);
                    _botonesRunas[i].transform.GetChild(2).GetComponent<Button>().interactable = true;
                }
                else
                {
                    //creamos la runa en el slot
                    RunaConstructor.FactoryCrearRuna(_botonesRunas[i].transform.GetChild(1).gameObject, _heroeParametros.GetRunaSlot(i)._tipoDeRuna, _heroeParametros.GetRunaSlot(i)._clase, _heroeParametros.GetRunaSlot(i)._nivelDeRuna);
                    // Filled slot: the rune is built from the slot's type, class and level, and
                    // the empty-slot overlay is hidden.
                    _botonesRunas[i].transform.GetChild(3).gameObject.SetActive(false);
                    _botonesRunas[i].transform.GetChild(2).GetComponent<Button>().interactable = true;
                }
            }
            else
            {
                // At maximum fusion the slots can no longer be edited.
                _botonesRunas[i].transform.GetChild(3).gameObject.SetActive(false);
                _botonesRunas[i].transform.GetChild(2).GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Finds which slot was clicked by comparing GameObject names. The rune selection panel is then
    /// opened for that slot's accepted element and level. If no name matches, the index stays 0 and
    /// the panel opens for the first slot.
    /// </summary>
    public void CrearPanelAddRunas(GameObject boton)
    {
        SoundController._instanceRef.PlayBotonUIBasico();
        int indice = 0;
        for (int i = 0; i < _botonesRunas.Length; i++)
        {
            if (_botonesRunas[i].name == boton.name)
            {
                indice = i;
                break;
            }
        }

        // The accepted level comes from the hero data for this slot, so the selection panel lists
        // runes matching both element and level.
        int nivel = _heroeParametros.GetSlotNivelRunaAceptable(indice); // el nievl con el que se cargara el panel
        Constantes.TIPO_ELEMENTO tipo = _heroeParametros.GetSlotTipoRunaAceptable(indice);
        // The panel is parented to `_padre`, not to this panel, and receives `this` along with the
        // slot index.
        PanelSeleccionRunas.FactoryCrearPanel(_panelAddRunasPrefab, _padre, tipo, nivel, _heroeParametros, indice, this);
    }

    void AsignarImagenesDeMagias(string nombreHeroe)
    {
        // The skill icons are looked up by hero name with the suffix "0" or "1".
        Sprite magia0 = GraficosController._instanceRef.GetSprite(nombreHeroe + "0");
        _magia0Image.sprite = magia0;

        Sprite magia1 = GraficosController._instanceRef.GetSprite(nombreHeroe + "1");
        _magia1Image.sprite = magia1;
    }

    void AsignaTextoNivelesDeMagias()
    {
        // Both skill labels show the localized level word followed by the current skill level.
        // This runs again after each skill upgrade.
        _magia0Texto.text = CSVReader._localizacion["POP_FICHAHEROE_NIVEL"] + " " + (_heroeParametros._nivelMagia0).ToString();
        _magia1Texto.text = CSVReader._localizacion["POP_FICHAHEROE_NIVEL"] + " " + (_heroeParametros._nivelMagia1).ToString();
    }

    private void InicioFicha()
    {
        // The experience bar fill comes from DatosController, while the text shows the current
        // experience over the amount the current level needs.
        _textNivelFicha.text = CSVReader._localizacion["POP_FICHAHEROE_NIVEL"] + " " + _heroeParametros._nivelHeroe.ToString();
        _imageExpFicha.fillAmount = DatosController._instanceRef.GetPorcentajeExperienciaActual(_heroeParametros._nombre);
        _textoExperienciaFicha.text = _heroeParametros.Experiencia.ToString() + "/" + Constantes.GetExperienciaPorNivelDeHeroe(_heroeParametros._nivelHeroe);

        //tab heroe
        _imagenesDeTabs[0].sprite = _spriteTabResatado;
        _imagenesSkills[0].color = Constantes.TipoElementoAColorDeElemento(_heroeParametros._elemento);
        _imagenesSkills[1].color = Constantes.TipoElementoAColorDeElemento(_heroeParametros._elemento);
    }
    /// <summary>
    /// The single redraw path after any data change. It also re-enables the fusion button, which
    /// Fusionar disables while its animation plays.
    /// </summary>
    public void RefrescarPanel()
    {
        RellenarSlotsDeRunas(this._nombreHeroe);
        AsignarEstadisticas();
        RefrescarEstrellas();
        RefrescarExperienciaYNivel();
        ActualizarDatosAscension();
        RefrescarPrecioBotonesSkills();
        _botonFuion.interactable = true;
    }
    /// <summary>
    /// Repeats the experience and level setup from InicioFicha so they update after a change, such
    /// as after the experience tome popup.
    /// </summary>
    private void RefrescarExperienciaYNivel()
    {
        _textNivelFicha.text = CSVReader._localizacion["POP_FICHAHEROE_NIVEL"] + " " + _heroeParametros._nivelHeroe.ToString();
        _imageExpFicha.fillAmount = DatosController._instanceRef.GetPorcentajeExperienciaActual(_heroeParametros._nombre);
        _textoExperienciaFicha.text = _heroeParametros.Experiencia.ToString() + "/" + Constantes.GetExperienciaPorNivelDeHeroe(_heroeParametros._nivelHeroe);
    }

    /// <summary>
    /// Fills the stats tab. Each stat shows a base number and, in aqua, the bonus that equipped
    /// runes add. The hero's stat properties are treated as totals, so the base is the total minus
    /// the rune sum. For example, if VidaMax is 500 and the equipped runes give 120 life, the text
    /// is "380&lt;color=aqua&gt; + 120&lt;/color&gt; ".
    /// </summary>
    public void AsignarEstadisticas()
    {
        // guardamos los datos que se añaden respecto las stats con las runas equipadas
        string aVida = string.Empty;
        // These strings stay empty unless the matching rune sum is positive. A zero or negative
        // sum still gets subtracted from the base but shows no "+" part.
        string aMana = string.Empty;
        string aDamageBasicoAD = string.Empty;
        string aDamageBasicoAp = string.Empty;
        string aDamageCritico = string.Empty;
        string aProbabiCritico = string.Empty;
        string aRoboDeVida = string.Empty;
        string aEsquivo = string.Empty;
        string aVelocidadCorrer = string.Empty;
        string aDefensaFisica = string.Empty;
        string aDefensaMagica = string.Empty;

        List<Runa> runasEquipadas = _heroeParametros.GetTodasLasRunasEquipadas();
        float sumaVida = 0;
        float sumaMana = 0;
        float sumaDamageBasicoAD = 0;
        float sumaDamageBasicoAp = 0;
        float sumaDamageCritico = 0;
        float sumaProbabiCritico = 0;
        float sumaRoboDeVida = 0;
        float sumaEsquivo = 0;
        float sumaVelocidadCorrer = 0;
        float sumaDefensaFisica = 0;
        float sumaDefensaMagica = 0;

        // mira y suma el valor de todas las runas
        if (runasEquipadas.Count > 0)
        {
            // Each rune adds to every stat. The dodge total is built from the rune's `_bloqueo`
            // field.
            foreach (Runa runa in runasEquipadas)
            {
                sumaVida += runa.Vida;
                sumaMana += runa._mana;
                sumaDamageBasicoAD += runa._damageFisico;
                sumaDamageBasicoAp += runa._damageMagico;
                sumaDamageCritico += runa._damageCritico;
                sumaProbabiCritico += runa._probabilidadCritico;
                sumaRoboDeVida += runa._roboDeVida;
                sumaEsquivo += runa._bloqueo;
                sumaVelocidadCorrer += runa._velocidad;
                sumaDefensaMagica += runa._defensaMagica;
                sumaDefensaFisica += runa._defensaFisica;
            }
        }

        // asigna el resultado a los string de suma a la base...
        if (sumaVida > 0) { aVida = " + " + sumaVida.ToString(); }
        // Only positive sums get the " + value" text, which uses the float's default ToString
        // formatting.
        if (sumaMana > 0) { aMana = " + " + sumaMana.ToString(); }
        if (sumaDamageBasicoAD > 0) { aDamageBasicoAD = " + " + sumaDamageBasicoAD.ToString(); }
        if (sumaDamageBasicoAp > 0) { aDamageBasicoAp = " + " + sumaDamageBasicoAp.ToString(); }
        if (sumaDamageCritico > 0) { aDamageCritico = " + " + sumaDamageCritico.ToString(); }
        if (sumaProbabiCritico > 0) { aProbabiCritico = " + " + sumaProbabiCritico.ToString(); }
        if (sumaRoboDeVida > 0) { aRoboDeVida = " + " + sumaRoboDeVida.ToString(); }
        if (sumaEsquivo > 0) { aEsquivo = " + " + sumaEsquivo.ToString(); }
        if (sumaVelocidadCorrer > 0) { aVelocidadCorrer = " + " + sumaVelocidadCorrer.ToString(); }
        if (sumaDefensaMagica > 0) { aDefensaMagica = " + " + sumaDefensaMagica.ToString(); }
        if (sumaDefensaFisica > 0) { aDefensaFisica = " + " + sumaDefensaFisica.ToString(); }

        String colorEnter = "<color=aqua>";
        String colorExit = "</color> ";

        // valores de stats
        _textEstPV.text = (_heroeParametros.VidaMax - sumaVida).ToString("0") + colorEnter + aVida + colorExit;
        // The format strings set the precision of the base value. Life, mana and both damage types
        // are whole numbers, critical damage, critical chance, life steal and dodge use three
        // decimals, speed uses two and defenses use one. The color tags are always added, even
        // around an empty bonus.
        _textEstPM.text = (_heroeParametros.ManaMax - sumaMana).ToString("0") + colorEnter + aMana + colorExit;
        _textEstAD.text = (_heroeParametros.DamageBasicoAD - sumaDamageBasicoAD).ToString("0") + colorEnter + aDamageBasicoAD + colorExit;
        _textEstAP.text = (_heroeParametros.DamageBasicoAP - sumaDamageBasicoAp).ToString("0") + colorEnter + aDamageBasicoAp + colorExit;
        _textEstCRI.text = (_heroeParametros.DamageCritico - sumaDamageCritico).ToString("0.000") + colorEnter + aDamageCritico + colorExit;
        _textEstCRIPOR.text = (_heroeParametros.ProbabiCritico - sumaProbabiCritico).ToString("0.000") + colorEnter + aProbabiCritico + colorExit;
        _textEstLS.text = (_heroeParametros.RoboDeVidaPorcentaje - sumaRoboDeVida).ToString("0.000") + colorEnter + aRoboDeVida + colorExit;
        _textEstBL.text = (_heroeParametros.EsquivoPorcentaje - sumaEsquivo).ToString("0.000") + colorEnter + aEsquivo + colorExit;
        _textEstSD.text = (_heroeParametros.VelocidadCorrer - sumaVelocidadCorrer).ToString("0.00") + colorEnter + aVelocidadCorrer + colorExit;
        _textEstDP.text = (_heroeParametros.DefensaFisica - sumaDefensaFisica).ToString("0.0") + colorEnter + aDefensaFisica + colorExit;
        _textEstDM.text = (_heroeParametros.DefensaMagica - sumaDefensaMagica).ToString("0.0") + colorEnter + aDefensaMagica + colorExit;
    }

    private void EstablecerImagenHeroe()
    {
        // The portrait sprite is looked up by hero name plus "_Gameplay". The frame is then tinted
        // by the hero's element.
        Sprite spriteHeroe = GraficosController._instanceRef.GetSprite(_heroeParametros._nombre + "_Gameplay");
        _imagenEstHeroe.sprite = spriteHeroe;
        switch (_heroeParametros._elemento)
        {
            case Constantes.TIPO_ELEMENTO.Fuego:
                _imagenEstMarcoHeroe.color = Constantes.COLOR_FUEGO;
                break;
            case Constantes.TIPO_ELEMENTO.Tierra:
                _imagenEstMarcoHeroe.color = Constantes.COLOR_TIERRA;
                break;
            case Constantes.TIPO_ELEMENTO.Aire:
                _imagenEstMarcoHeroe.color = Constantes.COLOR_AIRE;
                break;
            case Constantes.TIPO_ELEMENTO.Oscuro:
                _imagenEstMarcoHeroe.color = Constantes.COLOR_OSCURO;
                break;
            case Constantes.TIPO_ELEMENTO.Agua:
                _imagenEstMarcoHeroe.color = Constantes.COLOR_AGUA;
                break;
            default:
                print("Incorrect intelligence level.");
                break;
        }
    }

    /// <summary>
    /// Shows the hero's element with its icon and localized name, plus the element it is strong
    /// against and the one it is weak to. The five cases form a cycle in which each element is
    /// strong against the next and weak to the previous one: fuego, tierra, aire, oscuro, agua,
    /// then back to fuego. For example, tierra is strong against aire and weak to fuego.
    /// </summary>
    public void EstablecerSimboloDeElemento()
    {
        switch (_heroeParametros._elemento)
        {
            case Constantes.TIPO_ELEMENTO.Fuego:
                _imagenEstElemento.sprite = GraficosController._instanceRef.GetSprite("fuego");
                _textElemento.text = CSVReader._localizacion["fuego"];
                _imagenFuerteCon.sprite = GraficosController._instanceRef.GetSprite("tierra");
                _imagenDevilCon.sprite = GraficosController._instanceRef.GetSprite("agua");

                _textoTituloFuerteCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_FUERTECON"] + ":";
                _textoTituloDevilCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_DEVILCON"] + ":";
                _textoElementoFuerteCon.text = CSVReader._localizacion["tierra"];
                _textoElementoDevilCon.text = CSVReader._localizacion["agua"];
                break;
            case Constantes.TIPO_ELEMENTO.Tierra:
                _imagenEstElemento.sprite = GraficosController._instanceRef.GetSprite("tierra");
                _textElemento.text = CSVReader._localizacion["tierra"];

                _imagenFuerteCon.sprite = GraficosController._instanceRef.GetSprite("aire");
                _imagenDevilCon.sprite = GraficosController._instanceRef.GetSprite("fuego");

                _textoTituloFuerteCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_FUERTECON"] + ":";
                _textoTituloDevilCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_DEVILCON"] + ":";
                _textoElementoFuerteCon.text = CSVReader._localizacion["aire"];
                _textoElementoDevilCon.text = CSVReader._localizacion["fuego"];
                break;

            case Constantes.TIPO_ELEMENTO.Aire:
                _imagenEstElemento.sprite = GraficosController._instanceRef.GetSprite("aire");
                _textElemento.text = CSVReader._localizacion["aire"];

                _imagenFuerteCon.sprite = GraficosController._instanceRef.GetSprite("oscuro");
                _imagenDevilCon.sprite = GraficosController._instanceRef.GetSprite("tierra");

                _textoTituloFuerteCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_FUERTECON"] + ":";
                _textoTituloDevilCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_DEVILCON"] + ":";
                _textoElementoFuerteCon.text = CSVReader._localizacion["oscuro"];
                _textoElementoDevilCon.text = CSVReader._localizacion["tierra"];
                break;

            case Constantes.TIPO_ELEMENTO.Oscuro:
                _imagenEstElemento.sprite = GraficosController._instanceRef.GetSprite("oscuro");
                _textElemento.text = CSVReader._localizacion["oscuro"];

                _imagenFuerteCon.sprite = GraficosController._instanceRef.GetSprite("agua");
                _imagenDevilCon.sprite = GraficosController._instanceRef.GetSprite("aire");

                _textoTituloFuerteCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_FUERTECON"] + ":";
                _textoTituloDevilCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_DEVILCON"] + ":";
                _textoElementoFuerteCon.text = CSVReader._localizacion["agua"];
                _textoElementoDevilCon.text = CSVReader._localizacion["aire"];
                break;

            case Constantes.TIPO_ELEMENTO.Agua:
                _imagenEstElemento.sprite = GraficosController._instanceRef.GetSprite("agua");
                _textElemento.text = CSVReader._localizacion["agua"];

                _imagenFuerteCon.sprite = GraficosController._instanceRef.GetSprite("fuego");
                _imagenDevilCon.sprite = GraficosController._instanceRef.GetSprite("oscuro");

                _textoTituloFuerteCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_FUERTECON"] + ":";
                _textoTituloDevilCon.text = CSVReader._localizacion["POP_FICHAHEROE_STATS_DEVILCON"] + ":";
                _textoElementoFuerteCon.text = CSVReader._localizacion["fuego"];
                _textoElementoDevilCon.text = CSVReader._localizacion["oscuro"];
                break;
            default:
                print("Incorrect.");
                break;
        }
    }

    public void CrearPanelElementos()
    {
        // Opens the element information panel through GameController; this panel keeps no
        // reference to it.
        GameController._instanceRef.CrearPanelElementosInformativos();
    }

    // TAB ASCENSION ************
    public void ActualizarDatosAscension()
    {
        // Reads the token count for this hero type, updates the fill bar, and sets the token icon
        // from the hero's token data.
        int tokensEnInventario = DatosController._instanceRef.GetTokensDeInventario(_heroeParametros._tipoHeroe);
        RefrescarBarraDeTokens(tokensEnInventario);
        TokenHeroe tokenDelHeroe = DatosController._instanceRef.GetTokenDatosGenerales(_heroeParametros._tipoHeroe);
        _imagenToken.sprite = tokenDelHeroe.GetSprite();

        // establecemos el texto de tolens en el boton para ascender
        if (_heroeParametros._ascension==0)
        {
            // The goal shown is 35 tokens before the first ascension and 75 after it. These are
            // the same thresholds SePuedeAscender and Ascender use.
            _textoToken.text = tokensEnInventario.ToString() + "/" + 35.ToString();
        }
        else
        {
            _textoToken.text = tokensEnInventario.ToString() + "/" + 75.ToString();
        }

        // Also updates the hero button's portrait, since ascension can change it, and redraws the
        // stars.
        _botonHeroe.ActualizarImagenHeroe();
        RefrescarEstrellasParaAscension();
    }

    /// <summary>
    /// Mira si numero de tokens es mayor o igual a el precio de la ascension y compara la fusion con el que necesita para ascender.
    /// </summary>
    /// <returns></returns>
    bool SePuedeAscender()
    {
        // Ascension needs the token cost (35 and fusion 3 at ascension 0, otherwise 75 and fusion
        // 5) and an ascension below 2. Besides returning the result, it rewrites the token text
        // and shows a floating message over the ascend button. Missing tokens are reported first;
        // missing fusion is reported only when there are enough tokens. At ascension 2 or above
        // with both met, it returns false with no message.
        bool sePuedeAscender = false;
        int tokensEnInventario = DatosController._instanceRef.GetTokensDeInventario(_heroeParametros._tipoHeroe);
        int numeroParaAscender = 0;
        int fusionNecesaria = 0;
        if (_heroeParametros._ascension == 0)
        {
            _textoToken.text = tokensEnInventario.ToString() + "/" + 35.ToString();
            numeroParaAscender = 35;
            fusionNecesaria = 3;
        }
        else
        {
            _textoToken.text = tokensEnInventario.ToString() + "/" + 75.ToString();
            numeroParaAscender = 75;
            fusionNecesaria = 5;
        }

        // The `_ascension < 2` check caps the hero at two ascensions.
        if(tokensEnInventario >= numeroParaAscender && _heroeParametros._fusion >= fusionNecesaria && _heroeParametros._ascension < 2)
        {
            sePuedeAscender = true;
        }
        else
        {
            sePuedeAscender = false;
        }

        if (tokensEnInventario < numeroParaAscender)
        {
            string msg = CSVReader._localizacion["TEXTO_FLOATANTE_NO_TOKEN"];
            FloatingTextController.CreateFloatingTextGenerico(msg, _botonAscender.transform);
        }

        else if(_heroeParametros._fusion < fusionNecesaria)
        {
            string msg = CSVReader._localizacion["TEXTO_FLOATANTE_NO_ESTRELLAS"];
            FloatingTextController.CreateFloatingTextGenerico(msg, _botonAscender.transform);
        }

        return sePuedeAscender;
    }

    /// <summary>
    /// Elimina el token del inventario y aumenta la ascension del heroe en 1.
    /// </summary>
    public void Ascender()
    {
        // SePuedeAscender runs first, and it may show a floating message. Only when it passes is
        // the button disabled, the particles played and the tokens removed. The cost is chosen
        // from the ascension value before it is incremented: 35 at ascension 0, 75 after.
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        if (!SePuedeAscender())
        {
            return; // si no se puede ascendir termina la funcion
        }
        _botonAscender.interactable = false;
        ParticulasAscension();
        TokenHeroe tokenDelHeroe = DatosController._instanceRef.GetTokenDatosGenerales(_heroeParametros._tipoHeroe);
        int numeroParaAscender = 0;
        if (_heroeParametros._ascension == 0)
        {
            numeroParaAscender = 35;
        }
        else
        {
            numeroParaAscender = 75;
        }
        DatosController._instanceRef.BorrarTokenDeInventarioPorCantidad(tokenDelHeroe, numeroParaAscender);

        // analitica
        AnaliticsController._analiticsPack.heroUpgradeAscensionLevel = _heroeParametros._ascension;
        // The analytics fields record the hero's state before the ascension value is incremented
        // below.
        AnaliticsController._analiticsPack.heroUpgradeLevel = _heroeParametros._nivelHeroe;
        AnaliticsController._analiticsPack.heroUpgradeName = _heroeParametros._nombre;
        AnaliticsController._analiticsPack.heroUpgradeStars = _heroeParametros._fusion;
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.LOSS.ToString();

        List<Item> listaItemsInventario = new List<Item>();
        Item itemInventarioGastado = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(tokenDelHeroe._referencia);
        // The spent item is a copy taken from the general item dictionary, so setting its quantity
        // only affects the analytics product.
        itemInventarioGastado._SetCantidad(numeroParaAscender - 1); // hay que tener en cuenta que siempre que se descuenten items de arceites de hroe hay que guardar el stock anterior que será restado.
        listaItemsInventario.Add(itemInventarioGastado);
        DeltaDNA.Product dainaProduct = AnaliticsController.GetProduct(listaItemsInventario, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
        AnaliticsController._instanceRef.HeroAscend(dainaProduct);

        // comprobamos que no se haya ascendido previamente
        if (_heroeParametros._ascension < 2)
        {
            // The increment happens here, after the tokens are removed. ActualizarPlayerMain runs
            // 2.5 seconds later so the particles can play first. Invoke finds the method by its
            // string name, so renaming ActualizarPlayerMain would silently stop the call.
            _heroeParametros._ascension++;
            Invoke("ActualizarPlayerMain", 2.5f);
        }
    }

    /// <summary>
    /// Rebuilds the main player through PanelMain, then redraws this panel, which updates the token
    /// bar and stars for the new ascension.
    /// </summary>
    private void ActualizarPlayerMain()
    {
        _panelMain.InstanciarPlayerMain();
        RefrescarPanel();
    }

    /// <summary>
    /// Pone en el fillamount de la barra de tokens la cantidad de tokens actuales entre los tokens necesarios para la ascension.
    /// </summary>
    public void RefrescarBarraDeTokens(int tokensEnInventario)
    {
        // The fill is tokens divided by the cost for the current ascension, capped at 1. For
        // example, 20 tokens at ascension 0 gives 20/35 ≈ 0.57, 40 tokens gives 1, and 20 tokens
        // after ascending gives 20/75 ≈ 0.27.
        float fillTokens = 0;
        if(_heroeParametros._ascension == 0)
        {
            fillTokens = tokensEnInventario / 35f;
        }
        else
        {
            fillTokens = tokensEnInventario / 75f;
        }
        if (fillTokens >= 1) { fillTokens = 1; }
        _barraTokens.fillAmount = fillTokens;
    }

    /// <summary>
    /// Activa o descativa las estrellas del contenedor dependiendo de las ascensiones que tenga el heroe.
    /// </summary>
    public void RefrescarEstrellasParaAscension()
    {
        // Children 3 and 4 of the star container only appear after the first ascension. The loop
        // then marks the first `_fusion` stars as activated. It only ever sets the activated
        // sprite, so it relies on fusion not going down while the panel is open.
        if (_heroeParametros._ascension <= 0)
        {
            _contenedorDeEstrellas.transform.GetChild(3).gameObject.SetActive(false);
            _contenedorDeEstrellas.transform.GetChild(4).gameObject.SetActive(false);
        }
        else if(_heroeParametros._ascension > 0)
        {
            _contenedorDeEstrellas.transform.GetChild(3).gameObject.SetActive(true);
            _contenedorDeEstrellas.transform.GetChild(4).gameObject.SetActive(true);
        }

        for (int i = 0; i < _heroeParametros._fusion; i++)
        {
            _contenedorDeEstrellas.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = GraficosController._instanceRef.GetSprite("estrellaActivada");
        }
    }
    private void ParticulasAscension()
    {
        // The particle effect lives on UIController, not on this panel.
        UIController._instanceRef.EjecutarParticulasAscension();
    }

    /// <summary>
    /// Each button shows the price of raising that skill from its current level.
    /// </summary>
    public void RefrescarPrecioBotonesSkills()
    {
        int nivelSkill0 = _heroeParametros._nivelMagia0;
        int nivelSkill1 = _heroeParametros._nivelMagia1;
        _textSubirSkill0.text = Constantes.GetPrecioDeSkills(nivelSkill0).ToString();
        _textSubirSkill1.text = Constantes.GetPrecioDeSkills(nivelSkill1).ToString();
    }

    /// <summary>
    /// Funcion para subir el nivel de la skill 0. Mira si se puede subir con el nivel del heore y que tengas el oro para subir el nivel del skill.
    /// Si las condiciones se cumplen reproduce el sonido, baja el oro y sube de nivel la skill, refresca el texto de los niveles de las skills y hacer la animacion de la copa de la skill.
    /// </summary>
    public void SubirNivelSkill0()
    {
        // primero miramos si se puede subir de nievl el skill con el nivel del heroe
        if (_heroeParametros._nivelMagia0 < _heroeParametros._nivelHeroe)
        {
            // Si se puede subir miramos si tenemos los recursos necesarios
            if (DatosController._instanceRef.GetCoinsInventatio() >= Constantes.GetPrecioDeSkills(_heroeParametros._nivelMagia0))
            {
                // Charges the price for the current level, then raises the level, so the analytics
                // entry and the coins charged both use the level before the upgrade. Skills cannot
                // pass the hero level. For example, a hero at level 5 with skill 0 at level 5 gets
                // the "no skill" message instead.
                AnaliticasHeroSkillLevelUp(1, _heroeParametros._nivelMagia0, Constantes.GetPrecioDeSkills(_heroeParametros._nivelMagia0));
                DatosController._instanceRef.RestarCoinsACoinsInventario(Constantes.GetPrecioDeSkills(_heroeParametros._nivelMagia0));
                _heroeParametros._nivelMagia0++;
                AsignaTextoNivelesDeMagias();
                _particulasSkill0.Play();
                // Any running shake with the same id is completed first, so fast repeated upgrades
                // do not stack scale tweens on the skill image.
                DOTween.Complete("skill0Shake");
                _contenedorImagenSkill0.DOShakeScale(0.5f, 1, 10, 90, true).SetId("skill0Shake");
                RefrescarPrecioBotonesSkills();
                SoundController._instanceRef.PlaySubirHabilidad();
            }
            else
            {
                SoundController._instanceRef.PlayBotonUICerrarPanel();
                string msg = CSVReader._localizacion["TEXTO_FLOTANTE_NO_ORO_SKILL"];
                // The failure messages are placed over the fusion button, not over the skill
                // button.
                FloatingTextController.CreateFloatingTextGenerico(msg, _botonFuion.transform);
            }
        }
        else
        {
            SoundController._instanceRef.PlayBotonUICerrarPanel();
            string msg = CSVReader._localizacion["TEXTO_FLOTANTE_NO_SKILL"];
            FloatingTextController.CreateFloatingTextGenerico(msg, _botonFuion.transform);
        }
    }

    /// <summary>
    /// Funcion para subir el nivel de la skill 1. Mira si se puede subir con el nivel del heore y que tengas el oro para subir el nivel del skill.
    /// Si las condiciones se cumplen reproduce el sonido, baja el oro y sube de nivel la skill, refresca el texto de los niveles de las skills y hacer la animacion de la copa de la skill.
    /// </summary>
    public void SubirNivelSkill1()
    {
        // Same rules as SubirNivelSkill0, applied to skill 1. The analytics number is 2 here and 1
        // for skill 0.
        if (_heroeParametros._nivelMagia1 < _heroeParametros._nivelHeroe)
        {
            // Si se puede subir miramos si tenemos los recursos necesarios
            if (DatosController._instanceRef.GetCoinsInventatio() >= Constantes.GetPrecioDeSkills(_heroeParametros._nivelMagia1))
            {
                AnaliticasHeroSkillLevelUp(2, _heroeParametros._nivelMagia1, Constantes.GetPrecioDeSkills(_heroeParametros._nivelMagia1));
                DatosController._instanceRef.RestarCoinsACoinsInventario(Constantes.GetPrecioDeSkills(_heroeParametros._nivelMagia1));
                _heroeParametros._nivelMagia1++;
                AsignaTextoNivelesDeMagias();
                _particulasSkill1.Play();
                DOTween.Complete("skill1Shake");
                // Uses its own tween id, so the shakes of the two skills do not cancel each other.
                _contenedorImagenSkill1.DOShakeScale(0.5f, 1, 10, 90, true).SetId("skill1Shake");
                RefrescarPrecioBotonesSkills();
                SoundController._instanceRef.PlaySubirHabilidad();
            }
            else
            {
                SoundController._instanceRef.PlayBotonUICerrarPanel();
                string msg = CSVReader._localizacion["TEXTO_FLOTANTE_NO_ORO_SKILL"];
                FloatingTextController.CreateFloatingTextGenerico(msg, _botonFuion.transform);
            }
        }
        else
        {
            SoundController._instanceRef.PlayBotonUICerrarPanel();
            string msg = CSVReader._localizacion["TEXTO_FLOTANTE_NO_SKILL"];
            FloatingTextController.CreateFloatingTextGenerico(msg, _botonFuion.transform);
        }
    }
    // ****************

    // ANALITICS

    /// <param name="dineroGastado">Dinero que se gasta en subir la skill</param>
    private void AnaliticasHeroSkillLevelUp(int numeSkill, int nivelDeSkillAntesDeSubirla, int dineroGastado)
    {
        // Fills the shared analytics pack with the hero state and the skill level before the
        // upgrade. The product is built with an empty item list and the coins spent as the amount.
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.hero.ToString();
        AnaliticsController._analiticsPack.heroUpgradeAscensionLevel = _heroeParametros._ascension;
        AnaliticsController._analiticsPack.heroUpgradeLevel = _heroeParametros._nivelHeroe;
        AnaliticsController._analiticsPack.heroUpgradeName = _heroeParametros._nombre;
        AnaliticsController._analiticsPack.heroUpgradeStars = _heroeParametros._fusion;
        AnaliticsController._analiticsPack.heroUpgradeSkillLevel = nivelDeSkillAntesDeSubirla;
        AnaliticsController._analiticsPack.heroUpgradeSkillNumber = numeSkill;
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.LOSS.ToString();
        // The transaction name joins the hero name and the skill number, for example "Helset_1".
        AnaliticsController._analiticsPack.transactionName = _heroeParametros._nombre + "_" + numeSkill.ToString();

        List<Item> listaItemsInventarioGastados = new List<Item>();

        DeltaDNA.Product dainaProduct = AnaliticsController.GetProduct(listaItemsInventarioGastados, dineroGastado, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);

        AnaliticsController._instanceRef.HeroSkillLevelUp(dainaProduct);
    }

    /// <summary>
    /// Checks exactly five slots and returns false at the first empty one.
    /// </summary>
    public bool TodosLosSlotsLlenos()
    {
        bool llenos = true;
        for (int i = 0; i < 5; i++)
        {
            if (_heroeParametros.GetSlotVacio(i))
            {
                llenos = false; break;
            }
        }
        return llenos;
    }
    /// <summary>
    /// Fusion only runs below fusion 5, with all five slots filled and runes that HeroeParametros
    /// accepts. Otherwise a floating message explains why; at fusion 5 or above, nothing happens at
    /// all. The failure message shows the level the runes need, which is the current fusion plus
    /// one.
    /// </summary>
    public void Fusionar()
    {
        if (_heroeParametros._fusion < 5)
        {
            if (!TodosLosSlotsLlenos())
            {
                SoundController._instanceRef.PlayBotonUICerrarPanel();
                string msg_slotsIncompletos = CSVReader._localizacion["TEXTO_FLOATANTE_SLOTS_RUNAS_INCOMPLETOS"];
                FloatingTextController.CreateFloatingTextGenerico(msg_slotsIncompletos, _botonFuion.transform);
                return;
            }

            if (_heroeParametros.RunasAceptablesParaFusionar())
            {
                SoundController._instanceRef.PlayFusionarRunas();
                // The button stays disabled until the RefrescarPanel call at the end of the star
                // animation.
                _botonFuion.interactable = false;

                // The increment comes before AnimacionFusion because the animation targets the
                // star at `_fusion - 1`. The copies are created right after the sequences are
                // built. Their callbacks run on later tween updates, so
                // `_copiasDeRunasParaAnimacion` is already filled when EjecutarUnaRunaFusion reads
                // it. Rune stats are added to the hero last.
                _heroeParametros._fusion++;
                AnimacionFusion();
                CrearCopiasDeRunasParaAnimacion();
                _heroeParametros.SumarEstadisticasRunasFusion();
            }
            else
            {
                SoundController._instanceRef.PlayBotonUICerrarPanel();
                string msg = CSVReader._localizacion["TEXTO_FLOTANTE_RUNAS_DE_NIVEL"] + " " + (_heroeParametros._fusion + 1).ToString();
                FloatingTextController.CreateFloatingTextGenerico(msg, _botonFuion.transform);
            }
        }
    }

    void CrearCopiasDeRunasParaAnimacion()
    {
        List<Runa> runasEquipadas = _heroeParametros.GetTodasLasRunasEquipadas();
        _copiasDeRunasParaAnimacion.Clear();
        for (int i = 0; i < 5; i++)
        {
            Runa copiaRuna = DatosController._instanceRef.GetCopiaDeRuna(runasEquipadas[i]._referencia);
            _copiasDeRunasParaAnimacion.Add(RunaConstructor.FactoryCrearRunaYDevuelta(_botonesRunas[i], copiaRuna._tipoDeRuna, copiaRuna._clase, copiaRuna._nivelDeRuna));
        }

        // quitamos las runas viejas de los huecos
        for (int i = 0; i < 5; i++)
        {
            // Removes the first child of each slot's rune container, which is the rune graphic
            // RellenarSlotsDeRunas created.
            Destroy(_botonesRunas[i].transform.GetChild(1).gameObject.transform.GetChild(0).gameObject);
        }


    }

    void AnimacionFusion()
    {
        /// animacion de las runas
        var secuencia = DOTween.Sequence();
        // Launches the five rune flights 0.2 seconds apart, at 0, 0.2, 0.4, 0.6 and 0.8 seconds.
        // Each flight lasts 1.8 seconds, so the last copy disappears at about 2.6 seconds.
        float delayRunavolando = 0.2f;
        secuencia.AppendInterval(0.0f);
        secuencia.AppendCallback(() => { EjecutarUnaRunaFusion(0); });
        secuencia.AppendInterval(delayRunavolando);
        secuencia.AppendCallback(() => { EjecutarUnaRunaFusion(1); });
        secuencia.AppendInterval(delayRunavolando);
        secuencia.AppendCallback(() => { EjecutarUnaRunaFusion(2); });
        secuencia.AppendInterval(delayRunavolando);
        secuencia.AppendCallback(() => { EjecutarUnaRunaFusion(3); });
        secuencia.AppendInterval(delayRunavolando);
        secuencia.AppendCallback(() => { EjecutarUnaRunaFusion(4); });
        // animacion de las estrellas
        var secuenciaEstrellas = DOTween.Sequence();
        // The star sequence waits 2.4 seconds. It then activates the new star, spawns its particle
        // and shakes it for 0.5 seconds. RefrescarPanel runs after the shake, about 2.9 seconds
        // in, which rebuilds the slots and re-enables the fusion button.
        secuenciaEstrellas.AppendInterval(2.4f);
        secuenciaEstrellas.AppendCallback(() => { CambiarImagenDeEstrella(_heroeParametros._fusion - 1); });
        secuenciaEstrellas.AppendCallback(() => { GameController._instanceRef.InstanciarPrefab(_particulaEstrellaPrefab, Vector3.zero, _estrellasImagenes[_heroeParametros._fusion - 1].gameObject); });
        secuenciaEstrellas.Append(_estrellasImagenes[_heroeParametros._fusion - 1].gameObject.transform.DOShakeScale(0.5f, 1, 10, 90, true));
        secuenciaEstrellas.AppendCallback(() => { RefrescarPanel(); });
    }

    /// <summary>
    /// Moves copy `indice` in world space to the new star's position over 1.5 seconds, adding 820
    /// degrees of rotation around z along the way. A separate sequence waits 1.3 seconds and then
    /// scales it to zero over 0.5 seconds, so it shrinks during the last 0.2 seconds of the flight
    /// and just after.
    /// </summary>
    private void EjecutarUnaRunaFusion(int indice)
    {
        Vector3 destino = Vector3.zero;
        destino = _estrellasImagenes[_heroeParametros._fusion-1].transform.position;
        SetParticulaRunaSeguimiento(indice);
        _copiasDeRunasParaAnimacion[indice].transform.DOMove(destino, 1.5f).SetEase(Ease.InQuad);
        _copiasDeRunasParaAnimacion[indice].transform.DOLocalRotate(new Vector3(0, 0, 820), 1.5f, RotateMode.LocalAxisAdd).SetEase(Ease.InQuad);
        var secuencia = DOTween.Sequence();
        secuencia.PrependInterval(1.3f);
        secuencia.Append(_copiasDeRunasParaAnimacion[indice].transform.DOScale(Vector3.zero, 0.5f));
    }

    private void CambiarImagenDeEstrella(int indice)
    {
        _estrellasImagenes[indice].sprite = GraficosController._instanceRef.GetSprite("estrellaActivada");
    }

    /// <summary>
    /// Marks the first `_fusion` stars of `_estrellasImagenes` as activated. Fusion 3 lights
    /// indices 0 to 2.
    /// </summary>
    private void RefrescarEstrellas()
    {
        for (int i = 0; i < _heroeParametros._fusion; i++)
        {
            _estrellasImagenes[i].sprite = GraficosController._instanceRef.GetSprite("estrellaActivada");
        }
    }

    /// <summary>
    /// Chooses the trail prefab from the element the slot accepts, not from the rune itself. The
    /// fire prefab stays as the default for any other value. The particle is parented to the flying
    /// copy so it follows the copy's movement.
    /// </summary>
    private void SetParticulaRunaSeguimiento(int indice)
    {
        GameObject particulaPrefab = _partRunaFollowFuegoPrefab;
        switch (_heroeParametros.GetSlotTipoRunaAceptable(indice))
        {
            case Constantes.TIPO_ELEMENTO.Fuego: particulaPrefab = _partRunaFollowFuegoPrefab; break;
            case Constantes.TIPO_ELEMENTO.Agua: particulaPrefab = _partRunaFollowAguaPrefab; break;
            case Constantes.TIPO_ELEMENTO.Tierra: particulaPrefab = _partRunaFollowTierraPrefab; break;
            case Constantes.TIPO_ELEMENTO.Aire: particulaPrefab = _partRunaFollowAirePrefab; break;
            case Constantes.TIPO_ELEMENTO.Oscuro: particulaPrefab = _partRunaFollowOscuroPrefab; break;
            default:
                print("Incorrect intelligence level.");
                break;
        }

        GameController._instanceRef.InstanciarPrefab(particulaPrefab, Vector3.zero, _copiasDeRunasParaAnimacion[indice]);
    }

    public void AbrirPopTomosExperiencia()
    {
        SoundController._instanceRef.PlayBotonUIBasico();
        // The tome popup is parented to `_padre` and receives this panel together with the hero
        // data.
        PopTomosExperiencia.FactoryCrearPanel(_popTomosExperienciaPrefab, _padre, _heroeParametros, this);
    }
}
