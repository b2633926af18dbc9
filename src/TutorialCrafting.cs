/*
 * Runs the crafting tutorial as a chain of steps. Most steps log an FTUE step, point a hand marker
 * at one control, lock the other buttons, and attach the next step to that control's click or to a
 * timed Invoke. It only runs when the add-runes tutorial is finished and the crafting tutorial is
 * not, and Init grants the coins, gems and runes the steps use. The chain goes from the crafting
 * panel (pick a rune, create it, speed it up, collect it) to the heroes screen (equip the rune)
 * and then back to the main screen, where the completion flag is saved. Separately, Update watches
 * for the first prize panel so it can hook that panel's OK button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialCrafting : MonoBehaviour {

    /// <summary>
    /// Prefab for the dialog bubble UI. Start creates one instance, and the first Button inside it
    /// becomes the next-bubble button.
    /// </summary>
    public GameObject _tutorialUIPrefab;
    /// <summary>
    /// Prefab for the pointing hand. It is instantiated once, when the chain reaches Paso_01.
    /// </summary>
    public GameObject _manoTutorialUIPrefab;

    /// <summary>
    /// Parent of the hand. The dialog UI is placed instead under whatever object is named "Canvas".
    /// </summary>
    public GameObject _canvas;

    public Button _botonShop;
    public Button _botonHeroes;
    public Button _botonMain;
    public Button _botonCampaing;
    public Button _botonGatcha;
    public Button _botonPlay;
    public Button _botonHeroeHelse;
    /// <summary>
    /// Every call to DesactivarTodoLosBotonesMenos disables this, and nothing here turns it back
    /// on, so scrolling stays locked once the tutorial starts.
    /// </summary>
    public ScrollRect _scrollSnapRecGeneral;

    public GameObject _backNegro;
    public Button _botonCrafting;

    public GameObject _particulasGuiadasGemasPrefab;

    //---------------------

    GameObject _manoUI;
    TutorialUI _tutorialUI;

    //---------------------
    Button _botonNextBocadillo;

    //pesulloPanel premio 
    bool _pestilloPanelPremio;
    
    //-----------------
    //ETAPA 1 - CUADERNO CON HUECOS RUNAS
    //ETAPA 2 - EXPLICAR GEMAS
    //ETAPA 3 - ARTESANIA RUNAS

    private void Awake()
    {
        DatosController datosController = DatosController._instanceRef;

        // Runs only after the add-runes tutorial is done. The return keeps Init from granting
        // items to a player who will not see this tutorial.
        if (!datosController._datosDeUsuario._tutorialAddRunasCompletado)
        {
            Destroy(gameObject);
            return;
        }

        // Once PasoVolverMain_2 has saved this flag, the component removes itself on every later
        // load.
        if (datosController._datosDeUsuario._tutorialCrafting)
        {
            Destroy(gameObject);
            return;
        }

        Init();
    }

    void Init()
    {
        // Grants what the steps consume: 500 coins, 60 gems and 5 copies of rune 1. Adding the 40
        // gems from CrearPanelRegaloGemas gives 100 gems in total. The completion flag is only
        // saved in PasoVolverMain_2, so any load that reaches Init before that point grants these
        // again.
        DatosController._instanceRef.SumarCoinsACoinsInventario(500);
        DatosController._instanceRef.SumarGemasAInventario(60);

        Runa runa = DatosController._instanceRef.GetCopiaDeRuna(1);
        DatosController._instanceRef.AddRunaDeInventarioYCantidad(runa, 5);

        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Termina_carga_4");

    }

    // Use this for initialization
    void Start ()
    {
        // Locks the UI to the crafting button before anything is shown. Paso_00 runs 0.5 s later
        // and is called by name through Invoke, so renaming any step method breaks the chain
        // without a compile error.
        DesactivarTodoLosBotonesMenos(_botonCrafting);
        InstanciarTutorialUI();
        Invoke("Paso_00",0.5f);
    }

    private void Update()
    {
        // Polls every frame for a prize panel. The latch gives the OK listener only to the first
        // panel found and is never cleared, so the later panel in Texto_11_AbrePanelPremio is
        // hooked by that step instead.
        PanelPremio panelPremio = FindObjectOfType<PanelPremio>();
        if (panelPremio != null && !_pestilloPanelPremio)
        {
            _pestilloPanelPremio = true;
            
            AnaliticsController._analiticsPack.commonTutorialActive = true;
            DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_puñado_de_gemas");


            // Finds the panel's OK button by name with a breadth-first search of its hierarchy.
            Transform transformBotonOk = Funciones.FindBreadthChild(panelPremio.gameObject.transform, "BotonOkPanelPremio");
            Button botonOk = transformBotonOk.gameObject.GetComponent<Button>();
            botonOk.onClick.AddListener(PasoPulsarOkPanel);
        }
    }

    /// <summary>
    /// Only logs the step when the first prize panel's OK button is pressed.
    /// </summary>
    void PasoPulsarOkPanel()
    {
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_ok_3");
    }

    void DesactivarTodoLosBotonesMenos(Button boton)
    {
        _scrollSnapRecGeneral.enabled = false;

        // Affects only buttons that exist and are active right now, because FindObjectsOfType
        // skips inactive objects. Buttons shown later keep their own state, which is why several
        // steps set interactable by hand after calling this.
        Button[] botones = FindObjectsOfType<Button>();

        foreach( var bot in botones)
        {
            bot.interactable = false;

            // Matches on instance ID, so exactly one button stays usable. If the given button is
            // not among those found, every button stays locked.
            if( bot.GetInstanceID() == boton.GetInstanceID())
            {
                bot.interactable = true;
            }
        }
    }

    void textoEnEsqueleto(string texto, int numEsqueleto)
    {
        // Shows no text if the dialog UI was never created.
        if (_tutorialUI != null)
        {
            _tutorialUI.EjecutarTutorial(texto, numEsqueleto);
        }
    }

    //creadores y destructores
    void InstanciarTutorialUI()
    {
        // Looks up "Canvas" by name; the hand instead uses the _canvas field.
        RectTransform canvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
        GameObject go = Instantiate(_tutorialUIPrefab, new Vector3(0f, 0f, 0f),
            Quaternion.identity, canvas);

        go.transform.localPosition = new Vector3(0, 0, 0);

        go.transform.SetAsFirstSibling();  //para que si que lo tape el botonSkip en animacion

        _tutorialUI = go.GetComponent<TutorialUI>();   //el scriptTutorialUI

        // The first Button found in the dialog becomes the next-bubble button. It drives Paso_00,
        // Texto_08 and EquiparRuna_Paso_08.
        _botonNextBocadillo = go.GetComponentInChildren<Button>();
    }

    /// <summary>
    /// Creates a new hand on each call. It is called only from Paso_01, and every later step moves
    /// that same instance.
    /// </summary>
    void InstanciarManoUI()
    {
        _manoUI = Instantiate(_manoTutorialUIPrefab, _canvas.transform);
        // Placed first among the canvas children so that later siblings draw over it.
        _manoUI.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Despite its name, this moves the hand to any world position. Steps hide the hand by passing
    /// Screen.width * 2 as x, e.g. x = 2160 on a screen 1080 pixels wide.
    /// </summary>
    void ApuntarConManoUIAHeroes(Vector3 posicion)
    {
        _manoUI.transform.position = posicion;
    }

    //-------------------------
    void Paso_00()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_6");

        //-texto sp03_01	(1)	Notario: ¡Ey ey ey, no entres por ahí! 	(0)
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_08"], 1);

        //boton de next de los bocadillos llevara la series
        _botonNextBocadillo.onClick.RemoveAllListeners();     //por si acaso
        // RemoveAllListeners only clears listeners added from code, so this step is the only
        // runtime handler on the next-bubble button.
        _botonNextBocadillo.onClick.AddListener(Paso_01_apuntar_ACraftingConMano);
    }

    void Paso_01_apuntar_ACraftingConMano()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_6");

        // Hides the dialog and puts the hand on the real crafting button instead.
        _tutorialUI.Mostrar(false, 1);
        InstanciarManoUI();
        ApuntarConManoUIAHeroes(_botonCrafting.transform.position); //crafting REAL

        _botonCrafting.onClick.AddListener(Texto_03);
    }

    void Texto_03()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_artesania");

        //puesto aqui porque masonAnimatorManager cierra el panel al final de la animacion
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));

        // Removed at once so that later crafting clicks do not restart the chain. Texto_04 looks
        // up crafting-panel objects by name after the 0.5 s delay, so they must exist by then.
        _botonCrafting.onClick.RemoveListener(Texto_03);
        Invoke("Texto_04", 0.5f);
    }

    void Texto_04()
    {
        // GameObject.Find only sees active objects and returns the first object named "25".
        Button botonRuna= GameObject.Find("25").GetComponentInChildren<Button>();
        DesactivarTodoLosBotonesMenos(botonRuna);
        // Turned back on because the call above locked it along with every other button.
        _botonNextBocadillo.interactable = true;

        botonRuna.onClick.AddListener(Texto_06_ApuntaACrear);
        ApuntarConManoUIAHeroes(botonRuna.transform.position);
    }

    void Texto_05_PulsaEnRuna()
    {
        //-texto sp18_01	(7)	Notario: He descubierto gracias a un antiguo amigo herrero, cómo crear runas con las que potenciar nuestras posibilidades de obtener un cofre dorado con los demonios.	(0)	
        _tutorialUI.Mostrar(false, 1);
    }

    void Texto_06_ApuntaACrear()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_runa_roja_2");
        //-texto sp19_00	(7)	Botón de CREAR.	(0)

        //boton acelerar tiene el mismo stringID
        Button botonCrear = GameObject.Find("BotonCrear").GetComponentInChildren<Button>();
        // Only this button is enabled here. Nothing is locked again, so the rune and next-bubble
        // buttons from Texto_04 also stay usable.
        botonCrear.interactable = true;

        botonCrear.onClick.AddListener(Texto_07_PulsaCrear);
        // Points at the button's first child, not at the button's own transform.
        ApuntarConManoUIAHeroes(botonCrear.transform.GetChild(0).transform.position);
    }

    void Texto_07_PulsaCrear()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_crea_1");

        //-texto sp20_00	(7)	Se pone en cola en uno de los cuatro huecos del cuaderno de notas. Cuando termine eclosionará.	(0)	
        Button botonCrear = GameObject.Find("BotonCrear").GetComponentInChildren<Button>();
        // Found again by the same name so this step can drop its own listener and a second press
        // does not repeat it.
        botonCrear.onClick.RemoveListener(Texto_07_PulsaCrear);

        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));

        //boton guiado del siguiente paso en el bocadillo
        DesactivarTodoLosBotonesMenos(_botonNextBocadillo);
        // slot0 is switched off separately, after the lock. Texto_09 turns it back on when slot0
        // becomes the target.
        Button boton = GameObject.Find("slot0").GetComponentInChildren<Button>();
        boton.interactable = false;

        // Waits one second before the gift dialog.
        Invoke("Texto_08_RunaEnSlot", 1);
    }

    void Texto_08_RunaEnSlot()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_7");

        //panel regalo
        DesactivarTodoLosBotonesMenos(_botonNextBocadillo);

        //-texto sp20_01	(1)	Ey gamberro, por el trabajo entregado, te vamos a regalar unas gemitas y un pack de runas.	(0)
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_09"], 1);

        // Listeners run in the order they were added. Texto_09 hides the dialog and points at
        // slot0, then CrearPanelRegaloGemas opens the prize panel.
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Texto_09_ApuntarASlot);
        _botonNextBocadillo.onClick.AddListener(CrearPanelRegaloGemas);
    }

    void CrearPanelRegaloGemas()
    {
        // Builds a one-entry reward list from the sprite with reference id 851 and the localized
        // gem-tier label.
        List<PanelPremio.Par_Sprite_Texto> listaEntrega = new List<PanelPremio.Par_Sprite_Texto>();

        Sprite sprite = null;
        string texto = string.Empty;

        string nombre = DatosController._instanceRef.GetNombreSpriteDeReferencia(851);
        sprite = GraficosController._instanceRef.GetSprite(nombre);
        texto = CSVReader._localizacion["STORE_GEMAS_TIER_1"];

        // The 40 gems are granted here, when the panel is built.
        DatosController._instanceRef.SumarGemasAInventario(40);

        listaEntrega.Add(new PanelPremio.Par_Sprite_Texto(sprite, texto));

        GameController._instanceRef.CrearPanelPremio(listaEntrega, null);
    }

    void Texto_09_ApuntarASlot()
    {
        //-texto sp21_00	(7)	Clica rápidamente para terminarla al instante 	(0)	

        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_7");

        _tutorialUI.Mostrar(false, 1);

        // Re-enables slot0, which Texto_07 disabled. Pressing it runs Texto_10.
        Button boton = GameObject.Find("slot0").GetComponentInChildren<Button>();
        boton.interactable = true;

        boton.onClick.AddListener(Texto_10_PulsoAcelerarRuna);
        ApuntarConManoUIAHeroes(boton.transform.position);
    }

    /// <summary>
    /// Hides the hand, then after 0.4 s hooks the OK button of the prize panel. The Invoke string
    /// must match Texto_11_AbrePanelPremio exactly.
    /// </summary>
    void Texto_10_PulsoAcelerarRuna()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_terminar_ya");

        //-texto WIN_GATO_CRAFT	(7)	Ya puedes utilizar la runa para aumentar tus posibilidades de conseguir un cofre dorado.
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        //como una runa de daño tambien nos ha salido regalo, lo igualo
        Invoke("Texto_11_AbrePanelPremio", 0.4f);
    }

    void Texto_11_AbrePanelPremio()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_runa_de_daño");

        //-texto sp22_00	(0)	¡Un saludo!	(0)	
        Button boton = GameObject.Find("BotonOkPanelPremio").GetComponentInChildren<Button>();
        // Uses a button in the first active object named BotonOkPanelPremio. Pressing it moves on
        // to closing the crafting panel.
        boton.onClick.AddListener(Texto_11_CierraPanelCrafting);
    }

    void Texto_11_CierraPanelCrafting()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_ok_4");

        _tutorialUI.Mostrar(false, 1);

        // GameObject.Find returns the first active object named "cerrar". The heroes screen looks
        // up the same name in EquiparRuna_Paso_09.
        Button botonCerrar = GameObject.Find("cerrar").GetComponentInChildren<Button>();
        botonCerrar.onClick.AddListener(EquiparRuna_Paso_00);
        ApuntarConManoUIAHeroes(botonCerrar.transform.position);

        // Locks everything after the listener is added, leaving only the close button usable.
        DesactivarTodoLosBotonesMenos(botonCerrar);
        
    }

    void EquiparRuna_Paso_00()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_cerrar_2");

        // The heroes button becomes the only usable button, and pressing it runs
        // EquiparRuna_Paso_01.
        DesactivarTodoLosBotonesMenos(_botonHeroes);

        ApuntarConManoUIAHeroes(_botonHeroes.transform.position);
        _botonHeroes.onClick.AddListener(EquiparRuna_Paso_01_PulsaEnheroes);
    }

    void EquiparRuna_Paso_01_PulsaEnheroes()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_casco_2");

        // Waits 0.4 s. EquiparRuna_Paso_02 then removes the heroes listener and moves on to the
        // hero button.
        Invoke("EquiparRuna_Paso_02_ApuntarAHelset", 0.4f);
    }

    void EquiparRuna_Paso_02_ApuntarAHelset()
    {
        // Removed here rather than in the click handler, so the listener stays attached during the
        // 0.4 s wait.
        _botonHeroes.onClick.RemoveListener(EquiparRuna_Paso_01_PulsaEnheroes);

        DesactivarTodoLosBotonesMenos(_botonHeroeHelse);

        ApuntarConManoUIAHeroes(_botonHeroeHelse.transform.position);
        _botonHeroeHelse.onClick.AddListener(EquiparRuna_Paso_03_PulsoEnHelset);
    }

    void EquiparRuna_Paso_03_PulsoEnHelset()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_muñeco_2");
        //duda de porque funcionaba. era de un addListener a un boton mucho mas arriba. siempre categorizar horizontalmente en las funciones
        Invoke("EquiparRuna_Paso_04_Delay", 0.1f);
      
    }

    /// <summary>
    /// Runs 0.1 s after the hero press. It makes the button under runaCont1 the only usable one.
    /// </summary>
    void EquiparRuna_Paso_04_Delay()
    {
        //personaje en fondo ya de mentira ... asi que puedo letir pasar por todo ya que no afecta a tutorial posterior
        //asi que lo dejo un poco por aqui
        //BASICAMENTE es igual que el clic del label de stats pero en elemento en runas
        Button boton = GameObject.Find("runaCont1").GetComponentInChildren<Button>();
        boton.onClick.AddListener(EquiparRuna_Paso_05_delay);
        DesactivarTodoLosBotonesMenos(boton);
        ApuntarConManoUIAHeroes(boton.transform.position);
    }

    void EquiparRuna_Paso_05_delay()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_mas_2");

        // Waits 0.2 s before the rune "25" is looked up.
        Invoke("EquiparRuna_Paso_06_SeleccionarRuna", 0.2f);
    }

    void EquiparRuna_Paso_06_SeleccionarRuna()
    {
        // Find returns the first active object named "25", so only one such object should be
        // active at this point.
        GameObject go = GameObject.Find("25").gameObject;
        Button boton = go.GetComponentInChildren<Button>();

        DesactivarTodoLosBotonesMenos(boton);

        boton.onClick.AddListener(EquiparRuna_Paso_07_PulsoEquipar);

        // Moves the hand to the GameObject's position instead of the button's, writing to the
        // transform directly instead of calling ApuntarConManoUIAHeroes.
        _manoUI.transform.position = go.transform.position;
    }

    void EquiparRuna_Paso_07_PulsoEquipar()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_runas_1");

        // Calls GetComponent on the found object itself, so the Button must be on botonEquipar,
        // not on a child.
        Button boton = GameObject.Find("botonEquipar").GetComponent<Button>();

        _manoUI.transform.position = boton.transform.position;

        boton.onClick.AddListener(EquiparRuna_Paso_08_VueltaAficha);

        DesactivarTodoLosBotonesMenos(boton);
    }

    void EquiparRuna_Paso_08_VueltaAficha()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_equipar_2");

        // Hides the hand, then logs two FTUE steps back to back: the equip press and the dialog
        // appearing.
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));

        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_8");

        // Uses skeleton 2 here, where the earlier dialogs used 1.
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_10"], 2);

        // Turned back on because EquiparRuna_Paso_07 locked it.
        _botonNextBocadillo.interactable = true;

        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(EquiparRuna_Paso_09_CerrarFicha);
    }

    void EquiparRuna_Paso_09_CerrarFicha()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_8");

        _tutorialUI.Mostrar(false, 1);

        // Unlike Texto_11_CierraPanelCrafting, this takes the Button on the "cerrar" object
        // itself.
        Button boton = GameObject.Find("cerrar").GetComponent<Button>();
        boton.interactable = true;
        boton.onClick.AddListener(PasoVolverMain);
        _manoUI.transform.position = boton.transform.position;

        DesactivarTodoLosBotonesMenos(boton);
    }

    //cerrar heroes
    void PasoVolverMain()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_cerrar_3");

        ApuntarConManoUIAHeroes(_botonMain.transform.position);
        DesactivarTodoLosBotonesMenos(_botonMain);

        // Must come after the lock, or the lock would switch it off again. Play stays usable while
        // the hand points at the main button.
        _botonPlay.interactable = true;

        _botonMain.onClick.AddListener(PasoVolverMain_2);
    }

    void PasoVolverMain_2()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_puerta_2");
        _botonMain.onClick.RemoveListener(PasoVolverMain_2);

        Invoke("PasoVolverMain_3", 0.3f);

        // From this point the tutorial counts as done and is saved. Awake then destroys the
        // component on every later load, even if Play is never pressed.
        DatosController._instanceRef._datosDeUsuario._tutorialCrafting = true;
        DatosController._instanceRef.SaveDatosDeUsuario();
    }

    void PasoVolverMain_3()
    {
        // The guard only skips moving the hand; the Play listener is added either way.
        if (_manoUI !=null)
        ApuntarConManoUIAHeroes(_botonPlay.transform.position);
        _botonPlay.onClick.AddListener(PasoSalir);
    }

    //salir
    void PasoSalir()
    {
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_play_2");

        //ultimo paso
        AnaliticsController._analiticsPack.commonTutorialActive = true;
        DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_5");

        // Only the hand is destroyed; this component and its Play listener remain.
        Destroy(_manoUI.gameObject);
    }
}
