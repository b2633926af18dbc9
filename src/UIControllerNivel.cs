/*
 * Drives the in-level HUD. On Awake it registers itself with the GameController and sets the play
 * state. It then builds the touch-control prefab chosen in the user data and copies that control's
 * potion buttons, texts and slot images into its own fields. Start fills the texts, slot sprites,
 * element symbol and hero portrait from DatosController, UserManager and GraficosController. While
 * enabled it listens to EventManagerCustom to redraw bars, counters and potion counts. Each frame
 * it reads the game state to toggle buttons or count down to the checkpoint panel, and the pause,
 * checkpoint, level-end and reward panels are created as children of this object through their
 * factories.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class UIControllerNivel : MonoBehaviour
{

	/// <summary>
	/// Set only by the first instance's Awake, but OnDestroy clears it on any instance that is
	/// destroyed.
	/// </summary>
	public static UIControllerNivel _instanceRef;

	//PANELES
	[Header ("Prefabs")]
	public GameObject _panelFinalNivelPrefab;
	public GameObject _panelCheckPointPrefab;
	public GameObject _panelPausaPrefab;
	public GameObject _panelDuplicadorDePremiosPrefab;
	public GameObject _spritePremioPrefab;
	public GameObject _ControlTipo1Prefab ;
	public GameObject _ControlTipo2Prefab ;
	public GameObject _particulasCoinsAtractor;

	//BOTONES
	[Header ("Botones")]
	public Button _botonPausa;
	public Button _botonPocionVida ;
	public Button _botonPocionMana ;

	//TEXTOS
	[Header ("Textos")]
	public Text _textoBarraMana;
	public Text _textCoins;
	public Text _textLlaveChica; 
	public Text _textoBarraVida;
	public Text _textCajaItem; 
	public Text _tectPocionVida;
	public Text _tectPocionMana;

	//Imagenes y Slots
	[Header ("Imagenes")]
	public Image _barraVida;                                                                        							//Fill de la barra
	public Image _barraMana;                                                                         							//Fill de la barra
	public Image _marcoSlot0;
	public Image _marcoSlot1;
	public Image[] _imagenesSlot0;
	public Image[] _imagenesSlot1;
	public Image _simboloElemento;
	public Image _imagenHeroe;
	public Image _imagenMarcoHeroe; 

	[Header ("Scrips")]
	public Barra _barraVidaSub;  
	public Barra _barraManaSub; 

	[Header ("Objetos")]
	public GameObject _imageLlaveGrande; 
	public GameObject _botonPocionVidaGO ;
	public GameObject _botonPocionManaGO ;
	public GameObject _botonMagia0GO;
	public GameObject _botonMagia1GO;
	public GameObject _partiPocionVida;
	public GameObject _partiPocionMana;
	public Transform _trnasformSeguidorDelPlayer ;

	//PRIVADAS
	private GameController _gameController; 
	private PlayerController _playerController;
	/// <summary>
	/// Latch that stops the checkpoint panel from being created again while the state stays
	/// GAMEOVER; ContinuarEnCheckpoint clears it.
	/// </summary>
	private bool _pestilloEstadoGameOver;
	/// <summary>
	/// Seconds accumulated while in GAMEOVER; reaching 3 opens the checkpoint panel.
	/// </summary>
	private float _tiempoDesfase;


	private void Awake ()
	{
		if ( _instanceRef == null)
		{
			_instanceRef = this;
		}

		// Requires a scene object named GameController; Find returns null otherwise and
		// GetComponent throws here.
		_gameController = GameObject.Find ( "GameController" ).GetComponent <GameController>();
		_gameController._uiControllerNivel = this;  
		// Setting PLAYNIVEL here makes UpdateEstado enable the pause and potion buttons from the
		// first frame.
		_gameController._estadoDeJuego = GameController.ESTADO_DE_JUEGO.PLAYNIVEL; 
		_imageLlaveGrande.SetActive ( false );

		// Runs in Awake so the control's texts and slot images replace the inspector ones before
		// Start writes to them.
		IniciarControles ( DatosController._instanceRef._datosDeUsuario._tipoDeControl );
	}

	private void Start()
	{
		FloatingTextController.Initialize();

		//ESTABLECER HUD 
		int vidaAct = (int) UserManager._instance.VidaActual;
		// The value read is the current mana, and it goes into the mana text below.
		int manaAct = ( int ) UserManager._instance.ManaActual;
		_textoBarraVida.text = vidaAct.ToString ();  
		_textoBarraMana.text = manaAct.ToString ();  

		//ASIGNAR IMAGENES
		AsignarImagenesASlots(); 

		// Cached here, after Awake; the bar update methods look the player up again if an event
		// arrives before this runs.
		_playerController = GameObject.Find ( "Player" ).GetComponent <PlayerController>();
		EstablecerSimboloDeElemento(); 

		EstablecerImagenHeroe(); 

		ActualizarPocionVida(); 
		ActualizarPocionMana(); 
	}


	/// <summary>
	/// Crea la interfaz del control de usuario en función del tipo de control que tenga configurado en la partida.
	/// </summary>
	/// <param name="tipoDeControl"></param>
	private void IniciarControles(int tipoDeControl)
	{
		GameObject goControl = null;
		InterfaceControl controlComponent = null;

		// Any value other than 1 or 2 leaves controlComponent null, so the field copies below
		// throw.
		if ( tipoDeControl == (int)Tipo_De_Control.Clasico )
		{
			goControl = Instantiate( _ControlTipo1Prefab, this.gameObject.transform);
			RectTransform rectT = goControl.GetComponent < RectTransform > () ;
			rectT.anchoredPosition = Vector2.zero;

			controlComponent = goControl.GetComponent < InterfaceControl > ();

		}else if  ( tipoDeControl == (int)Tipo_De_Control.JuanmaC )
		{

			goControl = Instantiate( _ControlTipo2Prefab, this.gameObject.transform );
			goControl.name = "UIBottonControlTipo2";
			RectTransform rectT = goControl.GetComponent < RectTransform > () ;
			// rect.y is the rect's lower edge relative to its pivot, so negating it shifts the
			// control by that distance; for example, pivot y 0.5 and height 200 give rect.y -100
			// and an anchored y of 100.
			float alturaDelRect = rectT.rect.y;
			rectT.anchoredPosition = new Vector2 ( 0, -alturaDelRect );

			// Type 2 takes the first InterfaceControl found in the scene, while type 1 reads it
			// from the instantiated prefab.
			controlComponent = FindObjectOfType < InterfaceControl > (); 

		}

		_botonPocionVida = controlComponent._botonPocionVida; 
		_botonPocionMana = controlComponent._botonPocionMana ;

		// Checks the user data rather than the argument; with control type 2 no click listeners
		// are attached here.
		if ( DatosController._instanceRef._datosDeUsuario._tipoDeControl == (int)Tipo_De_Control.Clasico )
		{
			if ( _botonPocionVida != null )
			{
				_botonPocionVida.onClick.AddListener ( TomarPocionVida );
			}

			if ( _botonPocionMana != null )
			{
				_botonPocionMana.onClick.AddListener ( TomarPocionMana );
			}
		}

		_tectPocionVida = controlComponent._tectPocionVida;  
		_tectPocionMana = controlComponent._tectPocionMana; 

		_marcoSlot0 = controlComponent._marcoSlot0;
		_marcoSlot1 = controlComponent._marcoSlot1;
		// Both slot arrays must already hold at least two entries from the inspector; only their
		// elements are replaced.
		_imagenesSlot0[0] = controlComponent._imagenesSlot0[0];
		_imagenesSlot0[1] = controlComponent._imagenesSlot0[1];
		_imagenesSlot1[0] = controlComponent._imagenesSlot1[0];
		_imagenesSlot1[1] = controlComponent._imagenesSlot1[1];


		_botonPocionVidaGO = controlComponent._botonPocionVidaGO;
		_botonPocionManaGO = controlComponent._botonPocionManaGO ;
		_botonMagia0GO = controlComponent._botonMagia0GO;
		_botonMagia1GO = controlComponent._botonMagia1GO;

	}

	private void OnEnable()
	{
		// Each subscription has a matching removal in OnDisable; a handler added here and not
		// removed there would stay in the static event after this object is disabled.
		EventManagerCustom.AcUIActualizarElementoConDatosDeUsuario += RefrescarUI;    //PROPOSITO GENERAL 
		EventManagerCustom.AcUIActualizarBarraVida += ActualizarBarraVida;
		EventManagerCustom.AcUIActualizarBarraMana += ActualizarBarraMana;
		EventManagerCustom.AcUIActualizarCoinNivel += ActualizarCoins;
		EventManagerCustom.AcUIActualizaLlaveChica += ActualizarLlaveChica;
		EventManagerCustom.AcUIActualizaLlaveGrande += ActualizarLlaveGrande;
		EventManagerCustom.AcUIActualizarCajaItem += ActualizarCajaItems;
		EventManagerCustom.ActUIActualizarHUDPociones += RefrescarPociones; 
	}

	private void OnDisable()
	{
		EventManagerCustom.AcUIActualizarElementoConDatosDeUsuario -= RefrescarUI;    //PROPOSITO GENERAL 
		EventManagerCustom.AcUIActualizarBarraVida -= ActualizarBarraVida;
		EventManagerCustom.AcUIActualizarBarraMana -= ActualizarBarraMana;
		EventManagerCustom.AcUIActualizarCoinNivel -= ActualizarCoins;
		EventManagerCustom.AcUIActualizaLlaveChica -= ActualizarLlaveChica;
		EventManagerCustom.AcUIActualizaLlaveGrande -= ActualizarLlaveGrande;
		EventManagerCustom.AcUIActualizarCajaItem -= ActualizarCajaItems;
		EventManagerCustom.ActUIActualizarHUDPociones -= RefrescarPociones; 
	}


	private void RefrescarUI()
	{


	}

	private void RefrescarPociones()
	{
		ActualizarPocionVida(); 
		ActualizarPocionMana(); 

	}

	private void OnDestroy ()
	{
		// Runs unconditionally, so destroying any instance clears both the GameController link and
		// the static reference.
		_gameController._uiControllerNivel = null; 
		_instanceRef = null; 
	}


	private void Update ()
	{
		UpdateEstado();
	}

	/// <summary>
	/// Actualiza el HUD en función del estado de juego actual. 
	/// </summary>
	private void UpdateEstado()
	{
		// Called every frame; PAUSE and FINALNIVEL leave the HUD unchanged.
		switch (_gameController._estadoDeJuego)
        {
            case GameController.ESTADO_DE_JUEGO.PLAYNIVEL:
                EstadoJugar();
                break;
            case GameController.ESTADO_DE_JUEGO.PAUSE:
                break;
            case GameController.ESTADO_DE_JUEGO.GAMEOVER:
                EstadoGameOver();
                break;
            case GameController.ESTADO_DE_JUEGO.FINALNIVEL:
                break;
            default:
                break;
        }
	}

	/// <summary>
	/// Ajusta a "true" los botones necesarios para poder empezar a jugar. 
	/// </summary>
	public void EstadoJugar ()
	{
		// Runs every frame in PLAYNIVEL, so the potion buttons are re-enabled even right after
		// other code disables them; both must have been set by IniciarControles.
		if ( _botonPausa.interactable == false)
		{
			_botonPausa.interactable = true;
		}
		_botonPocionMana.interactable = true;
		_botonPocionVida.interactable = true;
	}

	/// <summary>
	/// Hace una pequeño delay y luego muestra el panel de gameOver tras haber muerto el personaje. 
	/// </summary>
	public void EstadoGameOver ()
	{
		//Desactivar interaccion botones
		_botonPausa.interactable = false;
		_botonPocionMana.interactable = false;
		_botonPocionVida.interactable = false;

		//Delay transicion para mstrar panel checkPint 
		_tiempoDesfase += Time.deltaTime ;

		// At 60 fps the panel appears after about 180 frames in GAMEOVER; the latch then blocks it
		// until ContinuarEnCheckpoint clears it.
		if ( _tiempoDesfase >=  3.0f &&  _pestilloEstadoGameOver ==  false )
		{
			_pestilloEstadoGameOver = true;            //Para que no se ejecute siempre
			_tiempoDesfase = 0;                        //Para que no se ejecute siempre

			MostrarPanelCheckPoint();
		}
	}


	/// <summary>
	/// Muestra el panel del Resultado final de nivel tras completarlo. 
	/// </summary>
	/// <param name="nivelEscena">String con el nombre de la escena del nivel actual.  </param>
	/// <param name="experienciaNivel">Int con la experiencia generada al completarl el nivel. </param>
	/// <param name="estrellas">Array de bool de tres posiciones que indica que estrellas se han conseguido completar este nivel. </param>
	/// <param name="estrellasEnMemoria">Array de bool de tres posiciones que indica que estrellas se consiguieron al completar este nivel la última vez. </param>
	/// <param name="parExperiencia">Combinacion de nivel actual del hereo + experiencia actual de ese nivel </param>
	/// <param name="expInicial">Float con la experiencia inicial </param>
	/// <param name="nivelAnteriorDeHeroe">Int, nivel que tenia el heroe. </param>
	/// <param name="coinsNivel">Cantidad de monedas recolectada en el nivel.</param>
	/// <param name="coinsInventario">Cantidad de monedas en el inventario del jugador.  </param>
	/// <param name="heroePara">Datos del heroe. </param>
	public void MostrarPanelFinalNivelCompletado(string nivelEscena, int experienciaNivel , bool [] estrellas , bool [] estrellasEnMemoria, IntAndFloat parExperiencia, float expInicial, int nivelAnteriorDeHeroe, int coinsNivel,   int coinsInventario, HeroeParametros heroePara, List < Item >  items, bool misionConseguida  )
	{
		// These stay disabled only once the state has left PLAYNIVEL, because EstadoJugar turns
		// them back on every frame.
		_botonPausa.interactable = false;
		_botonPocionVida.interactable = false;
		_botonPocionMana.interactable = false; 
		// The panel is created 2 seconds later; the coroutine stops if this object is disabled or
		// destroyed first.
		StartCoroutine ( MostrarPanelFinalNivelCompletadoConDelay(2f, nivelEscena, experienciaNivel , estrellas , estrellasEnMemoria, parExperiencia, expInicial, nivelAnteriorDeHeroe, coinsNivel,  coinsInventario , heroePara , items, misionConseguida  ) ); 
	}

	/// <summary>
	/// Lanza la coroutina de MostrarPanelFinalNivelCompletadoConDelay para luego instanciar el prefab del panelFinalNivelCompletado. 
	/// </summary>
	/// <returns>The final nivel completado con delay.</returns>
	/// <param name="delay">Delay. Tiempo que se espera antes de mostrar el panelFinalNivelCompletado </param>
	/// <param name="nivelEscena">Nivel actual </param>
	/// <param name="experienciaNivel">Experiencia nivel. </param>
	/// <param name="estrellas">Estrellas conseguidas ahora mismo. </param>
	/// <param name="estrellasEnMemoria">Estrellas en memoria, si se han conseguido antes </param>
	/// <param name="parExperiencia">Par experiencia. </param>
	/// <param name="expInicial">Exp inicial. </param>
	/// <param name="nivelAnteriorDeHeroe">Nivel anterior de heroe. Por si sube de nivel en este nivelado. </param>
	/// <param name="coinsNivel">Coins conseguidas en el nivel. </param>
	/// <param name="coinsInventario">Coins que tiene en su inventario el jugador. </param>
	/// <param name="heroePara">Heroe para.</param>
	IEnumerator MostrarPanelFinalNivelCompletadoConDelay(float delay, string nivelEscena, int experienciaNivel , bool [] estrellas , bool [] estrellasEnMemoria, IntAndFloat parExperiencia, float expInicial, int nivelAnteriorDeHeroe, int coinsNivel,    int coinsInventario, HeroeParametros heroePara, List < Item >  items, bool misionConseguida  ) 
	{
		yield return new WaitForSeconds (delay);

		// The scene name passed to the factory is read from SceneManagerCustom at the moment the
		// delay ends.
		PanelFinalNivel.FactoryCrearPanel (SceneManagerCustom.GetNombreEscenaActualSTATIC() , experienciaNivel, _panelFinalNivelPrefab, 
											this.gameObject, estrellas, estrellasEnMemoria, parExperiencia, expInicial, nivelAnteriorDeHeroe, coinsNivel, 
											coinsInventario, heroePara , items, misionConseguida );
	}
	/// <summary>
	/// Muestra el panel CheckPoint tras perder la partida. 
	/// </summary>
	public void MostrarPanelCheckPoint()
	{
		PanelCkeckPoint.FactoryCrearPanel(_panelCheckPointPrefab,  this.gameObject,    this);
	}

	/// <summary>
	/// Continuar la partida a partir del checkPoint solicitado por el jugador. 
	/// </summary>
	public void ContinuarEnCheckpoint()
	{ 
		// Clearing the latch and the timer lets a later death open the checkpoint panel again
		// after another 3 seconds.
		_pestilloEstadoGameOver = false;  
		_gameController.ContinuarEnCheckpoint();
        _tiempoDesfase = 0;                 //Para que no se ejecute siempre
    } 

	/// <summary>
	/// Muestra el panel de pausa. 
	/// </summary>
	public void MostrarPanelPausa()
	{

		// Sound switches to pause mode and plays the click before the player's route is reset and
		// analytics are sent.
		SoundController._instanceRef.ModoPausa ( true ); 
		SoundController._instanceRef.PlayBotonUIBasico ();

		PlayerController._instance.ResetearRutaPlayer (); 

		// commonScreen is a shared static field, and it is set before UseGUI is called.
		AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString ();  
		AnaliticsController._instanceRef.UseGUI ( AnaliticsPack.TYPE_USEGUID.pause.ToString());


		PanelPausa.FactoryCrearPanel (_panelPausaPrefab, this.gameObject, this);
	}


	/// <summary>
	/// Muestra el panel duplicador de premios al terminar un nivel cuando el jugador ve el vídeo completo. 
	/// </summary>
	/// <param name="coinsNivel">Cantidad de monedas recogidas en el nivel</param>
	/// <param name="coinsInventario">Cantidad de monedas en el inventario del jugador. </param>
	public void MostrarPanelDuplicadorDePremios  (int coinsNivel,  int coinsInventario,   List < Item >  items  )
	{
		// The panel is created before the level coins are added to the inventory. Items are added
		// only when the list is non-empty, and a null list throws at Count.
		PanelDuplicadorDePremios.FactoryCrearPanel (_panelDuplicadorDePremiosPrefab, this.gameObject, coinsNivel, 
													coinsInventario,  items);
		DatosController._instanceRef.SumarCoinsACoinsInventario (coinsNivel);
		if (items.Count > 0)
		{
			DatosController._instanceRef.AddListaDeItemsAlInventario (items);
		}
	}


	// PARTICULAS COINS  
	public void CrearSpritePremio (Sprite sprite, Item item , Transform playertransform)
	{
		SpritePremioCanvas.FactoryCrearPanel(_spritePremioPrefab, sprite,  item, playertransform,  this.gameObject);
	}


	private void EstablecerImagenHeroe()
	{
		DatosController datos = DatosController._instanceRef;

		// The portrait sprite key is the hero name followed by _Gameplay.
		Sprite spriteHeroe = GraficosController._instanceRef.GetSprite ( datos._datosDeUsuario._heroeAJugar +   "_Gameplay" );
		HeroeParametros heroePara = datos.GetParametroDeHeroe();

		_imagenHeroe.sprite = spriteHeroe; 

		// An element outside the five listed keeps the frame's current color and only prints a
		// message.
		switch (heroePara._elemento)
		{
		case Constantes.TIPO_ELEMENTO.Fuego:
			_imagenMarcoHeroe.color =  Constantes.COLOR_FUEGO;
			break;
		case Constantes.TIPO_ELEMENTO.Tierra:
			_imagenMarcoHeroe.color =   Constantes.COLOR_TIERRA;
			break;
		case Constantes.TIPO_ELEMENTO.Aire:
			_imagenMarcoHeroe.color =   Constantes.COLOR_AIRE;
			break;
		case Constantes.TIPO_ELEMENTO.Oscuro:
			_imagenMarcoHeroe.color =   Constantes.COLOR_OSCURO;
			break;
		case Constantes.TIPO_ELEMENTO.Agua:
			_imagenMarcoHeroe.color =   Constantes.COLOR_AGUA;
			break;
		default:
			print ( "Incorrect intelligence level." );
			break;
		}
	}

	public void EstablecerSimboloDeElemento ()
	{
		HeroeParametros heroe = DatosController._instanceRef.GetParametroDeHeroe(); 

		// Sprite keys are the lowercase element names; an unlisted element leaves the symbol as it
		// was.
		switch (heroe._elemento)
		{
		case Constantes.TIPO_ELEMENTO.Fuego:
			_simboloElemento.sprite =  GraficosController._instanceRef.GetSprite ( "fuego" );
			break;
		case Constantes.TIPO_ELEMENTO.Tierra:
			_simboloElemento.sprite =  GraficosController._instanceRef.GetSprite ( "tierra" );
			break;
		case Constantes.TIPO_ELEMENTO.Aire:
			_simboloElemento.sprite =  GraficosController._instanceRef.GetSprite ( "aire" );
			break;
		case Constantes.TIPO_ELEMENTO.Oscuro:
			_simboloElemento.sprite =  GraficosController._instanceRef.GetSprite ( "oscuro" );
			break;
		case Constantes.TIPO_ELEMENTO.Agua:
			_simboloElemento.sprite =  GraficosController._instanceRef.GetSprite ( "agua" ); 
			break;
		default:
			print ( "Incorrect intelligence level." );
			break;
		}
	}




	/// <summary>
	/// Actualiza el numero items contabilizados en la caja visible en l UI.
	/// </summary>
	public void ActualizarCajaItems ()
	{
		// Completing the previous punch first returns the text to its base scale, so rapid pickups
		// do not stack scale offsets.
		DOTween.Kill ( "TextoNumItems" , true ); 

		_textCajaItem.text = "x" + _gameController.CajaItemsNum.ToString (); 
		// Punch of 0.5 on each axis over 0.4 s with vibrato 0 and elasticity 0.5; the id is what
		// the Kill above finds.
		_textCajaItem.transform.DOPunchScale ( new Vector3 ( 0.5f , 0.5f ,  0.5f ) , 0.4f , 0 , 0.5f  ).SetId ("TextoNumItems");
	}
	/// <summary>
	/// Activa la imagen de llave grande en el UI. 
	/// </summary>
	public void ActualizarLlaveGrande ()
	{

		_imageLlaveGrande.SetActive ( true );

		// This tween has no id, so a repeated call does not complete the earlier punch first.
		_imageLlaveGrande.transform.DOPunchScale ( new Vector3 ( 0.5f , 0.5f ,  0.5f ) , 0.4f , 0 , 0.5f );
	}
	/// <summary>
	/// Actualiza el textoLlaveChica con el número de llaves conseguidas en el nivel.
	/// </summary>
	public void ActualizarLlaveChica ()
	{

		_textLlaveChica.text = "x" + _gameController.LlaveChica.ToString (); 
		// Unlike the item and coin counters, this punch is not completed before a new one starts.
		_textLlaveChica.transform.DOPunchScale ( new Vector3 ( 0.5f , 0.5f ,  0.5f ) , 0.4f , 0 , 0.5f  );
	}

	/// <summary>
	/// Actualiza la cantidad de monedas coinseguida y la muestra en el UI contador. 
	/// </summary>
	public void ActualizarCoins ()
	{

		// The text changes before the old tween is completed; this punch lasts 0.3 s.
		_textCoins.text = _gameController.CoinsNivel.ToString (); 
		DOTween.Kill ( "CoinsNivel" , true ); 
		_textCoins.transform.DOPunchScale ( new Vector3 ( 0.5f , 0.5f ,  0.5f ) , 0.3f , 0 , 0.5f  ).SetId ("CoinsNivel");
	}


	/// <summary>
	/// Actualiza la via tanto en su texto interior como en la imagen de fondo. 
	/// </summary>
	public void ActualizarBarraVida()
	{
		// Looks the player up if an event arrives before Start has cached it.
		if ( _playerController == null )
		{
			_playerController = GameObject.Find ( "Player" ).GetComponent <PlayerController>(); 
		}
		int vidaAct = (int) UserManager._instance.VidaActual;
		_textoBarraVida.text = vidaAct.ToString ();  
		// PorcentajeDeVida is used as a 0–1 fraction: 0.25 fills a quarter of the image, and the
		// same value drives the Barra.
		float porcentajeVida = _playerController.PorcentajeDeVida ();  
		_barraVida.fillAmount = porcentajeVida;

		_barraVidaSub.SetAmountBar ( porcentajeVida );
	}

	/// <summary>
	/// Actualiza el mana tanto en su texto interior como en la imagen de fondo. 
	/// </summary>
	public void ActualizarBarraMana()
	{
		if ( _playerController == null )
		{
			_playerController = GameObject.Find ( "Player" ).GetComponent <PlayerController>(); 
		}

		// The cast truncates toward zero, so a current mana of 37.8 shows as 37.
		int manaAct = ( int ) UserManager._instance.ManaActual;
		_textoBarraMana.text = manaAct.ToString ();  
		float porcentajeMana = _playerController.PorcentajeDeMana (); 


		_barraMana.fillAmount = porcentajeMana;
		_barraManaSub.SetAmountBar ( porcentajeMana );
	}


	/// <summary>
	/// Por cada slot recuperar el spritecorrespondiente. 
	/// </summary>
	public void AsignarImagenesASlots()
	{
		DatosController datos = DatosController._instanceRef;

		// Sprite keys are the hero name plus 0 or 1. Both images of a slot get the same sprite
		// through overrideSprite, which leaves their base sprite as assigned.
		Sprite spriteAttack_0 = GraficosController._instanceRef.GetSprite ( datos._datosDeUsuario._heroeAJugar + "0"); 
		_imagenesSlot0[0].overrideSprite = spriteAttack_0; 
		_imagenesSlot0[1].overrideSprite = spriteAttack_0; 

		Sprite spriteAttack_1 = GraficosController._instanceRef.GetSprite ( datos._datosDeUsuario._heroeAJugar + "1");  
		_imagenesSlot1[0].overrideSprite = spriteAttack_1; 
		_imagenesSlot1[1].overrideSprite = spriteAttack_1; 

		HeroeParametros heroePara = datos.GetParametroDeHeroe();

		// The default case leaves both frame colors as they were.
		switch (heroePara._elemento)
		{
		case Constantes.TIPO_ELEMENTO.Fuego:
			_marcoSlot0.color = Constantes.COLOR_FUEGO;
			_marcoSlot1.color = Constantes.COLOR_FUEGO;
			break;
		case Constantes.TIPO_ELEMENTO.Tierra:
			_marcoSlot0.color =  Constantes.COLOR_TIERRA;
			_marcoSlot1.color =  Constantes.COLOR_TIERRA;
			break;
		case Constantes.TIPO_ELEMENTO.Aire:
			_marcoSlot0.color =  Constantes.COLOR_AIRE;
			_marcoSlot1.color =  Constantes.COLOR_AIRE;
			break;
		case Constantes.TIPO_ELEMENTO.Oscuro:
			_marcoSlot0.color =  Constantes.COLOR_OSCURO;
			_marcoSlot1.color =  Constantes.COLOR_OSCURO;
			break;
		case Constantes.TIPO_ELEMENTO.Agua:
			_marcoSlot0.color =  Constantes.COLOR_AGUA;
			_marcoSlot1.color =  Constantes.COLOR_AGUA; 
			break;
		default:
			break;
		}
	}


	//SE HAN TOMADO pociones.   

	public void ActualizarPocionVida()
	{
		// Shows the stock of the potion with reference 600, the one TomarPocionVida spends.
		_tectPocionVida.text =  "x" + DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia ( 600 )._cantidad.ToString () ; 
	}
	public void ActualizarPocionMana()
	{
		// Reference 601 is the potion TomarPocionMana spends.
		_tectPocionMana.text =  "x" + DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia ( 601 )._cantidad.ToString () ; 
	}



	/// <summary>
	/// Al ser invocado por  TOMAR POCION - VIDA
	/// </summary>
	public void TomarPocionVida()
	{
		// The early exits for a dead hero or full health only play a sound; they skip both the
		// stock change and the text refresh at the end.
		Debug.Log ( "TomarPocionVida" );

		//SI EL HEROE ESTA MUERTO
		if ( _playerController.EstadoActualDeBatalla == PlayerController.ESTADOS_DE_BATALLA.Muerto )
		{
			_gameController._soundController.PlayNoMagia(); 
			return;
		}

		//SI SU VIDA ESTA AL MAXIMO
		if ( _playerController._userManager.VidaActual >= _playerController._userManager.VidaMaxima  )         
		{
			_gameController._soundController.PlayNoMagia();
			return;
		}


		Pocion p  = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia ( 600 );

		if ( p._cantidad > 0 )
		{
			// The stock is decremented before the heal, and the data is saved after the use
			// counter is incremented.
			p._cantidad--;

			// Heal is a share of maximum health: VidaMaxima 200 with _porcentajeCuracionVida 0.25
			// restores 50.
			float recuVida = UserManager._instance.VidaMaxima * p._porcentajeCuracionVida;
			_playerController.ActualizarVida ( recuVida );
			FloatingTextController.CreateFloatingTextVida ( recuVida, _playerController.transform   );

			// The effect spawns one unit above the player and is rotated -90 degrees on x.
			Vector3 position = new Vector3 ( _playerController._myTransform.position.x, _playerController._myTransform.position.y+ 1.0f , _playerController._myTransform.position.z );
			Instantiate (  _partiPocionVida, position, Quaternion.Euler ( -90.0f , 0 , 0   ) ); 
			UserManager._instance._numeroDePocionVidaUsadas++;
			DatosController._instanceRef.SaveDatosDeUsuario();

			AnaliticasTomarPocion ( p );

		}else
		{
			// With no stock left only the no-magic sound plays, and then the count is redrawn.
			SoundController._instanceRef.PlayNoMagia();
		}

		ActualizarPocionVida(); 
	}

	public void TomarPocionMana()
	{
		Debug.Log ( "TomarPocionMana" ); 
		//SI EL HEROE ESTA MUERTO
		if ( _playerController.EstadoActualDeBatalla == PlayerController.ESTADOS_DE_BATALLA.Muerto )
		{
			_gameController._soundController.PlayNoMagia(); 
			return;
		}

		//SI SU MANA ESTA AL MAXIMO
		if ( _playerController._userManager.ManaActual >= _playerController._userManager.ManaMaxima )
		{
			_gameController._soundController.PlayNoMagia();
			return;
		}

		Pocion p  = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia ( 601 );
		if ( p._cantidad > 0 )
		{
			p._cantidad--;

			Debug.Log ( " UserManager._instance.ManaMaxima : " + UserManager._instance.ManaMaxima );
			Debug.Log ( " p._porcentajeCuracionMana : " + p._porcentajeCuracionMana );
			// Same rule as for health: ManaMaxima 120 with _porcentajeCuracionMana 0.5 restores
			// 60.
			float recuMana =   UserManager._instance.ManaMaxima  * p._porcentajeCuracionMana;         
			Debug.Log ( "recuMana: "  +  recuMana );
			_playerController.ActualizarMana ( recuMana );
			FloatingTextController.CreateFloatingTextMana ( recuMana, _playerController.transform   ); 


			Vector3 position = new Vector3 ( _playerController._myTransform.position.x, _playerController._myTransform.position.y+ 1.0f , _playerController._myTransform.position.z );
			Instantiate (  _partiPocionMana, position, Quaternion.Euler ( -90.0f , 0 , 0   ) ); 
			// Here the data is saved before the mana-potion counter is incremented, the reverse of
			// the order in the health path.
			DatosController._instanceRef.SaveDatosDeUsuario();
			UserManager._instance._numeroDePocionManaUsadas++;
			 
			AnaliticasTomarPocion ( p );

		}else
		{
			SoundController._instanceRef.PlayNoMagia();
		}

		ActualizarPocionMana(); 

	}


	/// <summary>
	/// Envia los datos de tomar pociones a los analíticos.
	/// </summary>
	/// <param name="pocion"></param>
	private void AnaliticasTomarPocion ( Pocion pocion )
	{

		//ANALYTICS
		AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString ();  
		// These fields live on a shared static pack, so they keep whatever the last analytics call
		// set until they are overwritten.
		AnaliticsController._analiticsPack.transactionName =  "potion-" + pocion._tipoPocion.ToString();
		AnaliticsController._analiticsPack.transactionType =   AnaliticsPack.TRANSACTION_TYPE.LOSS.ToString();
		List < Item > lista = new List < Item > (); 
		Pocion pocionCopia = pocion.Copia(); 
		// The reported item carries quantity 0; GetProduct also receives an amount of 0 and the
		// GRIND currency type.
		pocionCopia._cantidad = 0 ;
		lista.Add (pocionCopia );
		DeltaDNA.Product product = AnaliticsController.GetProduct( lista , 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND );
		AnaliticsController._instanceRef.UsePotion ( product );
	}



	/// <summary>
	/// Cuando el jugador consigue su primer ataque se le indica que el primero ya esta disponible en el UI ( en este método se muestra pq envia el numero boton ). 
	/// </summary>
	/// <param name="boton"></param>
	public void ActivarBotonesGamePlay ( int boton )
	{
		// Only ever activates buttons: 1 and 2 are the magic buttons, 3 and 4 the health and mana
		// potion buttons, and any other value prints a message.
		switch ( boton )
		{
			case 1:
				_botonMagia0GO.SetActive ( true ); 
				break;
			case 2:
				_botonMagia1GO.SetActive ( true ); 
				break;
			case 3:
				_botonPocionVidaGO.SetActive ( true ); 
				break;
			case 4:
				_botonPocionManaGO.SetActive ( true ); 
				break;
		
			default:
				print( "boton incorrecto.");
				break;
		}
	}


	public void IniciarParticulasAtractor ( int cantidad )
	{
		
		int width = Screen.width / 2 ; 
		int height = Screen.height / 2; 
		// Particles run from the player follower to the object named ImageOro, looked up by name
		// on every call; if that object is missing, this throws.
		ParticulasGuiadas.FactoryCrearPanel ( _particulasCoinsAtractor , 
			_trnasformSeguidorDelPlayer, 
			GameObject.Find ( "ImageOro" ).transform, 
			cantidad
		);
	}
}
