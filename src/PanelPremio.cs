/*
 * Shows a queue of rewards one at a time inside a full-canvas panel: first the sprite-and-caption
 * pairs, then the runes, and then the panel closes itself. FactoryCrearPanel instantiates the
 * prefab under a tagged canvas and calls Init, which sizes the panel to that canvas, keeps the
 * lists and shows the first reward. Each later call to SiguientePremioDeLaLista destroys the
 * previous display, clones the hidden template, fills it from the head of the current list and
 * removes that entry, so the lists passed in are consumed in place. When both lists are used up it
 * calls Cerrar, which destroys the panel.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelPremio : MonoBehaviour
{
    public AudioClip _audioNacerClip;

    public AudioSource _audioNacer;

    public GameObject _perchaPadreGO;
    public GameObject _perchaGO;
    public Image _imagen;

    public RectTransform _rectTransDePanel;
    public Text _textoInfo;
    public CanvasGroup _canvasGroup;
    public Image _imagenBack;
    public Sprite _spriteBackCuadrado;
    public Sprite _spriteBackHexagono;

    //Cosas temporales
    private RectTransform _rectPadre;

    /// <summary>
    /// Pairs a reward sprite with the caption shown under it; being a struct, entries are copied
    /// when read out of the list.
    /// </summary>
    public struct Par_Sprite_Texto
    {
        public Sprite _sprite;
        public string _texto;

        public Par_Sprite_Texto(Sprite sprite, string texto)
        {
            this._sprite = sprite;
            this._texto = texto;
        }
    }

    private List<Par_Sprite_Texto> _listaPar;
    private List<Runa> _listaRunas;

    private Sequence _secuencia;

    #region METODOS EXTERNOS
    /// <summary>
    /// Parents the panel to the main menu canvas when one is tagged, otherwise to the gameplay
    /// canvas, resets it to the parent's centre and returns it already initialised.
    /// </summary>
    public static GameObject FactoryCrearPanel(GameObject prefab, List<PanelPremio.Par_Sprite_Texto> listaPar, List<Runa> runas)
    {
        //GameObject de menu principal 
        GameObject padreMenu = null;


        if (GameObject.FindWithTag("CanvasPrincipalMenu") != null)
        {
            padreMenu = GameObject.FindWithTag("CanvasPrincipalMenu");
        }
        else
        {
            padreMenu = GameObject.FindWithTag("CanvasGameplay");
        }
        GameObject panel = Instantiate(prefab, new Vector3(1f, 1f, 0), Quaternion.identity, padreMenu.transform);
        panel.transform.localPosition = new Vector3(0f, 0f, 0f);

        //Inicializar el panel  
        panel.GetComponent<PanelPremio>().Init(listaPar, runas, padreMenu.GetComponent<RectTransform>());


        return panel;
    }
    #endregion
    /// <summary>
    /// Starts fully transparent with the caption collapsed to zero scale, so Init's 0.1 s fade and
    /// the 0.3 s caption scale-up animate from nothing.
    /// </summary>
    void Awake()
    {
        _canvasGroup.alpha = 0;
        _textoInfo.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    public void Init(List<Par_Sprite_Texto> listaPar, List<Runa> runas, RectTransform rectPadre)
    {
        _rectPadre = rectPadre;
        AjustarSizeDePanelesSuperiores();

        // Empty lists are left null, so SiguientePremioDeLaLista treats them the same as lists
        // that were never passed.
        if (listaPar != null && listaPar.Count > 0)
        {
            _listaPar = listaPar;
        }

        if (runas != null && runas.Count > 0)
        {
            _listaRunas = runas;
        }

        SiguientePremioDeLaLista();

        _canvasGroup.DOFade(1, 0.1f);

    }

    /// <summary>
    /// Copies the parent canvas rect's width and height into sizeDelta so the panel covers the
    /// whole canvas; _rectPadre must be set first, as Init does.
    /// </summary>
    public void AjustarSizeDePanelesSuperiores()
    {
        Vector2 nuevoSizeDelta = new Vector2(_rectPadre.rect.width, _rectPadre.rect.height);
        _rectTransDePanel.sizeDelta = nuevoSizeDelta;
    }

    /// <summary>
    /// The clone currently on screen, kept so the next call can destroy it before building the next
    /// one.
    /// </summary>
    private GameObject perchaPadreAUX;
    public void SiguientePremioDeLaLista()
    {

        if (_listaPar != null)
        {
            if (_listaPar.Count > 0)
            {
                PlaySonidoNAparecer();

                // The template is switched on only while it is cloned so the copy starts active,
                // then switched off again so the template itself stays hidden.
                _perchaPadreGO.SetActive(true);

                if (perchaPadreAUX != null)
                {
                    Destroy(perchaPadreAUX);
                    // Collapsing the caption again lets the DOScale at the end replay its pop-in
                    // for each new reward.
                    _textoInfo.transform.localScale = new Vector3(0f, 0f, 0f);

                }
                perchaPadreAUX = Instantiate(_perchaPadreGO, this.gameObject.transform);

                Transform imagenPerchaHijoAUX = Funciones.FindDeepChild(perchaPadreAUX.transform, "perchaOImagen");
                imagenPerchaHijoAUX.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                imagenPerchaHijoAUX.gameObject.GetComponent<Image>().sprite = _listaPar[0]._sprite;
                _textoInfo.text = _listaPar[0]._texto;

                Transform back = Funciones.FindDeepChild(perchaPadreAUX.transform, "back");
                // Sprites whose name contains "token" get the hexagon back and a scale of 0.8; any
                // other sprite keeps 0.7 and gets the square back.
                if (imagenPerchaHijoAUX.gameObject.GetComponent<Image>().sprite.name.Contains("token"))
                {
                    imagenPerchaHijoAUX.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    back.gameObject.GetComponent<Image>().sprite = _spriteBackHexagono;
                }
                else
                {
                    back.gameObject.GetComponent<Image>().sprite = _spriteBackCuadrado;
                }



                _listaPar.RemoveAt(0);

                _perchaPadreGO.SetActive(false);

                _textoInfo.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
            }
            else
            {
                // With the pairs exhausted the list is nulled, so the recursive call falls through
                // to the rune branch; with no runes the panel closes instead.
                _listaPar = null;
                if (_listaRunas == null)
                {
                    Cerrar();
                }
                else
                {
                    SiguientePremioDeLaLista();
                }
            }
        }
        else if (_listaRunas != null)
        {
            if (_listaRunas.Count > 0)
            {
                PlaySonidoNAparecer();
                _perchaPadreGO.SetActive(true);

                if (perchaPadreAUX != null)
                {
                    Destroy(perchaPadreAUX);
                    _textoInfo.transform.localScale = new Vector3(0f, 0f, 0f);
                }
                perchaPadreAUX = Instantiate(_perchaPadreGO, this.gameObject.transform);
                Transform imagenPerchaHijoAUX = Funciones.FindDeepChild(perchaPadreAUX.transform, "perchaOImagen");
                // The plain image is hidden because the rune visual is built by RunaConstructor on
                // that same child.
                imagenPerchaHijoAUX.gameObject.GetComponent<Image>().enabled = false;

                // The display uses the general rune data looked up by _referencia and takes only
                // the stored quantity from the passed rune; a quantity of 3 gives the rune's name,
                // a line break and " x 3".
                Runa runa = DatosController._instanceRef.GetCopiaDeRuna(_listaRunas[0]._referencia); //Este INT son los datos generales de la runa
                runa._cantidadEnInventario = _listaRunas[0]._cantidadEnInventario; //Incluyo la cantidad en inventario que si es un dato del usuario
                RunaConstructor.FactoryCrearRuna(imagenPerchaHijoAUX.gameObject, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);

                _textoInfo.text = runa._nombre + "\n x " + runa._cantidadEnInventario.ToString();
                _listaRunas.RemoveAt(0);

                _perchaPadreGO.SetActive(false);

                _textoInfo.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
            }
            else
            {
                Cerrar();
            }

        }
        else
        {
            Cerrar();
        }
    }

    /// <summary>
    /// Plays the appear clip on a throwaway object routed to the SoundController effects mixer
    /// group; the object is destroyed after 3 seconds, which also stops any clip still playing at
    /// that point.
    /// </summary>
    private void PlaySonidoNAparecer()
    {
        GameObject sonido = new GameObject("Sonido", new System.Type[] { typeof(AudioSource) });
        sonido.GetComponent<AudioSource>().clip = _audioNacerClip;
        sonido.GetComponent<AudioSource>().outputAudioMixerGroup = SoundController.GrupoEFX;
        sonido.GetComponent<AudioSource>().Play();

        Destroy(sonido, 3f);
    }

    /// <summary>
    /// DOTween.defaultAutoPlay is a global setting, so every tween created anywhere after this call
    /// autoplays.
    /// </summary>
    public void Cerrar()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        DOTween.defaultAutoPlay = AutoPlay.All;

        Destroy(this.gameObject);
    }
}
