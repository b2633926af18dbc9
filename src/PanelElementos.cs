/*
 * Shows a pop-up that lists the five elements and the cycle linking each one to the next, with
 * every label and sentence taken from the CSVReader._localizacion table. FactoryCrearPanel
 * instantiates the prefab under a parent and calls Init, which stretches the panel to the size of
 * the active canvas. Awake fills the texts when the object is created, and Start plays an opening
 * sound and a punch-scale animation. Cerrar plays a close sound and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelElementos : MonoBehaviour {


    public Text _textoTitulo;
    public Text _textoElementoTierra;
    public Text _textoElementoAire;
    public Text _textoElementoOscuro;
    public Text _textoElementoAgua;
    public Text _textoElementoFuego;
    public Text _textoDescripcion;

    public RectTransform _rectTransDePanel;

    /// <summary>
    /// Resets both localPosition and anchoredPosition to zero, so the panel sits on its parent's
    /// origin whatever offset the prefab carries. It then calls Init, which is private and so runs
    /// only through this factory.
    /// </summary>
    public static void FactoryCrearPanel(GameObject prefab, GameObject padre) {
        GameObject panelGenerado = GameObject.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity, padre.GetComponent<RectTransform>());
        panelGenerado.transform.localPosition = new Vector3(0, 0, 0);
        panelGenerado.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        panelGenerado.GetComponent<PanelElementos>().Init();

    }

    // awake porque coge el valor el del CSVReader
    void Awake() {

        _textoTitulo.text = CSVReader._localizacion["elementos"];

        _textoElementoFuego.text = CSVReader._localizacion["fuego"];
        _textoElementoAgua.text = CSVReader._localizacion["agua"];
        _textoElementoOscuro.text = CSVReader._localizacion["oscuro"];
        _textoElementoTierra.text = CSVReader._localizacion["tierra"];
        _textoElementoAire.text = CSVReader._localizacion["aire"];

        // Builds five lines that close a cycle: tierra to aire, aire to oscuro, oscuro to agua,
        // agua to fuego and fuego back to tierra. Each line is the colored first name, the shared
        // POP_ELEMENTOS_DESCRIPCION phrase, then the colored second name. Each element keeps the
        // same color tag in both positions.
        string parrafo1 = "<color=#74d02f>" + CSVReader._localizacion["tierra"] + "</color>" + " " + CSVReader._localizacion["POP_ELEMENTOS_DESCRIPCION"] +
            " <color=#8cd9f4>" + CSVReader._localizacion["aire"] + "</color>\n";
        string parrafo2 = "<color=#8cd9f4>" + CSVReader._localizacion["aire"] + "</color>" + " " + CSVReader._localizacion["POP_ELEMENTOS_DESCRIPCION"] +
            " <color=#c754e2>" + CSVReader._localizacion["oscuro"] + "</color>\n";
        string parrafo3 = "<color=#c754e2>" + CSVReader._localizacion["oscuro"] + "</color>" + " " + CSVReader._localizacion["POP_ELEMENTOS_DESCRIPCION"] +
            " <color=#23dae8>" + CSVReader._localizacion["agua"] + "</color>\n";
        string parrafo4 = "<color=#23dae8>" + CSVReader._localizacion["agua"] + "</color>" + " " + CSVReader._localizacion["POP_ELEMENTOS_DESCRIPCION"] +
            " <color=#b9252c>" + CSVReader._localizacion["fuego"] + "</color>\n";
        string parrafo5 = "<color=#b9252c>" + CSVReader._localizacion["fuego"] + "</color>" + " " + CSVReader._localizacion["POP_ELEMENTOS_DESCRIPCION"] +
            " <color=#74d02f>" + CSVReader._localizacion["tierra"] + "</color>\n";

        _textoDescripcion.text = parrafo1 + parrafo2 + parrafo3 + parrafo4 + parrafo5;
    }

    void Init() {
        AjustarSizeDePanelesSuperiores();
    }



    void Start() {
        SoundController._instanceRef.PlayBotonUIBasico();
        transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.4f, 1, 1);
    }



    public void AjustarSizeDePanelesSuperiores() {
        // Tries the menu canvas tag first and falls back to the gameplay canvas. The panel's
        // sizeDelta then copies that canvas rect, so a 1080 by 1920 canvas gives sizeDelta (1080,
        // 1920).
        GameObject canvas = GameObject.FindGameObjectWithTag("CanvasPrincipalMenu") ?? GameObject.FindGameObjectWithTag("CanvasGameplay");
        RectTransform canvasPrincipalRectTrans = canvas.GetComponent<RectTransform>();
        Vector2 canvasSize = new Vector2(canvasPrincipalRectTrans.rect.width, canvasPrincipalRectTrans.rect.height);
        _rectTransDePanel.sizeDelta = canvasSize;
    }

    public void Cerrar() {
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        Destruir();
    }

    void Destruir() {
        Destroy(this.gameObject);
    }




}
