/*
 * Shows which campaign worlds are open. Start tints the world 2 and world 3 buttons grey. Then,
 * for each of the level keys "11" and "21" that DatosController reports as unlocked, it restores
 * the active colour on that world's button and destroys its cloud object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCampaing : MonoBehaviour
{

    public GameObject _nuvesMundo2;
    public GameObject _nuvesMundo3;
    public Button _botonMundo1;
    public Button _botonMundo2;
    public Button _botonMundo3;
    private DatosController _datosController;


    // Use this for initialization
    void Start()
    {
        // Only the image tint marks a world as locked; the Button components stay interactable
        // here.
        _botonMundo2.gameObject.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        _botonMundo3.gameObject.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        ComprobarMundos();
    }

    private void ComprobarMundos()
    {
        if (_datosController == null)
        {
            // Fetched from the singleton on first use.
            _datosController = DatosController._instanceRef;
        }

        if (_datosController.ComprobarNivelDesbloqueado("11"))
        {
            DesbloquearMundo2();
        }

        if (_datosController.ComprobarNivelDesbloqueado("21"))
        {
            DesbloquearMundo3();
        }
    }


    private void DesbloquearMundo2()
    {
        _botonMundo2.gameObject.GetComponent<Image>().color = Constantes.COLOR_ACTIVADO;
        Destroy(_nuvesMundo2);
    }

    private void DesbloquearMundo3()
    {
        _botonMundo3.gameObject.GetComponent<Image>().color = Constantes.COLOR_ACTIVADO;
        Destroy(_nuvesMundo3);
    }


}
