/*
 * Runs a one-time guided tutorial over the existing menus. It takes the player through a gift
 * reward, a gacha pull, two reward confirmations, opening the Eteria hero and spending an
 * experience tome on it. Each step disables every button except one, moves a hand pointer over
 * that button and adds a click listener that starts the next step, sometimes after an Invoke
 * delay. Step handlers remove their own listener, and `_botonNextBocadillo` is shared by all
 * dialogue steps. At the end every button is re-enabled, progress is saved and the object destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialGatHerExp : MonoBehaviour
{
	#region Variables
	///// public /////

	//Prefabs
	public GameObject _tutorialUIPrefab;
	public GameObject _manoTutorialUIPrefab;

	//Referencias
	public GameObject _canvas;
	public Button _botonShop;
	public Button _botonHeroes;
	public Button _botonMain;
	public Button _botonCampaing;
	public Button _botonGatcha;
	public Button _botonPlay;
	public Button _botonHeroeEteria;
	public ScrollRect _scrollSnapRecGeneral;
	public GameObject _backNegro;
	public Button _botonRegalo;
	public Button _gatcha0;
	public Button _gatchaVideo;
	
	/// <summary>
	/// Hand pointer instance, created in Paso_01 and destroyed in Paso_22.
	/// </summary>
	private GameObject _manoUI;
	private TutorialUI _tutorialUI;
	/// <summary>
	/// First Button found under the tutorial UI instance; it advances the dialogue bubbles and gets
	/// a new listener at each dialogue step.
	/// </summary>
	private Button _botonNextBocadillo;
	private DatosController _datosController;
	#endregion
	
	#region métodos MonoBehaviour
	private void Awake()
	{
		_datosController = DatosController._instanceRef;
		// Skips the tutorial when the last unlocked level is 3 or lower, or when the completion
		// flag is already set. DestroyImmediate removes the object before Start can run.
		if (_datosController.UltimoNivelDesbloqueado() <= 3 || _datosController._datosDeUsuario._tutorialGatchaDesbloquearHeroeTomoExp)
		{
			DestroyImmediate(this.gameObject);
		}
	}
	
	private void Init()
	{
		
	}
	
	private void Start()
	{
		// Sets the free and video gacha timers before the tutorial starts.
		_datosController._datosDeUsuario.SetTiempoGatchaGratis(-1);
		_datosController._datosDeUsuario.SetTiempoGatchaVideo(120);
		// This must run before the next lines, because it assigns `_botonNextBocadillo` and
		// `_tutorialUI`.
		InstanciarTutorialUI();
		DesactivarTodoLosBotonesMenos(_botonRegalo);
		_botonNextBocadillo.interactable = true;
		_gatchaVideo.interactable = false;
		// Paso_00 is called by string name, so renaming it silently breaks the chain. The same
		// applies to every Invoke below.
		Invoke("Paso_00", 1f);
	}
	#endregion
	
	
	#region métodos tutorial
	/// <summary>
	/// FindObjectsOfType only returns active objects, so buttons on panels opened later keep their
	/// own state until the next call. Instance ids are compared so only the given button stays
	/// interactable.
	/// </summary>
	private void DesactivarTodoLosBotonesMenos(Button boton)
	{
		// Stops the main scroll view from being dragged while the tutorial locks the UI.
		_scrollSnapRecGeneral.enabled = false;
		Button[] todosLosBotones = FindObjectsOfType<Button>();
		foreach (Button item in todosLosBotones)
		{
			item.interactable = false;
			if (item.GetInstanceID() == boton.GetInstanceID())
			{
				item.interactable = true;
			}
		}
	}
	
	private void textoEnEsqueleto(string texto, int numEsqueleto)
	{
		// Null check so a missing tutorial UI skips the text instead of throwing.
		if (_tutorialUI != null)
		{
			_tutorialUI.EjecutarTutorial(texto, numEsqueleto);
		}
	}
	
	private void InstanciarTutorialUI()
	{
		// Parents to the object named "Canvas" found by name, not to the `_canvas` field.
		RectTransform esteCanvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
		GameObject instanciaTutorialUI = Instantiate(_tutorialUIPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity, esteCanvas);
		instanciaTutorialUI.transform.localPosition = new Vector3(0f, 0f, 0f);
		// As the first sibling it is drawn behind the other children of the canvas.
		instanciaTutorialUI.transform.SetAsFirstSibling();
		_tutorialUI = instanciaTutorialUI.GetComponent<TutorialUI>();
		// GetComponentInChildren returns the first Button in a depth-first search, so the prefab's
		// button layout decides which button this is.
		_botonNextBocadillo = instanciaTutorialUI.GetComponentInChildren<Button>();
	}
	
	private void InstanciarManoUI()
	{
		_manoUI = Instantiate(_manoTutorialUIPrefab, _canvas.transform);
		_manoUI.transform.SetAsFirstSibling();
	}

	private void ApuntarConManoUIAHeroes(Vector3 posicion)
	{
		// Sets the hand's world position. Passing `Screen.width * 2` on x hides it off-screen; for
		// example, on a 1080-pixel-wide screen x becomes 2160.
		_manoUI.transform.position = posicion;
	}
	#endregion
	
	#region pasos tutorial
	
	private void Paso_00()
	{
		Paso_01_ApuntarARegalo();
	}
	
	private void Paso_01_ApuntarARegalo()
	{
		_gatchaVideo.interactable = false;
		_tutorialUI.Mostrar(false,1);
		InstanciarManoUI();
		ApuntarConManoUIAHeroes(_botonRegalo.transform.position);
		// The gift button keeps its own onClick listeners; this one is added on top of them.
		_botonRegalo.onClick.AddListener(Paso_02_delay);
	}

	private void Paso_02_delay()
	{
		_gatchaVideo.interactable = false;
		ApuntarConManoUIAHeroes(new Vector3(Screen.width*2f, 0, 0));
		// The short delay lets the gift click's own handling run before the gacha button is locked
		// and targeted.
		Invoke("Paso_03_pulsarEnRegalo", .3f);
	}


	private void Paso_03_pulsarEnRegalo()
	{
		_datosController._datosDeUsuario.PasoFTUE("Pulsa_en_premio");
		// Removed so that further clicks on the gift button don't restart this part of the chain.
		_botonRegalo.onClick.RemoveListener(Paso_02_delay);
		DesactivarTodoLosBotonesMenos(_gatcha0);
		ApuntarConManoUIAHeroes(_gatcha0.transform.position);
		_gatchaVideo.interactable = false;
		_gatcha0.onClick.AddListener(Paso_04_libre);
	}

	private void Paso_04_libre()
	{
		_datosController._datosDeUsuario.PasoFTUE("Pulsa_en_invocación_de_oro");
		_gatcha0.onClick.RemoveListener(Paso_04_libre);
		ApuntarConManoUIAHeroes(new Vector3(Screen.width*2f, 0, 0));
		// The reward panel appears some time after the pull, so the button is searched for every
		// 0.5 s.
		InvokeRepeating("CogerBotonDelPanelPRemio", 0f, .5f);
	}
	
	private void CogerBotonDelPanelPRemio()
	{
		if (GameObject.Find("BotonOkPanelPremio") != null)
		{
			Button botonPanelPremio = GameObject.Find("BotonOkPanelPremio").GetComponentInChildren<Button>();
			DesactivarTodoLosBotonesMenos(botonPanelPremio);
			botonPanelPremio.onClick.AddListener(Paso_05_premio1);
			// Polling stops once the button has been hooked. Until then it repeats without limit.
			CancelInvoke("CogerBotonDelPanelPRemio");
		}
	}

	/// <summary>
	/// The same OK button is clicked twice. The first click (fragment) moves its listener over to
	/// Paso_06, and the second click (tome) continues.
	/// </summary>
	void Paso_05_premio1()
	{
		_datosController._datosDeUsuario.PasoFTUE("Aparece_fragmento_eteria");
		_datosController._datosDeUsuario.PasoFTUE("Pulsa_en_obtener_fragmento");
		Button botonPanelPremio = GameObject.Find("BotonOkPanelPremio").GetComponentInChildren<Button>();
		DesactivarTodoLosBotonesMenos(botonPanelPremio);
		botonPanelPremio.onClick.RemoveListener(Paso_05_premio1);
		botonPanelPremio.onClick.AddListener(Paso_06_premio2);
	}

	private void Paso_06_premio2()
	{
		_datosController._datosDeUsuario.PasoFTUE("Aparece_tomo_de_exp");
		_datosController._datosDeUsuario.PasoFTUE("Pulsa_ok");
		DesactivarTodoLosBotonesMenos(_botonNextBocadillo);
		Invoke("Paso_07_esqueleto", .5f);
	}
	
	private void Paso_07_esqueleto()
	{
        _datosController._datosDeUsuario.PasoFTUE("Aparece_popUp_6");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_15"], 1);
        // RemoveAllListeners clears the previous step's handler from the shared bubble button
        // before the new one is added.
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Paso_08_IrAHeroes);
    }

    void Paso_08_IrAHeroes()
    {
        _datosController._datosDeUsuario.PasoFTUE("Pulsa_popUp_6");
        _tutorialUI.Mostrar(false, 1);
        DesactivarTodoLosBotonesMenos(_botonHeroes);
        ApuntarConManoUIAHeroes(_botonHeroes.transform.position);
        _botonHeroes.onClick.AddListener(Paso_09_delay);
    }

    void Paso_09_delay()
    {
        _botonHeroes.onClick.RemoveListener(Paso_09_delay);
        _datosController._datosDeUsuario.PasoFTUE("Pulsa_en_casco");
        // Paso_10 points the hand at the hero 0.5 s later. Until then, the line below already
        // makes it the only interactable button.
        Invoke("Paso_10_apuntarEteria", .5f);
        if (_manoUI != null)
        {
            ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        }
        DesactivarTodoLosBotonesMenos(_botonHeroeEteria);
    }

    void Paso_10_apuntarEteria()
    {
        if (_manoUI != null)
        {
            ApuntarConManoUIAHeroes(_botonHeroeEteria.transform.position);
        }
        _botonHeroeEteria.interactable = true;
        _botonHeroeEteria.onClick.AddListener(Paso_11_delay);
    }

    void Paso_11_delay()
    {
        _botonHeroeEteria.onClick.RemoveListener(Paso_11_delay);
        if (_manoUI != null)
        {
            ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        }
        DesactivarTodoLosBotonesMenos(_botonNextBocadillo);
        // The hero button stays interactable even though only the bubble button was just unlocked.
        _botonHeroeEteria.interactable = true;
        Invoke("Paso_12_eteriaDesbloqueada", .3f);
    }

    void Paso_12_eteriaDesbloqueada()
    {
        _datosController._datosDeUsuario.PasoFTUE("Selecciona_segunda_opcion");
        _datosController._datosDeUsuario.PasoFTUE("Empieza_cinemática");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_16"], 1);
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Paso_13_ApuntarAEteria);
    }

    void Paso_13_ApuntarAEteria()
    {
        _datosController._datosDeUsuario.PasoFTUE("Termina_cinemática");
        _datosController._datosDeUsuario.PasoFTUE("Aparece_popUp_7");
        // These three progress events are logged together when the bubble is tapped.
        _datosController._datosDeUsuario.PasoFTUE("Pulsa_popUp_7");
        _tutorialUI.Mostrar(false, 1);
        DesactivarTodoLosBotonesMenos(_botonHeroeEteria);
        ApuntarConManoUIAHeroes(_botonHeroeEteria.transform.position);
        _botonHeroeEteria.onClick.AddListener(Paso_14_delay);
    }

    void Paso_14_delay()
    {
        _botonHeroeEteria.onClick.RemoveListener(Paso_14_delay);
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        Invoke("Paso_15_AbrirFichaHeroe", .3f);
    }

    void Paso_15_AbrirFichaHeroe()//al abrir el panel grande del héroe, le apuntamos al botonTomos
    {
        _datosController._datosDeUsuario.PasoFTUE("Pulsa_en_eteria");
        Button botonTomos = GameObject.Find("ButtonAbrirPanelTomosExp").GetComponentInChildren<Button>();
        DesactivarTodoLosBotonesMenos(botonTomos);
        ApuntarConManoUIAHeroes(botonTomos.transform.position);
        botonTomos.onClick.AddListener(Paso_16_AbrirPanelTomos);
        // The completion flag is set here, before the tutorial ends. If the app stops after this
        // step, Awake skips the tutorial on the next run. It is saved only in Paso_22.
        _datosController._datosDeUsuario._tutorialGatchaDesbloquearHeroeTomoExp = true;
    }

    void Paso_16_AbrirPanelTomos()//despalza la mano y a los 0.3 segundos le apuntamos al tomo
    {
        _datosController._datosDeUsuario.PasoFTUE("Pulsa_en_darle_exp");
        // The button is looked up again by name because the reference from Paso_15 is not kept.
        Button botonTomos = GameObject.Find("ButtonAbrirPanelTomosExp").GetComponentInChildren<Button>();
        botonTomos.onClick.RemoveListener(Paso_16_AbrirPanelTomos);
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        Invoke("Paso_17_APuntarAtomo", .3f);
    }

    void Paso_17_APuntarAtomo()
    {
        // "Button0" is the first tome entry. If it is not found, GameObject.Find returns null and
        // GetComponentInChildren throws.
        Button botonTomo = GameObject.Find("Button0").GetComponentInChildren<Button>();
        DesactivarTodoLosBotonesMenos(botonTomo);
        ApuntarConManoUIAHeroes(botonTomo.transform.position);
        botonTomo.onClick.AddListener(Paso_18_PulsoTomo);
    }

    void Paso_18_PulsoTomo()
    {
        _datosController._datosDeUsuario.PasoFTUE("Pulsa_en_50exp");
        Button botonTomo = GameObject.Find("Button0").GetComponentInChildren<Button>();
        botonTomo.onClick.RemoveListener(Paso_18_PulsoTomo);
        DesactivarTodoLosBotonesMenos(_botonNextBocadillo);
        ApuntarConManoUIAHeroes(new Vector3(Screen.width * 2, 0, 0));
        // Waits 2 s, longer than the other steps, before showing the next dialogue.
        Invoke("Paso_19_Esqueleto", 2f);
    }
    void Paso_19_Esqueleto()
    {
        _datosController._datosDeUsuario.PasoFTUE("Aparece_popUp_8");
        textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_17"],2);
        _botonNextBocadillo.onClick.RemoveAllListeners();
        _botonNextBocadillo.onClick.AddListener(Paso_20_OcultarEsqueleto);
    }

    void Paso_20_OcultarEsqueleto()//apuntamos al botonCerrarPanelTomos
    {
        _datosController._datosDeUsuario.PasoFTUE("Pulsa_popUp_8");
        _tutorialUI.Mostrar(false, 1);
        Button botonCerrarTomos = GameObject.Find("cerrarPanelTomosExp").GetComponentInChildren<Button>();
        DesactivarTodoLosBotonesMenos(botonCerrarTomos);
        ApuntarConManoUIAHeroes(botonCerrarTomos.transform.position);
        // The bubble button is turned back on for later dialogue, even though the close-tomes
        // button is the only one unlocked above.
        _botonNextBocadillo.interactable = true;
        botonCerrarTomos.onClick.AddListener(Paso_21_CerrarPanelTomos);
    }

    void Paso_21_CerrarPanelTomos()//recibimos el evento de que se ha cerrado el panel de los tomos y apuntamos al botón cerrar
    {
        _datosController._datosDeUsuario.PasoFTUE("Cierra_ventana_tomo");
        Button botonCerrar = GameObject.Find("cerrar").GetComponentInChildren<Button>();
        DesactivarTodoLosBotonesMenos(botonCerrar);
        ApuntarConManoUIAHeroes(botonCerrar.transform.position);
        botonCerrar.onClick.AddListener(Paso_22_Libre);
    }

	void Paso_22_Libre(){//Cerramos el panel grande de cerrar y apagamos la mano
        _datosController._datosDeUsuario.PasoFTUE("Cierra_info_del_heroe");
        // The loop below re-enables every active button afterwards, so only the hand move and the
        // scroll rect lock from this call still apply.
        DesactivarTodoLosBotonesMenos(_botonMain);
        ApuntarConManoUIAHeroes(new Vector3(Screen.width*2,0,0));
		Destroy(_manoUI.gameObject);
		Button[] todosLosBotones = FindObjectsOfType<Button>();
		foreach (Button item in todosLosBotones)
		{
			item.interactable = true;
		}
		_datosController._datosDeUsuario._tutorialGatchaDesbloquearHeroeTomoExp = true;
		// Saves the completion flag so that Awake destroys this tutorial on later runs.
		_datosController.SaveDatosDeUsuario();
		Destroy(this.gameObject);
	}
	#endregion
}
