using FyberPlugin;
using UnityEngine;

// Controlador de anuncios: videos con recompensa a traves de Fyber.
// Clase normal (no MonoBehaviour) como AnaliticsController: se crea una vez al arrancar el juego
// (DatosController) y se usa por su referencia estatica desde PanelCargaDeVideo y DebugAds.
// La recompensa la dan los paneles que escuchan FyberCallback.AdFinished (PanelCkeckPoint, PanelFinalNivel).
public class ADsController
{
    public static ADsController _instanceRef;

    private const string FYBER_APP_ID = "YOUR_FYBER_APP_ID";
    private const string FYBER_SECURITY_TOKEN = "YOUR_FYBER_SECURITY_TOKEN";

    //Video recibido y listo para mostrarse
    private Ad _rewardedVideo;

    public ADsController()
    {
        if (_instanceRef == null)
        {
            _instanceRef = this;
            IniciarFyber();
        }
    }

    private void IniciarFyber()
    {
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdFinished += OnAdFinished;

        FyberPlugin.Fyber.With(FYBER_APP_ID).WithSecurityToken(FYBER_SECURITY_TOKEN).Start();
    }

    //Pide un video con recompensa; llega por FyberCallback.AdAvailable. Si no llega, PanelCargaDeVideo
    //muestra el fallo al acabar su tiempo de espera.
    public void PeticionRewardVideo()
    {
        Debug.Log("ADsController: PeticionRewardVideo");
        _rewardedVideo = null;
        if (AnaliticsController._instanceRef != null)
        {
            AnaliticsController._instanceRef.CustomADRequest();
        }
        RewardedVideoRequester.Create().Request();
    }

    //Muestra el video recibido; el resultado llega por FyberCallback.AdFinished
    public void ShowVideo()
    {
        if (_rewardedVideo == null)
        {
            Debug.Log("ADsController: no hay video disponible para mostrar");
            if (AnaliticsController._instanceRef != null)
            {
                AnaliticsController._instanceRef.CustomADFail();
            }
            return;
        }

        Debug.Log("ADsController: ShowVideo");
        Ad video = _rewardedVideo;
        _rewardedVideo = null;
        video.Start();
    }

    //Abre la herramienta de Fyber que comprueba la integracion de las redes de anuncios
    public void AnalizadorDeIntegracion()
    {
        IntegrationAnalyzer.ShowTestSuite();
    }

    // CALLBACKS FYBER -------------------------------------------------------------------

    private void OnAdAvailable(Ad ad)
    {
        if (ad.AdFormat != AdFormat.REWARDED_VIDEO)
        {
            return;
        }

        _rewardedVideo = ad;
        if (AnaliticsController._instanceRef != null)
        {
            AnaliticsController._instanceRef.CustomADServed();
        }
    }

    private void OnAdFinished(AdResult result)
    {
        if (result.AdFormat != AdFormat.REWARDED_VIDEO)
        {
            return;
        }

        //Visto hasta el final: se cuenta en el perfil y la recompensa la dan los paneles;
        //si no, el video se ha interrumpido
        if (result.Status == AdStatus.OK && result.Message == "CLOSE_FINISHED")
        {
            if (DatosController._instanceRef != null)
            {
                DatosController._instanceRef._datosDeUsuario.TotalVideosVistosConExito++;
            }
        }
        else if (AnaliticsController._instanceRef != null)
        {
            AnaliticsController._instanceRef.CustomADInterrupt();
        }
    }
}
