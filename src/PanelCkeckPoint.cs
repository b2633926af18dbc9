/*
 * Shows a checkpoint popup when play stops, offering to continue by spending one gem or by
 * watching a rewarded ad before a countdown bar runs out, or else to go to the main menu or
 * restart the level. The factory instantiates the prefab and calls Init, which plays an opening
 * punch and then sets _pestilloBarraAnimacion, so Update drains the bar. When the bar empties, or
 * the ad button is pressed, the pre-panel is swapped for the post-panel. A paid continue or a
 * finished rewarded ad calls UIControllerNivel.ContinuarEnCheckpoint and destroys the panel. The
 * static _instance points at the live panel and is cleared in OnDestroy.
 */
using DG.Tweening; 
using UnityEngine;
using UnityEngine.UI;

public class PanelCkeckPoint : MonoBehaviour
{

    //---- VARIABLE ----   
        private UIControllerNivel _uiControllerNivel;

    //---- INSPECTOR ----
        public GameObject _prePanel;
        /// <summary>
        /// Shown once the countdown ends or the ad is requested; Awake hides it so the pre-panel
        /// with the bar appears first.
        /// </summary>
        public GameObject _postPanel;

        /// <summary>
        /// Countdown bar; Update lowers its fillAmount while the latch is set.
        /// </summary>
        public Image _barraCargaFilled;
        public Text _textoTitulo,_textoDescripcion,_txtoBoton,_textoBotonMain,_textoBotonReset,_textoGemasQueTengo,_textoTituloBotonContinuar;

        /// <summary>
        /// Loading panel created by VerVideo under the object named "Canvas".
        /// </summary>
        public GameObject _panelCargaVideoPrefab;
    

        private GameController _gameController;
        public Button _botonPagarCoins;
        public Text _textoPrecioCoins;

        /// <summary>
        /// Latch for the countdown: while true, Update drains the bar each frame; it is cleared
        /// when the bar empties, when an ad is requested and when the gem shop opens.
        /// </summary>
        public bool _pestilloBarraAnimacion = false;

    //----------------------------------------
    //              PREFAB
    //----------------------------------------
    //---- VARIABLES ----   
        public static PanelCkeckPoint _instance;
    //---- INSPECTOR ----
        public GameObject _panelTiendaGameplayPrefab;

    //-------------------------------------------------
    //              FACTORY
    //-------------------------------------------------
        public static void FactoryCrearPanel(GameObject prefab, GameObject padre,  UIControllerNivel uiControllerNivel)
        {
            // Awake runs during Instantiate, so Init below runs after Awake but before Start.
            GameObject panelClone = Instantiate(prefab, new Vector3(1, 1, 0), Quaternion.identity, padre.transform);
            panelClone.transform.localPosition = new Vector3(0, 0, 0);
            // Init must be called for _uiControllerNivel to be set; ContinuarEnCheckpoint uses it.
            panelClone.GetComponent<PanelCkeckPoint>().Init(uiControllerNivel);
        }

//-----------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        // Overwritten by each new panel, so only the latest one is reachable through _instance.
        _instance = this;
        // Both panels are centred on the popup so they take the same place when swapped.
        _prePanel.transform.localPosition = Vector3.zero;
        _postPanel.transform.localPosition=Vector3.zero;
        _postPanel.SetActive(false);
        _gameController = GameController._instanceRef;

        // Shows a price of 1, the same amount ContinuarPagandoCoins takes from the gem inventory.
        _textoPrecioCoins.text = 1.ToString();

        // Current gem balance; RefrescarInformacion updates it after a purchase in the shop.
        int gemas = DatosController._instanceRef.GetGemasInventatio();
        _textoGemasQueTengo.text = gemas.ToString();

