/*
 * Runs the pause popup during a level. The factory instantiates it under a parent, and Init stores
 * the level UI controller, sets GameController to paused with state PAUSE and plays a punch tween.
 * Cerrar restores PLAYNIVEL, unpauses, turns off the sound pause mode and destroys the panel. The
 * menu and restart buttons first report the mission as abandoned to analytics, then ask
 * GameController to load a scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PanelPausa: MonoBehaviour 
{
	public Text _textoTiulo;
	public Text _textoBotonResume;
	public Text _textoReset;
	public Text _textoMenu;
	public Button _botonInfo;
	private UIControllerNivel _uiControllerNivel;

	public static void FactoryCrearPanel(GameObject prefab, GameObject padre, UIControllerNivel uiControllerNivel) 
	{
		GameObject pantallaInstance = Instantiate(prefab, new Vector3(1,1,0), Quaternion.identity, padre.transform);
		pantallaInstance.transform.localPosition = new Vector3(0,0,0);

		PanelPausa panel = pantallaInstance.GetComponent<PanelPausa>();
		panel.Init(uiControllerNivel);
	}

	public void Init(UIControllerNivel uiControllerNivel)
	{
		_uiControllerNivel = uiControllerNivel;

		// Cerrar undoes both this flag and the PAUSE state set below.
		GameController._instanceRef.Pausar = true;
		
		//	ANIMACION INICIO DE PANEL
		transform.DOPunchScale (Constantes.PANEL_PUNCH_ESCALA, 0.4f);
		
		//	ESTADO_DE_JUEGO
		GameController._instanceRef._estadoDeJuego = GameController.ESTADO_DE_JUEGO.PAUSE;
	}

	void Start()
	{
		_textoTiulo.text = CSVReader._localizacion["POP_GAMEPLAY_PAUE_TITULO"];
		_textoBotonResume.text = CSVReader._localizacion["POP_GAMEPLAY_PAUE_CONTINUAR"];
		_textoReset.text = CSVReader._localizacion["POP_GAMEPLAY_PAUE_REINICIAR"];
		_textoMenu.text = CSVReader._localizacion["POP_GAMEPLAY_PAUE_MENU"];


	}

	public void Cerrar()
	{
		GameController._instanceRef._estadoDeJuego = GameController.ESTADO_DE_JUEGO.PLAYNIVEL;

		GameController._instanceRef.Pausar = false;
		SoundController._instanceRef.PlayBotonUIBasico ();
		SoundController._instanceRef.ModoPausa(false);
		Destruir ();
	}

	void Destruir()
	{
		Destroy (this.gameObject);
	}
	public void IrAMenuPrincipal()
	{
		SoundController._instanceRef.PlayBotonUIBasico ();

        AnaliticasMissionAbandoned ();

		// Analytics is sent first, so it reads GameController's LlaveGrande before the scene load
		// is requested.
		GameController._instanceRef.CargarEscena ("MenuPrincipal");
		Destroy (this.gameObject);
	}
	public void IrAReinicioNivel()
	{
		SoundController._instanceRef.PlayBotonUIBasico ();

        AnaliticasMissionAbandoned ();

		// Restarting reloads the current scene by its name.
		GameController._instanceRef.CargarEscena (SceneManagerCustom.GetNombreEscenaActualSTATIC());
		Destroy (this.gameObject);
	}
    private void AnaliticasMissionAbandoned ()
    {
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._analiticsPack.missionGoldenKeyObtained = GameController._instanceRef.LlaveGrande;
        AnaliticsController._instanceRef.MissionAbandoned ();
    }
    public void CrearPanelElementos()
    {
        GameController._instanceRef.CrearPanelElementosInformativos();
    }
}
