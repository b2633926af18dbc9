/*
 * Runs a one-time guided tutorial that walks the player through equipping a rune on a hero. Awake
 * destroys the object when the saved user data marks it completed; otherwise Start locks every
 * button except the heroes button, spawns the speech-bubble UI and starts the chain. Each step
 * either registers the next step as a click listener on the button it unlocks or schedules it with
 * Invoke, while a pointing hand is moved onto the target or parked off-screen. Most steps set the
 * analytics tutorial flag and then report a named FTUE step.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialAddRunas : MonoBehaviour {

	public GameObject _tutorialUIPrefab;
	public GameObject _manoTutorialUIPrefab;
	public GameObject _canvas;
	public Button _botonShop;
	public Button _botonHeroes;
	public Button _botonMain;
	public Button _botonCampaing;
	public Button _botonGatcha;
	public Button _botonPlay;
	public ScrollRect _scrollSnapRecGeneral;
	public Button _botonHeroeHelse;
	public GameObject _backNegro;
	public GameObject _panelPrmeioCuadroPrefab;


	GameObject _manoUI;
	TutorialUI _tutorialUI;
	Button _botonNextBocadillo;
	GameObject _panelPremioSoloCuadro;

	void Awake(){

		// When the tutorial is already completed, nothing runs: the object is destroyed and
		// Start's setup never happens.
		if (!DatosController._instanceRef._datosDeUsuario._tutorialAddRunasCompletado) {
			Init();
		}else
		{
			Destroy (this.gameObject);
		}
	}

	void Start () {
		DatosController._instanceRef._datosDeUsuario.SetTiempoSiguienteCofreMision(1);
		DesactivarTouchMenosHeroes ();
		InstanciarTutorialUI ();
		_botonHeroes.onClick.AddListener (PasoHeroes);
		_botonHeroeHelse.onClick.AddListener (PasoButonHelset_0);
		// The first bubble text appears 0.5 s after setup.
		Invoke ("Texto_00",0.5f);
	}

	void Init(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Termina_Carga_2");
	}

	/// <summary>
	/// Forwards the text and skeleton index to the tutorial UI, and does nothing if the UI has not
	/// been instantiated yet.
	/// </summary>
	void textoEnEsqueleto(string texto, int numEsqueleto){

		if(_tutorialUI != null){
			_tutorialUI.EjecutarTutorial(texto, numEsqueleto);
		}
	}

	//***********************************
	//******* desactivacion de Buttons
	//***********************************

	void DesactivarTouchMenosHeroes(){
		// Turns off scrolling so the player cannot swipe away from the highlighted button.
		_scrollSnapRecGeneral.enabled = false;
		// Buttons are matched by instance ID, so only the heroes button stays interactable.
		Button[] botones = FindObjectsOfType<Button> ();
		foreach (Button botonAux in botones) {
			botonAux.interactable = false;
			if(botonAux.GetInstanceID() == _botonHeroes.GetInstanceID()){
				botonAux.interactable = true;
			}
		}
		// The helmet button is set directly, so it is interactable even if it was not among the
		// found buttons.
		_botonHeroeHelse.interactable = true;
	}

	//***********************************
	//*********instanciacion ui**********
	//***********************************

	void InstanciarTutorialUI(){	
		var canvas = GameObject.Find ("Canvas").GetComponent<RectTransform>();
		GameObject go = GameObject.Instantiate (_tutorialUIPrefab, new Vector3(0, 0, 0), Quaternion.identity, canvas.transform);
		go.transform.localPosition = new Vector3(0, 0, 0);
		// As first sibling it is drawn beneath the canvas's later children.
		go.transform.SetAsFirstSibling ();
		_tutorialUI = go.GetComponent<TutorialUI> ();
		// The first Button under the prefab is used as the bubble's next button.
		_botonNextBocadillo = go.GetComponentInChildren<Button> ();

	}

	void InstanciarManoUI(){
		_manoUI = GameObject.Instantiate (_manoTutorialUIPrefab,_canvas.transform);
		_manoUI.transform.SetAsFirstSibling ();
	}

	void ApuntarConManoUIAHeroes(Vector3 posicion){
		// The hand exists only after Texto_03, so earlier pointing calls do nothing.
		if (_manoUI != null) _manoUI.transform.position = posicion;
	}

	//***********************************
	//************* Pasos *************
	//***********************************

	void Texto_00(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_3");
		textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_03"],1);
		// Clearing the listeners first ensures a tap on the bubble triggers only Texto_03.
		_botonNextBocadillo.onClick.RemoveAllListeners();
		_botonNextBocadillo.onClick.AddListener (Texto_03);
		// The rune panel appears 0.5 s after the text. If the player taps next sooner, Texto_03
		// cancels this pending call before it runs.
		Invoke ("CrearCuadroDeRuna",.5f);
	}

	void CrearCuadroDeRuna(){
		// Shows a copy of rune 21. PasoAddRunas_1 later looks for an object named "21".
		_panelPremioSoloCuadro = PanelPremioSoloCuadro.FactoryCrearPanel (_panelPrmeioCuadroPrefab,null, DatosController._instanceRef.GetCopiaDeRuna(21));
	}

	void Texto_03(){
		CancelInvoke ("CrearCuadroDeRuna");
		Destroy (_panelPremioSoloCuadro);
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_3");
		_tutorialUI.Mostrar (false, 1);
		InstanciarManoUI ();
		ApuntarConManoUIAHeroes(_botonHeroes.transform.position);
	}

	void PasoHeroes(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_casco_1");
		// Screen.width*2 moves the hand off-screen. PasoHeroes1 brings it back onto the helmet
		// button 0.5 s later.
		ApuntarConManoUIAHeroes(new Vector3(Screen.width*2,0,0));
		Invoke ("PasoHeroes1",0.5f);
	}

	void PasoHeroes1(){
		ApuntarConManoUIAHeroes(_botonHeroeHelse.transform.position);
	}

	void PasoButonHelset_0(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_muñeco_1");
		ApuntarConManoUIAHeroes(new Vector3(Screen.width*2,0,0));
		Invoke ("PasoButonHelset_1",0.5f);
	}

	void PasoButonHelset_1(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_menu_1");
		// GameObject.Find only finds active objects, so runaCont0 must be active when this delayed
		// step runs.
		Button botonEnVuelta = GameObject.Find ("runaCont0").GetComponentInChildren<Button> ();
		botonEnVuelta.onClick.AddListener (PasoAddRunas_0);
		// From here on, only the rune slot button can be pressed.
		DesactivarTodoLosBotonesMenos (botonEnVuelta);
		ApuntarConManoUIAHeroes(botonEnVuelta.transform.position);
	}

	void PasoAddRunas_0(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_mas_1");
		ApuntarConManoUIAHeroes(new Vector3(Screen.width*2,0,0));
		Invoke ("PasoAddRunas_1",0.4f);
	}

	void PasoAddRunas_1(){
		// Looks up the object named "21" and locks every button except the one under it.
		GameObject gob = GameObject.Find ("21").gameObject;
		Button boton = gob.GetComponentInChildren<Button> ();
		DesactivarTodoLosBotonesMenos (boton);
		boton.onClick.AddListener (PasoAddRunas_1_ActivarBotonEquipar);
		ApuntarConManoUIAHeroes(gob.transform.position);
	}

	void PasoAddRunas_3(){
		Debug.Log ("PasoAddRunas_3");
		_tutorialUI.Mostrar (false, 1);
	}

	void PasoAddRunas_1_ActivarBotonEquipar(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_runa_roja_1");
		// The equip button is found by name once the rune has been clicked.
		Button botonEquipar = GameObject.Find ("botonEquipar").GetComponent<Button>();
		ApuntarConManoUIAHeroes(botonEquipar.transform.position);
		botonEquipar.onClick.AddListener (PasoAddRunas_2_VueltaAficha);
		DesactivarTodoLosBotonesMenos (botonEquipar);
	}

	void PasoAddRunas_2_VueltaAficha(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_equipar_1");
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		// Two FTUE steps are reported back to back for one click.
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Aparece_popUp_4");
		ApuntarConManoUIAHeroes(new Vector3(Screen.width*2,0,0));
		textoEnEsqueleto(CSVReader._localizacion["FTUE_SKELETON_04"],2);
		// The bubble button was disabled by the earlier lockouts, so it is re-enabled before it is
		// given the next step.
		_botonNextBocadillo.interactable = true;
		_botonNextBocadillo.onClick.RemoveAllListeners();
		_botonNextBocadillo.onClick.AddListener (PasoAddRunas_2_CerrarFicha);


	}

	void PasoAddRunas_2_CerrarFicha(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_popUp_4");
		Button botonVolver = GameObject.Find ("cerrar").GetComponent<Button> ();
		// Only the close button is re-enabled here. The other buttons stay locked from the
		// previous step.
		botonVolver.interactable = true;
		botonVolver.onClick.AddListener (PasoVolverMain);
		ApuntarConManoUIAHeroes(botonVolver.transform.position);
		_tutorialUI.Mostrar (false, 1);
	}

	void PasoVolverMain(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_en_cerrar_1");
		ApuntarConManoUIAHeroes(_botonMain.transform.position);
		DesactivarTodoLosBotonesMenos (_botonMain);
		// Enabled after the lockout, so both the main and play buttons are clickable.
		_botonPlay.interactable = true;
		_botonMain.onClick.AddListener (PasoVolverMain_2);
	}

	void PasoVolverMain_2(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_puerta_1");
		if (_manoUI != null) {
			ApuntarConManoUIAHeroes(new Vector3(Screen.width*2,0,0));
		}
	
		Invoke ("PasoVolverMain_3",0.4f);

		// Completion is saved at the door step, before play is pressed, so Awake skips the
		// tutorial on the next load either way.
		DatosController._instanceRef._datosDeUsuario._tutorialAddRunasCompletado = true;
		DatosController._instanceRef.SaveDatosDeUsuario();
	}

	void PasoVolverMain_3(){
		if (_manoUI != null) {
			ApuntarConManoUIAHeroes (_botonPlay.transform.position);
		}

		// The play listener is attached only after the 0.4 s delay from PasoVolverMain_2.
		_botonPlay.onClick.AddListener (PasoSalir);

	}

	void PasoSalir(){
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Pulsa_play_1");
		AnaliticsController._analiticsPack.commonTutorialActive = true;
		DatosController._instanceRef._datosDeUsuario.PasoFTUE("Empieza_carga_3");
		// Removes the pointing hand at the end of the flow.
		Destroy (_manoUI.gameObject);
	}

	//***********************************
	//******* desactivacion de Buttons
	//***********************************

	void DesactivarTodoLosBotonesMenos(Button boton){
		// Disables scrolling and every active button, then re-enables only the one passed in,
		// matched by instance ID.
		_scrollSnapRecGeneral.enabled = false;
		Button[] botones = FindObjectsOfType<Button> ();
		foreach (Button botonAux in botones) {
			botonAux.interactable = false;
			if(botonAux.GetInstanceID() == boton.GetInstanceID()){
				botonAux.interactable = true;
			}
		}
	}

}
