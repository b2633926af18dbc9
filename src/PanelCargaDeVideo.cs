/*
 * A waiting panel shown while a rewarded video loads. Start requests the video, animates the
 * loading text and sets a ten-second timeout. If the ad plugin reports a rewarded video first, the
 * timeout is cancelled, the video is shown and the panel destroys itself. Otherwise the timeout
 * shows a failure message and an exit button that destroys the panel.
 */
using FyberPlugin;
using UnityEngine;
using UnityEngine.UI;


public class PanelCargaDeVideo : MonoBehaviour
{
    public Image _backNegro;
    public Text _textoLoading;
    public Button _botonSalir;
    public Text _textoBotonSalir;

    private int _indiceDeTexto;


    public static void FactoryCrearPanel(GameObject prefab, GameObject padre)
    {
        GameObject panel;
        panel = Instantiate(prefab,
            new Vector3(1.0f, 1.0f, 0.0f),
            Quaternion.identity, padre.GetComponent<RectTransform>());
        // The spawn position is discarded, and the panel sits at zero offset from the parent's
        // anchors.
        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);


    }

    void Start()
    {
        _botonSalir.gameObject.SetActive(false);
        _textoBotonSalir.text = CSVReader._localizacion["salir"];
        ADsController._instanceRef.PeticionRewardVideo();
        // Started by name so that StopCoroutine with the same name can stop it.
        this.StartCoroutine("CambiarTexto");
        Invoke("FinDeTiempoDeEspera", 10.0f);
    }


    private System.Collections.IEnumerator CambiarTexto()
    {

        while (true)
        {
            switch (_indiceDeTexto)
            {
                case 0: _textoLoading.text = CSVReader._localizacion["cargando"]; break;
                case 1: _textoLoading.text = CSVReader._localizacion["cargando"] + "."; break;
                case 2: _textoLoading.text = CSVReader._localizacion["cargando"] + ".."; break;
                case 3: _textoLoading.text = CSVReader._localizacion["cargando"] + "..."; break;
            }
            _indiceDeTexto++;

            // Cycles 0 to 3, adding one more dot each second, then returns to no dots.
            if (_indiceDeTexto > 3)
            {
                _indiceDeTexto = 0;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    private void FinDeTiempoDeEspera()
    {
        StopCoroutine("CambiarTexto");
        _textoLoading.text = CSVReader._localizacion["POP_FALLO_GENERAL"];
        _botonSalir.gameObject.SetActive(true);
    }


    public void Back()
    {
        SoundController._instanceRef.PlayBotonUIBasico();
        Cerrar();
    }

    public void Cerrar()
    {
        Destroy(this.gameObject);
    }


    // ADS INTERFIELD

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable ties the callback to the time the panel
        // is active.
        FyberCallback.AdAvailable += OnAdAvailable;
    }

    void OnDisable()
    {
        FyberCallback.AdAvailable -= OnAdAvailable;
    }

    void OnAdAvailable(Ad ad)
    {
        //DEBUG
        Debug.Log("PanelCargaDeVideo----------OnAdAvailable");

        // Other ad formats are ignored, and the timeout keeps running.
        if (ad.AdFormat == AdFormat.REWARDED_VIDEO)
        {

            //DEBUG
            Debug.Log("FactoryCrearPanel----------OnAdAvailable dentro");

            // CancelInvoke drops the pending FinDeTiempoDeEspera. Cerrar then destroys the object,
            // which runs OnDisable and unsubscribes from AdAvailable.
            this.CancelInvoke();
            ADsController._instanceRef.ShowVideo();
            Cerrar();
        }
    }
}