        _textoTituloBotonContinuar.text=CSVReader._localizacion["continar"];
                
    }

    void Start()
    {       
        // Localized texts are filled in Start, after Init has already begun the opening animation.
        _textoTitulo.text= CSVReader._localizacion["POP_GAMEPLAY_CHECKPOINT_TITULO"];
        _textoDescripcion.text= CSVReader._localizacion["POP_GAMEPLAY_CHECKPOINT_DESCRIPCION"];
        _txtoBoton.text= CSVReader._localizacion["POP_GAMEPLAY_CHECKPOINT_VER_VIDEO"];
        _textoBotonMain.text= CSVReader._localizacion["POP_GAMEPLAY_PAUE_MENU"];        
        _textoBotonReset.text= CSVReader._localizacion["POP_GAMEPLAY_PAUE_REINICIAR"];
    }




    public void Init(UIControllerNivel uiControllerNivel)
    {
        _uiControllerNivel = uiControllerNivel;

        // Punch for 0.2 s, wait 0.2 s, then start the drain, so the bar begins moving about 0.4 s
        // after Init.
        Sequence secuenciaApertura = DOTween.Sequence();
        secuenciaApertura
        .Append(transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.2f, 5, 1))
        .AppendInterval(0.2f)
        .AppendCallback(BarraAnimacion);
        secuenciaApertura.Play(); 
    }




    //-----------------SISTEMA PAGO POR COINS--------------------
    //-----------------SISTEMA PAGO POR COINS--------------------
    //-----------------SISTEMA PAGO POR COINS--------------------

        //por boton durante el gameplay

        public void ContinuarPagandoCoins()
        {

            SoundController._instanceRef.PlayBotonUICerrarPanel();

            int gemas = DatosController._instanceRef.GetGemasInventatio();

            // Needs at least one gem; with zero a floating message is shown and the panel stays
            // open.
            if (gemas >= 1)
            {
                // The gem is removed before continuing, and ContinuarEnCheckpoint then destroys
                // the panel.
                DatosController._instanceRef.RestarGemasAInventario(1);
                ContinuarEnCheckpoint();
            }
            else
            {
                
                string mensajeAMostrar = CSVReader._localizacion["TEXTO_FLOTANTE_GEMAS"];
                FloatingTextController.CreateFloatingTextGenerico(mensajeAMostrar, this.gameObject.transform);
            }

        }


        //por boton durante el gameplay

        public void VerVideo()
        {
            SoundController._instanceRef.PlayBotonUIBasico();


            // Fills the shared analytics pack for the checkpoint ad before the video flow starts;
            // the product fields are reset to blank text and zero amounts.
            AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
            AnaliticsController._analiticsPack.customADScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
            AnaliticsController._analiticsPack.customADName = AnaliticsPack.AD_NAME.checkpoint.ToString();
            AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.LOSS.ToString();
            AnaliticsController._analiticsPack.prItemName = " ";
            AnaliticsController._analiticsPack.prItemType = " ";
            AnaliticsController._analiticsPack.prItemAmount = 0;
            AnaliticsController._analiticsPack.prVirtualCurrencyName = " ";
            AnaliticsController._analiticsPack.prVirtualCurrencyType = " ";
            AnaliticsController._analiticsPack.prVirtualCurrencyAmount = 0;


            // Only the loading panel is created here; continuing happens later in OnAdFinished
            // when the ad reports it finished.
            PanelCargaDeVideo.FactoryCrearPanel(_panelCargaVideoPrefab, GameObject.Find("Canvas"));

            // Stops the countdown and switches straight to the post-panel so the timer cannot
            // expire during the ad.
            _pestilloBarraAnimacion=false;
            FinalDeBarraDescendente();
        }

        public void ContinuarEnCheckpoint()
        {
            // Tells the level controller to resume from the checkpoint, then removes this panel.
            _uiControllerNivel.ContinuarEnCheckpoint();
            Cerrar();
        }

        public void Cerrar()
        {
            Destruir();
        }
    //-----------------SISTEMA PAGO POR COINS--------------------
    //-----------------SISTEMA PAGO POR COINS--------------------
    //-----------------SISTEMA PAGO POR COINS--------------------

    //---------------------FIN O REINICIAR NIVEL---------------

        void Destruir()
        {
            Destroy(this.gameObject);
        }

        public void IrAMain()
        {
            SoundController._instanceRef.PlayBotonUIBasico();
            // Unpauses before loading the scene so the next scene does not start paused.
            GameController._instanceRef.Pausar = false;
            GameController._instanceRef.CargarEscena("MenuPrincipal");
            // Experience is granted after the load call, reading the current scene name to pick
            // the amount.
            ExperienciaDeJugador();
            Destroy(this.gameObject);
        }

        public void IrAReinicioNivel()
        {
            SoundController._instanceRef.PlayBotonUIBasico();
            GameController._instanceRef.Pausar = false;
            // Reloads the scene that is active now.
            GameController._instanceRef.CargarEscena(SceneManagerCustom.GetNombreEscenaActualSTATIC());
            ExperienciaDeJugador();
            Destroy(this.gameObject);
        }

    //---------------------FIN O REINICIAR NIVEL---------------



    //--------------------------BARRA SUBIDA Y BARRA BAJADA -----------------------

        void Update()
        {
            
                if(_pestilloBarraAnimacion==true)
                {
                    // Drains 0.30 of the bar per second; from a fill of 1 it reaches the 0.01
                    // threshold after about 0.99 / 0.30 = 3.3 seconds.
                    _barraCargaFilled.fillAmount-=0.30f * Time.deltaTime;
                    // The latch is cleared before the swap so FinalDeBarraDescendente runs once
                    // per drain.
                    if(_barraCargaFilled.fillAmount<=0.01f)
                    {
                        _pestilloBarraAnimacion=false;
                        FinalDeBarraDescendente();
                    }
                    
                }

        }

        /// <summary>
        /// Called by the opening sequence to start the countdown.
        /// </summary>
        void BarraAnimacion()
        {
            _pestilloBarraAnimacion=true;
        }
        
        /// <summary>
        /// Also called directly by VerVideo, so the swap can happen before the bar is empty.
        /// </summary>
        void FinalDeBarraDescendente()
        {
            _prePanel.SetActive(false);
            _postPanel.SetActive(true);
            // Same punch as the opening so the post-panel appears with the same effect.
            _postPanel.transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.2f, 5, 1);
        }


        void ExperienciaDeJugador()
        {

            DatosController datosController = DatosController._instanceRef;
            // Looks up the saved level for the active scene: 25 experience if it is already
            // finished, 100 otherwise.
            bool nivelTerminado = datosController.GetNivel(SceneManagerCustom.GetNombreEscenaActualSTATIC()).Terminado;
            if (nivelTerminado)
            {
                datosController._datosDeUsuario.SumarExperienciaDeJugador(25);
            }
            else
            {
                datosController._datosDeUsuario.SumarExperienciaDeJugador(100);
            }
        }

    //--------------------------BARRA SUBIDA Y BARRA BAJADA -----------------------

    //----------------------------COMPRA MONEDAS Y GEMAS EN GAMEPLAY----------------------
            /***
            * Crear panel por boton de compra diamantes en el gameplay desde el checkpoint
            Paneltiendagameplay.factoryCreaPanel
            */
            public void AccionBotonComprarGemas()
            {
                Debug.Log("AccionBotonComprarGemas");
                // Freezes the countdown while the shop is open.
                _pestilloBarraAnimacion=false;

                GameObject canvas=null;

                // Prefers the menu canvas and falls back to the gameplay canvas when the menu one
                // is not in the scene.
                if (GameObject.FindWithTag("CanvasPrincipalMenu")!=null)
                {
                    canvas=GameObject.FindWithTag("CanvasPrincipalMenu");
                }
                else
                {
                    canvas=GameObject.FindWithTag("CanvasGameplay");
                }
                
                
                PanelTiendaGameplay.FactoryCrearPanel(_panelTiendaGameplayPrefab, canvas);
            }


            //se llama por script desde panel TIENDA GEMPLAY
            public void RefrescarInformacion()
            {
                // Called by the gameplay shop after a purchase so the shown balance matches the
                // inventory.
                int gemas = DatosController._instanceRef.GetGemasInventatio();
                _textoGemasQueTengo.text = gemas.ToString();
            }       
            
    //----------------------------COMPRA MONEDAS Y GEMAS EN GAMEPLAY-----------------------    




    //--------------------------------HOOK PAAR ADS -----------------------

    void OnEnable() {
        // Subscribes only while enabled; destroying the panel disables it first, which
        // unsubscribes it.
        FyberPlugin.FyberCallback.AdFinished += OnAdFinished;
    }

    void OnDisable() {
        FyberPlugin.FyberCallback.AdFinished -= OnAdFinished;
    }

    void OnDestroy()
    {
        _instance=null;
    }

    private void OnAdFinished(FyberPlugin.AdResult result) 
    {
        // Only rewarded-video results are handled; other ad formats are ignored.
        if (result.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO) 
        {
            Debug.Log("----------Rewarded video closed with result: " + result.Status + " and message: " + result.Message );

            // Continues only on an OK status with the message "CLOSE_FINISHED"; any other result
            // leaves the panel open.
            if (result.Status == FyberPlugin.AdStatus.OK && result.Message == "CLOSE_FINISHED") 
            {
                // Reports a successful ad to analytics with an empty product of amount 0.
                DeltaDNA.Product producto = AnaliticsController.GetProduct(null, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
                AnaliticsController._instanceRef.CustomADSuccess(producto);

                // Continues after a 0.5 s delay instead of inside the ad callback.
                Invoke("ContinuarEnCheckpoint", 0.5f);

            }
        }
    }

      //--------------------------------HOOK PAAR ADS -----------------------

}
