/*
 * Unity UI component that shows one mission in the missions panel and handles claiming its reward.
 * SetMision fills the texts, counter and button from a Mision, or shows an empty slot for null.
 * ReclamarPremio pays a finished mission, updates the user data, refreshes the special mission
 * through PanelMisiones, saves, and sends analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MisionSlot : MonoBehaviour {

    public GameObject _contenedor;
    public Image _imagen;
    public Sprite _spriteDeContenedorMisionVacia;

    public Text _textoTitulo;
    public Text _textoDescripcion;
    public Text _textoElementos;
    public Image _spriteDeElementos;
    public Button _boton;
    public Image _imagenDeBoton;
    public Sprite _spriteDeBotonNoCompletado;
    public Sprite _spriteDeBotonSiCompletado;
    public Text _botonTexto;
    public Text _botonTextoCantidad;
    public Image _botonImagenMoneda;
    public Sprite _spriteDeElementosCompletados;
    public ParticleSystem _particula;
    public EFXBrilloVertical _efx;

    private Mision _mision;

    public GameObject _particulasGuiadasGemas;

    /// <summary>
    /// Unity calls Start before the slot's first frame, so _mision is set here only if SetMision
    /// ran earlier. The effect plays in its first-time form once per mission, and _mostradaEnPanel
    /// keeps later showings on the other form.
    /// </summary>
    void Start () {
        if (_mision != null)
        {
            if (_efx != null)
            {
                if (!_mision._mostradaEnPanel)
                {
                    _efx.IniciarEfecto(true);
                    _mision._mostradaEnPanel = true;
                }
                else
                {
                    _efx.IniciarEfecto(false);
                }
            }
        }
    }

    /// <summary>
    /// Null gives the empty-slot look with a localized title and hides the description, counter,
    /// button and effect.
    /// </summary>
    public void SetMision(Mision mision)
    {
        if (mision != null)
        {
            _contenedor.SetActive(true);
            _mision = mision;
            _textoTitulo.text = mision._textoTitulo;
            _textoDescripcion.text = mision._textoDescripcion;
            _textoElementos.text = mision._elementosConseguidos.ToString() + "/" + mision._elementosRequeridos.ToString();
            _imagen.sprite = GraficosController._instanceRef.GetSprite(mision.NombreSprite);
            ComprobarEstado(mision);
        }
        else
        {
            _imagen.sprite = _spriteDeContenedorMisionVacia;
            _textoDescripcion.enabled = false;
            _textoElementos.enabled = false;
            _spriteDeElementos.enabled = false;
            _boton.gameObject.SetActive(false);
            _efx.gameObject.SetActive(false);
            _textoTitulo.text = CSVReader._localizacion["POP_MISION_ESPACIO_VACIO"];
        }

        // A claimed special mission keeps its countdown title and text, but the counter and button
        // are hidden so it cannot be claimed again.
        if(mision != null)
        {
            if(mision._tipoDeMision == MisionManager.TipoDeMision.MisionEspecial)
            {
                if (mision._misionEspecialReclamada)
                {
                    _textoElementos.enabled = false;
                    _spriteDeElementos.enabled = false;
                    _boton.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The button is interactable in both states. ReclamarPremio tells them apart and shows a hint
    /// when the mission is not finished.
    /// </summary>
    private void ComprobarEstado(Mision mision)
    {
        if (mision.Terminado)
        {
            _spriteDeElementos.sprite = _spriteDeElementosCompletados;
            _boton.interactable = true;
            _imagenDeBoton.sprite = _spriteDeBotonSiCompletado;
            _botonTexto.text = CSVReader._localizacion["RECLAMAR"];
        }
        else
        {
            _boton.interactable = true;
            _imagenDeBoton.sprite = _spriteDeBotonNoCompletado;
            _botonTexto.text = CSVReader._localizacion["COMPLETAR"];
        }
            _botonTextoCantidad.text = mision._cantidadRecompensa.ToString();
    }
    public void ReclamarPremio()
    {
        if (_mision.Terminado)
        {
            // Destroy takes effect at the end of the frame, so _boton.transform is still valid as
            // the particle start point below. Removing the button prevents a second claim.
            Destroy(_boton.gameObject);
            Transform target = GameObject.Find("ImagenGemasUI").GetComponent<Transform>();
            ParticulasGuiadas.FactoryCrearPanel(_particulasGuiadasGemas, _boton.transform, 
                target, _mision._cantidadRecompensa);
            SoundController._instanceRef.PlayBotonUIBasico();
            DatosController._instanceRef.SumarGemasAInventario(_mision._cantidadRecompensa);
            // ComprobarMisionEspecial reads this counter, so every claim, special ones included,
            // advances special mission progress.
            DatosController._instanceRef._datosDeUsuario._numeroDeMisionesCompletadas++;
            if (_mision._tipoDeMision == MisionManager.TipoDeMision.MisionEspecial)
            {
                _mision._misionEspecialReclamada = true;
            }
            else
            {
                // Removing a normal mission from the in-progress list frees its type for
                // GetMisionAleatoria.
                DatosController._instanceRef._datosDeUsuario._misionesEnCurso.Remove(_mision);
            }
            PanelMisiones._instanceRef.ActualizarMisionEspecial();
            PanelMisiones._instanceRef.RellenarSlotMisionEspecial();
            _particula.Play();
            // Saves after all user-data changes above, so the payout, counter and mission state
            // are stored together.
            DatosController._instanceRef.SaveDatosDeUsuario();

            //ANALITICAS DD
            AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
            AnaliticsController._analiticsPack.questID = _mision.UUID;
            AnaliticsController._analiticsPack.questName = _mision._tipoDeMision.ToString();
            AnaliticsController._analiticsPack.transactionName = _mision._tipoDeMision.ToString();
            AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.REWARD.ToString();
            List<Item> itemsReward = new List<Item>();
            // The reward is reported as premium currency with an empty item list.
            DeltaDNA.Product product = AnaliticsController.GetProduct(itemsReward, _mision._cantidadRecompensa, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM);
            AnaliticsController._instanceRef.QuestClaimed(product);
        }
        else
        {
            SoundController._instanceRef.PlayBotonUICerrarPanel();
            string texto = CSVReader._localizacion["TEXTO_FLOATANTE_COMPLETA_LA_MISION"];
            FloatingTextController.CreateFloatingTextGenerico(texto, gameObject.transform);
        }
    }
}
