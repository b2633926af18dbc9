using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelDuplicadorDePremios : MonoBehaviour
{
    public Text _textoTituloItems;
    public GameObject _imagenItemPrefab;
    public GameObject _padreImagenesItems;

    public AudioClip _audioObjetosConseguidos;
    public AudioClip _audioCountBar;
    public AudioClip _sonidoFinal;

    /// SOnido al abrir el cofre, quizá que duplique su valor
    private AudioSource _sonidoFinalSource;

    private AudioSource _audioObjetosConseguidosSource;

    private AudioSource _audioCountBarSource;



    #region Factory
    public static void FactoryCrearPanel(GameObject prefab, GameObject padre, int coinsNivel, int coinsInventario, List<Item> items)
    {
        GameObject panel = Instantiate(prefab, new Vector3(1, 1, 0), Quaternion.identity, padre.GetComponent<RectTransform>());
        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.GetComponent<PanelDuplicadorDePremios>().Init(coinsNivel, coinsInventario, items);
    }
    /// Los datos de los coins y items a mostrar
    private int _coinsDeNivel;
    private int _coinsInventario;
    private DG.Tweening.Sequence _secuencia;
    private List<Item> _items;

    public void Init(int coinsNivel, int coinsInventario, List<Item> items)
    {
        _coinsDeNivel = coinsNivel;
        _coinsInventario = coinsInventario;
        _items = items;

        _secuencia = DOTween.Sequence().SetId("SecFinalNivelDuplciador");

        SituacionInicial();
        _secuencia.Append(transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.2f, 5));
        _secuencia.AppendInterval(0.5f);

        RellenarPanelItems();

        _secuencia.AppendCallback(AnimacionCoins);
        _secuencia.Play();
    }

    private void Start()
    {
        InitAudio();
    }

    /// Asigna los audios
    private void InitAudio()
    {
        ///parent, clip y BUS
        _audioObjetosConseguidosSource = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioObjetosConseguidos, SoundController.TIPO_BUS.UI);
        _audioObjetosConseguidosSource.volume = 0.2f;

        _audioCountBarSource = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioCountBar, SoundController.TIPO_BUS.UI);
        _audioCountBarSource.volume = 0.2f;
        _audioCountBarSource.loop = true;

        _sonidoFinalSource = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _sonidoFinal, SoundController.TIPO_BUS.UI);
        _sonidoFinalSource.volume = 0.5f;
        _sonidoFinalSource.playOnAwake = true;
        _sonidoFinalSource.Play();

    }

    /// Parte del panel que se activa en el primer momento antes de animar con la tween del DOTWeewn
    private void SituacionInicial()
    {
        _textoCoinsNivel.text = _coinsDeNivel.ToString();
        _textCoinsInventario.text = _coinsInventario.ToString();
    }

    /// Añade los datos de los items a la zona de items
    private void RellenarPanelItems()
    {
        //Creamos un diccionario para almacenar los items sin duplicados
        Dictionary<int, Item> diccionarioItemsSinDuplicados = new Dictionary<int, Item>();

        //Guardamos todos los items en el diccionario con referencia y pasándole solo 1
        foreach (Item i in _items)
        {
            //Cogemos un item del diccionario
            Item item = i.Copia();

            //Programación de paperclip pero sirve
            if (diccionarioItemsSinDuplicados.ContainsKey(item._referencia()))
            {
                diccionarioItemsSinDuplicados[item._referencia()]._SetCantidad(1);
            }
            else
            {
                /// Le ponemos la cantidad a 1 (para hacerlo distinct)
                item._SetCantidad(1);
                diccionarioItemsSinDuplicados.Add(item._referencia(), item);
            }
        }

        //Añadimos la cantidad correcta a los items
        foreach (Item i in diccionarioItemsSinDuplicados.Values)
        {
            //Cogemos un item del diccionario
            int cantidad = i._cantidad();
            i._SetCantidad(cantidad);
        }

        /// Por cada item
        foreach (Item i in diccionarioItemsSinDuplicados.Values)
        {
            GameObject itemConseguido = Instantiate(_imagenItemPrefab, new Vector3(0, 0, 0), Quaternion.identity, _padreImagenesItems.GetComponent<RectTransform>());
            itemConseguido.transform.localPosition = new Vector3(0, 0, 0);
            itemConseguido.transform.GetChild(3).gameObject.GetComponent<Text>().text = "x" + i._cantidad();

            // Si es una runa muestra el icono correspondiente
            if (i is Runa)
            {
                itemConseguido.transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                Runa runa = (Runa)i;
                RunaConstructor.FactoryCrearRuna(itemConseguido.transform.GetChild(1).gameObject, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);
            }
            else
            {
                itemConseguido.transform.GetChild(1).GetComponent<Image>().enabled = true;
                itemConseguido.transform.GetChild(1).GetComponent<Image>().sprite = i._imagen();
                itemConseguido.transform.GetChild(1).transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }

            
            /// Desactivamos la imagen, para luego ponerla a 0 y meterla en la secuiencia con un poco de retardo
            CanvasGroup canvasGroup = itemConseguido.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;

            /// Le añadimos a la sequencia un sonido y  una tween, con algo de intervalo entre cada item
            _secuencia.AppendCallback(() => { _audioObjetosConseguidosSource.Play(); });
            _secuencia.Append(canvasGroup.DOFade(1, 0.1f));
            _secuencia.Append(itemConseguido.transform.DOPunchScale(new Vector3(0.7f, 0.7f, 0.7f), 0.2f, 5));
            _secuencia.AppendInterval(0.1f);
        }

        Destroy(_imagenItemPrefab);
    }

    /// Função que inicia la corrutina de los coins
    public void AnimacionCoins()
    {
        StartCoroutine(CoinsAscendentes());
    }

    public Text _textoCoinsNivel;
    public Text _textCoinsInventario;

    /// Corrutina que mueve los numeros de los coins
    IEnumerator CoinsAscendentes()
    {
        int coinsNivelRestantes = _coinsDeNivel;
        _audioCountBarSource.loop = false;
        for (int i = 0; i <= _coinsDeNivel; i++)
        {
            _audioCountBarSource.Play();

            /// Cada coin que se copia los añade y le quita de coins de nivel
            _textoCoinsNivel.text = coinsNivelRestantes.ToString();
            coinsNivelRestantes--;

            _textCoinsInventario.text = _coinsInventario.ToString();
            _coinsInventario++;
            yield return null;
        }

    }

    public void Cerrar()
    {
        DOTween.Kill("SecFinalNivelDuplciador");
        Destruir();
    }
    #endregion

    /// Destruye este gameObject
    private void Destruir()
    {
        Destroy(gameObject);
    }

    /// Cambia la escena a la pantalla principal cancelando todos lo coroutines y cerrando este panel
    public void CambiarEscena()
    {
        StopCoroutine(CoinsAscendentes());
        _audioCountBarSource.Stop();
        SoundController._instanceRef.PlayBotonUIBasico();
        DOTween.KillAll(true);
        StopAllCoroutines();
        GameController._instanceRef.CargarEscena("MenuPrincipal");
        AnaliticsController.UploadDeltaDNA();
        Cerrar();
    }
}
