/*
 * Same reward-queue panel as PanelPremio but with images only and no caption: it either steps
 * through a list of sprite pairs or shows a single rune. FactoryCrearPanel parents the prefab to
 * the main menu canvas and calls Init. Each call to SiguientePremioDeLaLista replaces the
 * displayed clone with the next sprite and removes that entry from the list, closing the panel
 * once the list is empty.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelPremioSoloCuadro : MonoBehaviour
{
    public AudioClip _audioNacerClip;

    public AudioSource _audioNacer;

    public GameObject _perchaPadreGO;
    public GameObject _perchaGO;
    public Image _imagen;

    public RectTransform _rectTransDePanel;
    public CanvasGroup _canvasGroup;


    /// <summary>
    /// Same shape as PanelPremio.Par_Sprite_Texto but a separate type, so a list of one cannot be
    /// passed where the other is expected; _texto is not read anywhere in this class.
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
    private Sequence _secuencia;

    #region METODOS EXTERNOS
    /// <summary>
    /// Only the main menu canvas is used as parent; the panel is reset to the parent's centre
    /// before Init runs.
    /// </summary>
    public static GameObject FactoryCrearPanel(GameObject prefab, List<PanelPremioSoloCuadro.Par_Sprite_Texto> listaPar, Runa runa)
    {
        //GameObject de menu principal 
        GameObject padreMenu = GameObject.FindGameObjectWithTag("CanvasPrincipalMenu");
        GameObject panel = Instantiate(prefab, new Vector3(1f, 1f, 0), Quaternion.identity, padreMenu.transform);
        panel.transform.localPosition = new Vector3(0f, 0f, 0f);

        //Inicializar el panel  
        panel.GetComponent<PanelPremioSoloCuadro>().Init(listaPar, runa);

        return panel;
    }
    #endregion
    void Awake()
    {
        _canvasGroup.alpha = 0;
    }

    public void Init(List<Par_Sprite_Texto> listaPar, Runa runa)
    {
        AjustarSizeDePanelesSuperiores();

        // A null list means single-rune mode: the rune is built on _perchaGO with _imagen hidden
        // and there is no queue to step through. A non-null but empty list shows nothing yet the
        // panel still fades in.
        if (listaPar != null)
        {
            if (listaPar.Count > 0)
            {
                _listaPar = listaPar;
                SiguientePremioDeLaLista();
            }
        }
        else
        {
            PlaySonidoNAparecer();
            _imagen.enabled = false;
            RunaConstructor.FactoryCrearRuna(_perchaGO, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);
        }

        _canvasGroup.DOFade(1, 0.1f);

    }

    /// <summary>
    /// Looks the main menu canvas up by tag again instead of using a stored parent, and copies its
    /// size so the panel covers it.
    /// </summary>
    public void AjustarSizeDePanelesSuperiores()
    {
        RectTransform rectRefMenu = GameObject.FindGameObjectWithTag("CanvasPrincipalMenu").GetComponent<RectTransform>();
        Vector2 nuevoSizeDelta = new Vector2(rectRefMenu.rect.width, rectRefMenu.rect.height);
        _rectTransDePanel.sizeDelta = nuevoSizeDelta;
    }

    private GameObject perchaPadreAUX;
    public void SiguientePremioDeLaLista()
    {

        if (_listaPar != null)
        {
            if (_listaPar.Count > 0)
            {
                PlaySonidoNAparecer();
                // Activated only for the Instantiate so the clone starts active, then deactivated
                // so the template stays hidden.
                _perchaPadreGO.SetActive(true);

                if (perchaPadreAUX != null)
                {
                    Destroy(perchaPadreAUX);
                }
                perchaPadreAUX = Instantiate(_perchaPadreGO, this.gameObject.transform);
                Transform imagenPerchaHijoAUX = Funciones.FindDeepChild(perchaPadreAUX.transform, "perchaOImagen");
                imagenPerchaHijoAUX.gameObject.GetComponent<Image>().sprite = _listaPar[0]._sprite;

                _listaPar.RemoveAt(0);

                _perchaPadreGO.SetActive(false);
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

    private void PlaySonidoNAparecer()
    {
        GameObject sonido = new GameObject("Sonido", new System.Type[] { typeof(AudioSource) });
        sonido.GetComponent<AudioSource>().clip = _audioNacerClip;
        sonido.GetComponent<AudioSource>().outputAudioMixerGroup = SoundController.GrupoEFX;
        sonido.GetComponent<AudioSource>().Play();

        Destroy(sonido, 3f);
    }

    public void Cerrar()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        DOTween.defaultAutoPlay = AutoPlay.All;

        Destroy(this.gameObject);
    }
}
