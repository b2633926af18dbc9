/*
 * Shows or hides the badge objects on menu entries from the user's data. Awake caches the user
 * data and hides the badges. Start then runs ComprobarNotificaciones immediately and every second
 * after that, recomputing the crafting, missions, main, summon and reward badges. OnDestroy
 * cancels the repetition.
 */
using UnityEngine;
using System.Collections.Generic;

public class Notificaciones : MonoBehaviour
{

    public GameObject _imaShop;
    public GameObject _imaHero;
    public GameObject _imaMain;
    public GameObject _imaCampaing;
    public GameObject _imaSummon;
    public GameObject _imaArtesania;
    public GameObject _imaMisiones;
    public GameObject _imaReward;


    private DatosDeUsuario _datosDeUsuario;

    void Awake()
    {
        // DatosController's instance must already be set when this Awake runs; the user data
        // reference is cached once.
        _datosDeUsuario = DatosController._instanceRef._datosDeUsuario;
        // _imaMisiones is not hidden here and keeps its authored state until the first check;
        // _imaShop and _imaHero are not changed by the checks afterwards.
        _imaShop.SetActive(false);
        _imaHero.SetActive(false);
        _imaMain.SetActive(false);
        _imaCampaing.SetActive(false);
        _imaSummon.SetActive(false);
        _imaArtesania.SetActive(false);
        _imaReward.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("ComprobarNotificaciones", 0.0f, 1.0f);
    }

    private void ComprobarNotificaciones()
    {
        bool artesania = ComprobarArtesania();
        bool misiones = ComprobarMisiones();
        // The main badge shows whenever crafting or missions has something pending.
        bool activar = artesania || misiones;

        _imaArtesania.SetActive(artesania);
        _imaMisiones.SetActive(misiones);
        _imaMain.SetActive(activar);


        bool summon = ComprobarSummon();
        _imaSummon.SetActive(summon);

        bool reward = ComprobarReward();
        _imaReward.SetActive(reward);

    }

    private bool ComprobarArtesania()
    {
        bool resultado = false;

        List<Runa> runasEnInventario = _datosDeUsuario.Inventario.GetListaRunas();
        foreach (Runa runa in runasEnInventario)
        {
            // Any one rune with at least 5 in the inventory that the coins can pay for lights the
            // badge. The loop stops at the first match, and an empty list gives false.
            if (runa._cantidadEnInventario >= 5 && _datosDeUsuario.Coins >= runa._precioCoins)
            {
                resultado = true;
                break;
            }
        }

        return resultado;
    }

    private bool ComprobarMisiones()
    {
        bool resultado = false;

        // A single mission in progress is enough to show the badge.
        resultado = _datosDeUsuario._misionesEnCurso.Count >= 1;

        return resultado;
    }

    private bool ComprobarReward()
    {
        bool resultado = false;

        resultado = _datosDeUsuario.EsHoraDeGatchaGratis();

        return resultado;
    }

    private bool ComprobarSummon()
    {
        bool resultado = false;

        // The reward badge uses only the free-gacha time, while summon also counts the video one,
        // so a free gacha lights both.
        bool gatchaGratis = _datosDeUsuario.EsHoraDeGatchaGratis();
        bool gatchaVideo = _datosDeUsuario.EsHoraDeGatchaVideo();

        resultado = gatchaGratis || gatchaVideo;

        return resultado;
    }

    private void OnDestroy()
    {
        // Stops the one-second repetition started in Start.
        CancelInvoke();
    }

}
