using UnityEngine;
using UnityEngine.UI;

public class BotonNivel : MonoBehaviour
{
    public Text _titulo;
    public Image[] _estrellas;
    bool _desbloqueado;

    Button _boton;

    public GameObject _padreDeTab;
    public GameObject _panelPreInfoPrefab;

    DatosController _datosUsuarioController;

    //Para asignar en Unity
    public Sprite _imagenEstrellaDesac;
    public Sprite _imagenEstrellaAc;
    public Sprite _imagenCofreDesac;
    public Sprite _imagenCofreAc;
    public Sprite _imagenEnemigosDesac;
    public Sprite _imagenEnemigosAc;

    public Image _imagenCandado;

	private void Awake()
	{
        _datosUsuarioController = GameObject.Find("GameController").GetComponent<DatosController>();
        _boton = gameObject.GetComponent<Button>();

		_boton.onClick.AddListener(IrANivel);
	}

    //Listener del boton que lanza el panel con la info del nivel antes de jugar
    public void IrANivel()
    {
		SoundController._instanceRef.PlayBotonUIBasico();

        PanelPrenivelInfo.FactoryCrearPanel(name, _panelPreInfoPrefab, GameObject.FindGameObjectWithTag("CanvasPrincipalMenu"));
    }

    //Aqui es donde se Setean los objetos visibles del nivel, basandose en los datos del Nivel.
    public void CheckearEstrellas()
    {
        //Empezamos cogiendo una copia del nievl en cuestion
        Nivel nivel = DatosController._instanceRef.GetNivel(name);

        //Estrella. Por defecto apagada
        if (nivel.Terminado)
        {
            _estrellas[0].sprite = _imagenEstrellaAc;
        }

        else
        {
            _estrellas[0].sprite = _imagenEstrellaDesac;
        }

        //Cofre
        if (nivel.CofreUnicoAbierto)
        {
            _estrellas[1].sprite = _imagenCofreAc;
        }

        else
        {
            _estrellas[1].sprite = _imagenCofreDesac;
        }

        //Enemigos
        if (nivel.TodosEnemigosEliminados)
        {
            _estrellas[2].sprite = _imagenEnemigosAc;
        }

        else
        {
            _estrellas[2].sprite = _imagenEnemigosDesac;
        }
    }

    public void ComprobarDesbloqueado()
    {
        //Comprobamos la condicion para ver si apagamos o no el botn
        if (!_datosUsuarioController.ComprobarNivelDesbloqueado(name))
        {
            _boton.interactable = false;
        }

        else
        {
            Destroy(_imagenCandado.gameObject);
        }
    }
}
