/*
 * Builds a world's level-select panel with ten level buttons. FactoryCrearPanel instantiates and
 * centres the prefab under padre and calls Init, which runs in order: size the backdrop, parse and
 * store the world number, rename the panel to the world string, set the title, clone the button
 * template ten times, number the buttons for that world, then have each button check its unlock
 * state and its stars. Every live instance is tracked in the static _panelesStaticos list from
 * Awake until OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;
using System.Timers;




//Obsoleto
public class PanelSeleccionNivel : MonoBehaviour
{
    private BotonNivel[] _botonesNiveles;
    public Text _titulo;
    public GameObject _prefabBoton;
    public GameObject _content;
    private GameObject _padreDeTodos;
    private int _mundo;
    public Image _imagenMundo;
    /// <summary>
    /// Shared by all instances; holds every panel that has passed Awake and has not yet been
    /// destroyed.
    /// </summary>
    public static List<PanelSeleccionNivel> _panelesStaticos = new List<PanelSeleccionNivel>();
    public RectTransform _recBackNegro;

    public static void FactoryCrearPanel(string mundo, GameObject prefab, GameObject padre)
    {
        GameObject panel = Instantiate(prefab, new Vector3(1f, 1f, 0), Quaternion.identity, padre.transform);
        panel.transform.localPosition = new Vector3(0f, 0f, 0f);

        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);

        panel.GetComponent<PanelSeleccionNivel>().Init(mundo, padre);
    }

    void Awake()
    {

        //Añadimos la referencia a la lista estatica
        _panelesStaticos.Add(this);

        // The array length fixes the number of level buttons at ten; slot 0 briefly points at the
        // template until HacerBotonesNivel overwrites every slot.
        _botonesNiveles = new BotonNivel[10];
        _botonesNiveles[0] = _prefabBoton.GetComponent<BotonNivel>();
    }

    void OnDestroy()
    {
        _panelesStaticos.Remove(this);
    }

    /// <summary>
    /// When the panel is created through FactoryCrearPanel, Init has already run before Start, so
    /// _mundo holds the world number used to pick the "Isla" sprite.
    /// </summary>
    void Start()
    {
        _imagenMundo.sprite = GraficosController._instanceRef.GetSprite("Isla" + _mundo.ToString());
    }

    #region METODOS INIT EXTERNOS
    public void Init(string mundo, GameObject padre)
    {
        UIController._instanceRef.AjustarSizeDePanelesSuperiores(_recBackNegro);

        _mundo = Constantes.StringAInt(mundo);
        _padreDeTodos = padre;
        this.name = mundo;
        SetTitulo(mundo);
        HacerBotonesNivel();
        NombrarBotonesNivel();
        ComprobarNivelDesbloqueado();
        ComprobarEstrellasDeNivel();
        ////Animacion apertura
        transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.4f, 1, 1f);
    }

    private void SetTitulo(string nombre)
    {
        _titulo.text = CSVReader._localizacion["mundo"] + " "+ this.name;

    }

    private void HacerBotonesNivel()
    {
        for (int i = 0; i < _botonesNiveles.Length; i++)
        {
            GameObject referencia = Instantiate(_prefabBoton, new Vector3(1f, 1f, 0), Quaternion.identity, _content.transform);
            referencia.transform.localPosition = new Vector3(1f, 1f, 0f);
            referencia.name = (i + 1).ToString();

            _botonesNiveles[i] = referencia.GetComponent<BotonNivel>();
            _botonesNiveles[i].GetComponent<BotonNivel>()._padreDeTab = _padreDeTodos;
        }

        Destroy(_prefabBoton);
    }

    /// <summary>
    /// Concatenates the world number minus one with "1" to get the first level number: world 1
    /// gives "01", so levels 1 to 10, and world 3 gives "21", so levels 21 to 30. These names
    /// replace the ones HacerBotonesNivel set.
    /// </summary>
    private void NombrarBotonesNivel()
    {
        int numeroDeMundo = Constantes.StringAInt(this.name);
        int numero = 1;
        int referenciaIslaEnDecimal = numeroDeMundo - 1;
        int numeroDeNivel = int.Parse(referenciaIslaEnDecimal.ToString() + numero.ToString());

        for (int i = 0; i < _botonesNiveles.Length; i++)
        {
            _botonesNiveles[i].name = numeroDeNivel.ToString();
            _botonesNiveles[i]._titulo.text = CSVReader._localizacion["nivel"] + " " + numeroDeNivel;
            numeroDeNivel++;
        }
    }

    private void ComprobarNivelDesbloqueado()
    {
        foreach (BotonNivel boton in _botonesNiveles)
        {
            boton.ComprobarDesbloqueado();
        }
    }

    private void ComprobarEstrellasDeNivel()
    {
        foreach (BotonNivel boton in _botonesNiveles)
        {
            boton.CheckearEstrellas();
        }
    }
    #endregion


    #region BUTTONS
    public void Cerrar()
    {
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        Destruir();
    }

    private void Destruir()
    {
        Destroy(this.gameObject);
    }
    #endregion
}
