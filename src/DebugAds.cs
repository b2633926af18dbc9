/*
 * Shows a video button once the ad SDK reports an available rewarded video, and forwards button
 * presses to the ADsController singleton for the integration check, the video request and
 * playback.
 */
using UnityEngine;
using UnityEngine.UI;

using FyberPlugin;

public class DebugAds : MonoBehaviour {

    //-------------------------------------------------------------------------------
    public Button _verVideo;
    

    //-------------------------------------------------------------------------------

    #region INICIO

    void Awake()
    {
        // Hidden at start; only OnAdAvailable turns it on.
        _verVideo.gameObject.SetActive(false);
    }

    #endregion

    #region REWARD VIDEO

    public void AnalizadorDeIntegracion()
    {
        Debug.Log("Debug AnalizadorDeIntegracion");
        ADsController._instanceRef.AnalizadorDeIntegracion();
    }

    public void PedirVideo()
    {
        Debug.Log("Debug PedirVideo");
        ADsController._instanceRef.PeticionRewardVideo();
    }

    public void VerVideo()
    {
        Debug.Log("Debug VerVideo");
        ADsController._instanceRef.ShowVideo();
    }

    /// <summary>
    /// Subscribing here and removing the handler in OnDisable keeps one subscription per enable
    /// cycle.
    /// </summary>
    void OnEnable()
    {
        FyberCallback.AdAvailable += OnAdAvailable;
    }

    void OnDisable()
    {
        FyberCallback.AdAvailable -= OnAdAvailable;
    }

    void OnAdAvailable(Ad ad)
    {
        Debug.Log("debug----------OnAdAvailable");
        // Other ad formats are logged but leave the button hidden.
        if (ad.AdFormat == AdFormat.REWARDED_VIDEO)
        {
            Debug.Log("debug----------OnAdAvailable dentro");
            _verVideo.gameObject.SetActive(true);
        }
    }

    #endregion
}
