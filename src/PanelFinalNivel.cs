/*
 * Shows the end-of-level results: newly earned medals, the items obtained, the hero experience bar
 * climbing through any level-ups and the coin counter rising. It then offers a rewarded video to
 * duplicate the prize, or a return to the main menu. FactoryCrearPanel instantiates the prefab and
 * calls Init. Init stores the results and builds one DOTween sequence step by step (punch, pause,
 * stars, item icons, experience bar, then a callback that starts the coin coroutine) before
 * playing it. Start localizes the labels and creates the audio sources those sequence callbacks
 * play. The video path runs through VerVideo, the ad-finished event and AccionDespuesDelVideo,
 * which hands the rewards to the duplicator panel and destroys this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class PanelFinalNivel : MonoBehaviour {

    string _nivel;

    public Image _imagenElemento;
    public Image _imagenBarraNivel;
    public Text _textoNivelHeroe;
    public Text _textoTotalCoins;
    public Text _textoTituloMedallas;
    public Text _textoTituloItems;
    public Text _textExperienciaNivel;
    public Text _textoTituloMisiones;
    public Text _textoMisionesNuevo;
    public GameObject _contMisiones;

    int _nivelHeroe;
    int _experienciaNivel;
    string _nombreHeroe;

    float _expInicial;
    int _nivelAnteriorDeHeroe;
    int _vueltasBarraExp;
    float _expFinal;
    HeroeParametros _herPara;

    public GameObject[] _estrellas;


    int _coinsDeNivel;
    int _coinsInventario;
    public Text _textCoinsInventario;


    bool[] _estrellasBOOL;
    bool[] _estrellasEnMemoriaBOOL;

    DG.Tweening.Sequence _secuencia;

    List<Item> _items;
    public GameObject _imagenItemPrefab;
    public GameObject _padreImagenesItems;

    public AudioClip _audioMedallas;
    public AudioClip _audioObjetosConseguidos;
    public AudioClip _audioCountBar;
    AudioSource _audioMedallasSource;
    AudioSource _audioObjetosConseguidosSource;
    AudioSource _audioCountBarSource;

    public GameObject _panelCargaVideoPrefab;
    public Button _botonVerVideo;
    public Text _textoBotonDuplicar;

    Vector3 _vec = new Vector3(1, 1, 1);

    /// <summary>
    /// Init must run right after instantiation because it sets the fields that Start reads.
    /// parNivel carries the number of full bar laps in _int and the final bar fill in _float.
    /// </summary>
    public static void FactoryCrearPanel(string nivel, int experienciaNivel, GameObject prefab, GameObject padre, bool[] estrellas, bool[] estrellasEnMemoria, IntAndFloat parNivel, float expInicial, int nivelAnteriorDeHeroe, int coinsNivel, int coinsInventario, HeroeParametros heroePar, List<Item> items, bool misionConseguida) {
        GameObject panelGenerado = GameObject.Instantiate(prefab, new Vector3(1, 1, 0), Quaternion.identity, padre.GetComponent<RectTransform>());
        panelGenerado.transform.localPosition = new Vector3(0, 0, 0);
        panelGenerado.GetComponent<PanelFinalNivel>().Init(nivel, experienciaNivel, estrellas, estrellasEnMemoria, parNivel, expInicial, nivelAnteriorDeHeroe, coinsNivel, coinsInventario, heroePar, items, misionConseguida);
    }

    public void Init(string nivel, int experienciaNivel, bool[] estrellas, bool[] estrellasEnMemoria, IntAndFloat par, float expInicial, int nivelAnteriorDeHeroe, int coinsNivel, int coinsInventario, HeroeParametros heroePara, List<Item> items, bool misionConseguida) {
        _nivel = nivel;
        _experienciaNivel = experienciaNivel;
        _estrellasBOOL = estrellas;
        _estrellasEnMemoriaBOOL = estrellasEnMemoria;
        _expInicial = expInicial;
        _nivelAnteriorDeHeroe = nivelAnteriorDeHeroe;
        _vueltasBarraExp = par._int;
        _expFinal = par._float;
        _coinsDeNivel = coinsNivel;
        _coinsInventario = coinsInventario;
        _herPara = heroePara;
        _items = items;
        _textoBotonDuplicar.text = CSVReader._localizacion["DUPLICAR"];
        _imagenElemento.sprite = GraficosController._instanceRef.GetSprite(heroePara._elemento.ToString().ToLower());
        MisionConseguida(misionConseguida);
        _secuencia = DOTween.Sequence().SetId("SecFinalNivel");
        // SituacionInicial runs before any tween is appended, so stars, bar and counters show the
        // pre-level state while the sequence waits. The order of the calls that follow is the
        // order in which their animations play.
        SituacionInicial();
        _secuencia.Append(transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.2f, 5, 1));
        _secuencia.AppendInterval(0.5f);
        AnimacionEstrellas(_estrellasBOOL, _estrellasEnMemoriaBOOL);
        RellenarPanelItems();
        AnimacionSubirBarraNivelV2(par, nivelAnteriorDeHeroe, expInicial);
        _secuencia.AppendCallback(AnimacionCoins);
        _secuencia.Play();
    }

    void Start() {
        
        // The audio sources made by InitAudio below are played from callbacks built in Init. The
        // first such callback comes after the 0.2 s punch and the 0.5 s pause, and the sequence
        // relies on Start having run by then.
        SoundController._instanceRef.ModoEFXMuted(true);
        _textoTotalCoins.text = CSVReader._localizacion["POP_GAMEPLAY_FINAL_NIVEL_TOTAL_COINS"];
        _textoTituloMedallas.text = CSVReader._localizacion["POP_GAMEPLAY_FINAL_NIVEL_TITULO_MEDALLAS"];
        _textoTituloItems.text = CSVReader._localizacion["POP_GAMEPLAY_FINAL_NIVEL_TITULO_ITEMS"];
        _textExperienciaNivel.text = "Exp:" + _experienciaNivel;

        InitAudio();
        // Repeats the video-button punch every 2 seconds, starting immediately, for as long as
        // this object exists.
        InvokeRepeating("AnimacionBotonVideo", 0, 2f);
    }

    void MisionConseguida(bool conseguida) {
        // Without a completed mission the whole mission container is destroyed rather than hidden.
        if (!conseguida) {
            Destroy(_contMisiones);
        } else {
            _textoTituloMisiones.text = CSVReader._localizacion["mision"];
            _textoMisionesNuevo.text = CSVReader._localizacion["nuevo"].ToUpper();
        }

    }

    void InitAudio() {
        _audioMedallasSource = SoundController.CrearAudioSourceEFXDesdeCLip(this.gameObject, _audioMedallas, SoundController.TIPO_BUS.UI);
        _audioMedallasSource.volume = 0.4f;
        _audioObjetosConseguidosSource = SoundController.CrearAudioSourceEFXDesdeCLip(this.gameObject, _audioObjetosConseguidos, SoundController.TIPO_BUS.UI);
        _audioObjetosConseguidosSource.volume = 0.2f;
        _audioCountBarSource = SoundController.CrearAudioSourceEFXDesdeCLip(this.gameObject, _audioCountBar, SoundController.TIPO_BUS.UI);
        _audioCountBarSource.volume = 0.2f;
        // Only the count-bar source loops, so its sound keeps running between the Play and Stop
        // callbacks that bracket each bar fill. CoinsAscendentes switches looping off before
        // replaying it once per frame.
        _audioCountBarSource.loop = true;
    }

    private void SituacionInicial() {

        Color invisibleColor = new Color(0, 0, 0, 0);
        // Stars already held from an earlier play keep their prefab color. Only those not yet in
        // memory are made transparent, so AnimacionEstrellas can tint them white.
        // _estrellasEnMemoriaBOOL needs at least as many entries as _estrellas.
        for (int i = 0; i < _estrellas.Length; i++) {
            if (!_estrellasEnMemoriaBOOL[i]) {
                _estrellas[i].GetComponent<Image>().color = invisibleColor;
            }
        }

        // The bar starts at the experience fraction held before the level, and the label at the
        // previous hero level; the animation later raises both.
        AumentarBarraNivel(_expInicial);
        _nivelHeroe = _nivelAnteriorDeHeroe;
        _textoNivelHeroe.text = CSVReader._localizacion["POP_GAMEPLAY_FINAL_NIVEL_TITULO_NIVEL"] + " " + _nivelAnteriorDeHeroe;
        _textCoinsInventario.text = "" + _coinsInventario;
    }

    private void RellenarPanelItems() {


        System.Collections.Generic.Dictionary<int, Item> diccionarioItems = new System.Collections.Generic.Dictionary<int, Item>();

        // Items sharing a _referencia() value merge into one dictionary entry, so each reference
        // gets a single icon. The shown count is whatever _cantidad() returns after the
        // _SetCantidad(1) calls. Those calls act on the Copia() results, not on the entries of
        // _items.
        foreach (Item item in _items) {
            Item itemCopia = item.Copia();
            if (diccionarioItems.ContainsKey(itemCopia._referencia())) {
                diccionarioItems[itemCopia._referencia()]._SetCantidad(1);
            } else {
                itemCopia._SetCantidad(1);
                diccionarioItems.Add(itemCopia._referencia(), itemCopia);
            }
        }

        foreach (Item item in diccionarioItems.Values) {

            GameObject itemConseguido = GameObject.Instantiate(_imagenItemPrefab, new Vector3(0, 0, 0), Quaternion.identity, _padreImagenesItems.GetComponent<RectTransform>());
            itemConseguido.transform.localPosition = new Vector3(0, 0, 0);
            // Relies on the prefab's child order: child 1 holds the item image and child 3 the
            // quantity text.
            itemConseguido.transform.GetChild(3).gameObject.GetComponent<Text>().text = "x" + item._cantidad();

            // Runes are drawn by RunaConstructor inside child 1, with that child's own Image
            // disabled. Other items show their sprite at 0.8 scale.
            if (item is Runa) {
                itemConseguido.transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                Runa runa = (Runa)item;
                RunaConstructor.FactoryCrearRuna(itemConseguido.transform.GetChild(1).gameObject, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);
            } else {
                itemConseguido.transform.GetChild(1).GetComponent<Image>().enabled = true;
                itemConseguido.transform.GetChild(1).GetComponent<Image>().sprite = item._imagen();
                itemConseguido.transform.GetChild(1).transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }


            CanvasGroup canvasGroup = itemConseguido.GetComponent<CanvasGroup>();


            // Each icon starts invisible and is revealed in turn: sound, 0.1 s fade, 0.2 s punch
            // and 0.1 s pause. Three distinct items therefore add 1.2 s to the sequence.
            canvasGroup.alpha = 0;
            _secuencia.AppendCallback(() => { _audioObjetosConseguidosSource.Play(); });
            _secuencia.Append(canvasGroup.DOFade(1, 0.1f));
            _secuencia.Append(itemConseguido.transform.DOPunchScale(new Vector3(0.7f, 0.7f, 0.7f), 0.2f, 5, 1));

            _secuencia.AppendInterval(0.1f);
        }
        Destroy(_imagenItemPrefab);
    }

    private void AnimacionEstrellas(bool[] estrellas, bool[] estrellasEnMemoria) {
        Vector3 punchScale = new Vector3(0.2f, 0.2f, 0.2f);


        // A star is animated only when it was earned in this run and is not already in memory. The
        // three checks assume both arrays have at least three entries. Example: estrellas {true,
        // true, false} with memory {true, false, false} animates only star 1.
        if (estrellas[0] && !estrellasEnMemoria[0]) {
            _secuencia.AppendCallback(() => { _audioMedallasSource.Play(); });
            _secuencia.Append(_estrellas[0].GetComponent<Image>().DOColor(Color.white, 0.1f).SetEase(Ease.Linear));
            _secuencia.Append(_estrellas[0].transform.DOPunchScale(punchScale, 0.2f, 5, 1));
            _secuencia.AppendInterval(0.1f);
        }

        if (estrellas[1] && !estrellasEnMemoria[1]) {
            _secuencia.AppendCallback(() => { _audioMedallasSource.Play(); });
            _secuencia.Append(_estrellas[1].GetComponent<Image>().DOColor(Color.white, 0.1f).SetEase(Ease.Linear));
            _secuencia.Append(_estrellas[1].transform.DOPunchScale(punchScale, 0.2f, 5, 1));
            _secuencia.AppendInterval(0.1f);
        }

        if (estrellas[2] && !estrellasEnMemoria[2]) {
            _secuencia.AppendCallback(()=> { _audioMedallasSource.Play(); });
            _secuencia.Append(_estrellas[2].GetComponent<Image>().DOColor(Color.white, 0.1f).SetEase(Ease.Linear));
            _secuencia.Append(_estrellas[2].transform.DOPunchScale(punchScale, 0.2f, 5, 1));
            _secuencia.AppendInterval(0.1f);
        }
    }

    /// <summary>
    /// Values above 1 are clamped, so 1.4 fills the bar completely. The value passes through the
    /// shared _vec field before reaching fillAmount.
    /// </summary>
    public void AumentarBarraNivel(float xEscala) {
        _vec.x = xEscala;

        if (xEscala > 1) {
            _vec.x = 1;
        }

        _imagenBarraNivel.fillAmount = _vec.x;
    }

    public void AnimacionSubirBarraNivelV2(IntAndFloat vueltasYexpe, int nivelHeroe, float expeInicial) {

        // Each of the _int laps fills the bar to 1 and raises the shown level by one. Only the
        // first lap starts from expeInicial; later laps start from 0, and a final tween fills from
        // 0 to _float. Example: expeInicial 0.6, _int 2, _float 0.3 at level 4 runs 0.6 to 1 (Nv.
        // 5), 0 to 1 (Nv. 6), then 0 to 0.3, each in 0.4 s.
        bool esPrimerCount = true;
        if (vueltasYexpe._int > 0) {
            for (int i = 0; i < vueltasYexpe._int; i++) {
                if (esPrimerCount) {
                    esPrimerCount = false;
                    _secuencia.AppendCallback(() => { _audioCountBarSource.Play(); });
                    _secuencia.Append(DOTween.To(x => _imagenBarraNivel.fillAmount = x, expeInicial, 1f, 0.4f)).SetEase(Ease.Linear);
                    _secuencia.AppendCallback(() => { _audioCountBarSource.Stop(); });
                } else {
                    _secuencia.AppendCallback(() => { _audioCountBarSource.Play(); });
                    _secuencia.Append(DOTween.To(x => _imagenBarraNivel.fillAmount = x, 0f, 1f, 0.4f)).SetEase(Ease.Linear);
                    _secuencia.AppendCallback(() => { _audioCountBarSource.Stop(); });
                }
                nivelHeroe++;
                // Joined to the preceding step instead of appended, so the label change and its
                // punch add no slot of their own to the sequence.
                _secuencia.Join((_textoNivelHeroe.DOText("Nv. " + nivelHeroe, 0.01f, false)));
                _secuencia.Join(_textoNivelHeroe.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 1));
            }

            _secuencia.AppendCallback(() => { _audioCountBarSource.Play(); });
            _secuencia.Append(DOTween.To(x => _imagenBarraNivel.fillAmount = x, 0f, vueltasYexpe._float, 0.4f)).SetEase(Ease.Linear);
            _secuencia.AppendCallback(() => { _audioCountBarSource.Stop(); });

        } else {

            // With no level-up the bar goes straight from expeInicial to _float in a single 0.4 s
            // tween.
            _secuencia.AppendCallback(() => { _audioCountBarSource.Play(); });
            _secuencia.Append(DOTween.To(x => _imagenBarraNivel.fillAmount = x, expeInicial, vueltasYexpe._float, 0.4f)).SetEase(Ease.Linear);
            _secuencia.AppendCallback(() => { _audioCountBarSource.Stop(); });
        }

        _secuencia.Play();

    }

    private void CambiarTextoNivelHeroe() {
        _nivelHeroe = _nivelHeroe + 1;
        _textoNivelHeroe.text = "Nivel " + _nivelHeroe;
    }

    public void AnimacionCoins() {
        StartCoroutine(CoinsAscendentes());
    }

    IEnumerator CoinsAscendentes() {

        // Runs one frame per step for _coinsDeNivel + 1 steps, replaying the count sound each
        // frame. The label shows the inventory before each increment, so 100 inventory coins and 3
        // level coins display 100, 101, 102 and 103 over four frames.
        int coinsNivelRestantes = _coinsDeNivel;
        _audioCountBarSource.loop = false;

        for (int i = 0; i <= _coinsDeNivel; i++) {
            _audioCountBarSource.Play();
            coinsNivelRestantes--;
            _textCoinsInventario.text = "" + _coinsInventario;
            _coinsInventario++;


            yield return null;
        }

    }


    IEnumerator SonidoRoll() {

        for (; ; ) {
            Debug.Log("SonidoRoll");
            _audioCountBarSource.Play();

            yield return null;
        }

    }


    public void VerVideo() {
        Debug.Log("VerVideo");
        SoundController._instanceRef.PlayBotonUIBasico();
        // KillAll(true) completes and kills every active tween in the game, not only this panel's.
        // StopAllCoroutines halts the coin count, and then the video loading panel opens under the
        // object named "Canvas".
        DOTween.KillAll(true);
        StopAllCoroutines();
        // Fills the shared analytics pack with the ad about to be shown: game screen,
        // duplicateReward ad name and REWARD transaction type.
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._analiticsPack.customADScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._analiticsPack.customADName = AnaliticsPack.AD_NAME.duplicateReward.ToString();
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.REWARD.ToString();
        PanelCargaDeVideo.FactoryCrearPanel(_panelCargaVideoPrefab, GameObject.Find("Canvas"));
    }

    public void AccionDespuesDelVideo() {
        // Passes the level coins, the inventory coins as stored by DatosController and the raw
        // item list. It then reports the reward product to analytics and removes this panel.
        UIControllerNivel._instanceRef.MostrarPanelDuplicadorDePremios(_coinsDeNivel, DatosController._instanceRef.GetCoinsInventatio(), _items);
        DeltaDNA.Product product = AnaliticsController.GetProduct(_items, _coinsDeNivel,AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
        AnaliticsController._instanceRef.CustomADSuccess(product);
        Destruir();
    }

    void AnimacionBotonVideo() {
        _botonVerVideo.transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.5f, 10, 1).SetId("animBotonVideoFN");
    }


    public void CambiarEscena() {
        // Stops the looping count sound, completes and kills all tweens and coroutines, loads
        // MenuPrincipal and uploads analytics before destroying the panel.
        _audioCountBarSource.Stop();
        SoundController._instanceRef.PlayBotonUIBasico();
        DOTween.KillAll(true);
        StopAllCoroutines();
        GameController._instanceRef.CargarEscena("MenuPrincipal");
        AnaliticsController.UploadDeltaDNA();
        Destroy(this.gameObject);
    }

    public void Cerrar() {
        Destruir();
    }

    void Destruir() {
        Destroy(this.gameObject);
    }

    void OnEnable() {
        // The ad-finished handler is attached only while the panel is enabled and removed in
        // OnDisable, so a disabled or destroyed panel no longer reacts to ad results.
        FyberPlugin.FyberCallback.AdFinished += OnAdFinished;
    }

    void OnDisable() {
        FyberPlugin.FyberCallback.AdFinished -= OnAdFinished;
    }

    void OnAdFinished(FyberPlugin.AdResult result) {

            if (result.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO) {

                Debug.Log("----------Rewarded video closed with result: " + result.Status + " and message: " + result.Message);


                // Only a rewarded video that reports OK with the message "CLOSE_FINISHED" grants
                // the reward, through AccionDespuesDelVideo delayed 0.2 s by Invoke. Any other
                // result leaves the panel unchanged.
                if (result.Status == FyberPlugin.AdStatus.OK && result.Message == "CLOSE_FINISHED") {
                    Invoke("AccionDespuesDelVideo", 0.2f);
                }
            }
    }

}
