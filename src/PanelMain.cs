/*
 * Drives the main menu screen. Awake registers the static instance and schedules Refrescar every
 * second, starting after 3 seconds. Start fills the localized labels, spawns a background chosen
 * by the highest unlocked level, spawns the current hero model and refreshes once. Refrescar
 * updates the mission and free-gacha countdown labels and punches the crafting button when any
 * crafting slot is ready to claim. HeroeNext and HeroeBack cycle through unlocked heroes in name
 * order, store the choice in DatosController and respawn the model.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class PanelMain: MonoBehaviour 
{
	#region VARIABLES
	[HideInInspector]
	public static PanelMain _instanceRef;
	Dictionary<string, GameObject> _diccionarioDeheroesMain = new Dictionary<string, GameObject>();

	GameObject _heroeActual;

	public GameObject _modeloFuegoPrefab;
	public GameObject _modeloTierraPrefab;
	public GameObject _modeloOscuroPrefab;

	public Text _textPremios;
	public Text _textPremiosTiempo;

	public Text _textMisiones;
	public Text _textMisionesTiempo;

	public Text _textInventario;

	public Text _textCrafting;
	public Button _botonCrafting;

	float _direccionDeCambioDeHeroe = 0;
	private SoundController _soundController;
    
	#endregion

	void Awake() 
	{
		if (_instanceRef == null) 
		{
			_instanceRef = this;
			// Cached inside the same check, so only the instance that registers itself holds the
			// sound controller.
			_soundController = SoundController._instanceRef;
		}

		// Sits outside the check, so it is scheduled for every instance; the method is found by
		// its name string.
		InvokeRepeating ("Refrescar", 3F, 1F);
	}
	void Start()
	{
        _textPremios.text = CSVReader._localizacion["premios"];
        _textMisiones.text = CSVReader._localizacion["mision"];
        _textInventario.text = CSVReader._localizacion["inventario"];
        _textCrafting.text = CSVReader._localizacion["crafting"];

        InstanciarEscenarioFondo ();
		InstanciarPlayerMain ();
		Refrescar ();
	}

	void OnDestroy () {
		_instanceRef = null;
	}
	public void InstanciarPlayerMain()
	{
		// Removed immediately rather than at frame end, so the old and new hero models never exist
		// together.
		if(_heroeActual!=null)
		{
			DestroyImmediate(_heroeActual);
		}

		string rutaPrefabPadreHeroePlayerMain = DatosController._instanceRef.GetRutaHeroeMainPrefab();
		GameObject heroe = Instantiate (Resources.Load (rutaPrefabPadreHeroePlayerMain) as GameObject);
        heroe.name = "Player";
		heroe.transform.position = new Vector3(0,0,0);
	
		_heroeActual = heroe;
	}

	void ComprobarSiHayALgunaRunaTerminada()
	{
		// Looks at crafting slots 0 to 2 and stops at the first ready one, so at most one punch
		// tween starts per refresh.
		for(int i=0;i<3;i++)
		{
			Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING estado =  DatosController._instanceRef._datosDeUsuario.GetEstadoSlotsCraft(i);

			if(estado == Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Reclamar)
			{
				//	ANIMACION
				_botonCrafting.transform.DOPunchScale (Constantes.PANEL_PUNCH_ESCALA, 0.5f,10).SetId("animBotonCraftingMain");
				break;
			}
		}
	}
	void Refrescar() 
	{
		RefrescarContadores ();
		ComprobarSiHayALgunaRunaTerminada ();
	}
	void InstanciarEscenarioFondo()
	{
		int ultimoNivel = DatosController._instanceRef.UltimoNivelDesbloqueado ();

		// Levels up to 10 give the fire scene, 11–20 earth and 21–30 dark; e.g. level 15 spawns
		// the earth model, while above 30 spawns nothing.
		if(ultimoNivel <= 10)
		{
			Funciones.InstanciarPrefab(_modeloFuegoPrefab,Vector3.zero);
		}
		else if(ultimoNivel >= 11 && ultimoNivel <= 20)
		{
			Funciones.InstanciarPrefab(_modeloTierraPrefab,Vector3.zero);
		}
		else if(ultimoNivel >= 21 && ultimoNivel <= 30)
		{
			Funciones.InstanciarPrefab(_modeloOscuroPrefab,Vector3.zero);
		}
	}
	public void HeroeNext()
	{
		_soundController.PlayBotonUIBasico ();

		AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString ();
		AnaliticsController._instanceRef.UseGUI (AnaliticsPack.TYPE_USEGUID.arrows.ToString ());

		_direccionDeCambioDeHeroe = 8;

		//CAMBIO HEROE
		List<HeroeParametros> todosLosDesbloqueados = DatosController._instanceRef.TodosLosHeroesDesbloqueados ();

        // Sorting by name gives both arrow handlers the same stable order.
        todosLosDesbloqueados.Sort((HeroeParametros p1, HeroeParametros p2) => p1._nombre.CompareTo(p2._nombre));

		// If the current hero is not in the list this stays 0. With heroes A, B, C and current C
		// (index 2), the step below gives 3, which wraps to 0, so A is chosen.
		int posicionActual = 0;

		foreach (HeroeParametros parametros in todosLosDesbloqueados) 
		{
			if(parametros._nombre == DatosController._instanceRef.HeroeAJugar)
			{
				posicionActual = todosLosDesbloqueados.IndexOf(parametros);
			}
		}

		posicionActual++;

		if (posicionActual >= todosLosDesbloqueados.Count) 
		{
			posicionActual = 0;
		}

		
		string nombreHeroeNuevo = todosLosDesbloqueados[posicionActual]._nombre;
		
		DatosController._instanceRef.HeroeAJugar = nombreHeroeNuevo;
		InstanciarPlayerMain ();

		
	}
	public void HeroeBack()
	{
		_soundController.PlayBotonUIBasico ();
		
		AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString ();
		AnaliticsController._instanceRef.UseGUI (AnaliticsPack.TYPE_USEGUID.arrows.ToString ());

		_direccionDeCambioDeHeroe = -8;

		//CAMBIO HEROE
		List<HeroeParametros> todosLosDesbloqueados = DatosController._instanceRef.TodosLosHeroesDesbloqueados ();

        todosLosDesbloqueados.Sort((HeroeParametros p1, HeroeParametros p2) => p1._nombre.CompareTo(p2._nombre));

        int posicionActual = 0;
		
		foreach (HeroeParametros parametros in todosLosDesbloqueados) 
		{
			if(parametros._nombre == DatosController._instanceRef.HeroeAJugar)
			{
				posicionActual = todosLosDesbloqueados.IndexOf(parametros);
			}
		}
		
		// With current A at index 0 this gives -1, which wraps to Count-1, so C is chosen from A,
		// B, C.
		posicionActual-=1;
		
		if (posicionActual < 0) 
		{
			posicionActual = todosLosDesbloqueados.Count-1;
		}
		
		
		string nombreHeroeNuevo = todosLosDesbloqueados[posicionActual]._nombre;
		
		DatosController._instanceRef.HeroeAJugar = nombreHeroeNuevo;
		InstanciarPlayerMain ();
		
		
	}

	void RefrescarContadores()
	{
		DatosController datosController = DatosController._instanceRef;

		if(datosController._datosDeUsuario.EsHoraDeCofreMision())
		{
			_textMisionesTiempo.text = string.Empty;
		}
		else
		{
			// One minute is added so the shown value rounds up: 20 s left shows "0h 1m". Hours is
			// only the hour component, so whole days are not shown.
			System.TimeSpan tiempoRestanteMision = datosController._datosDeUsuario.GetTiempoRestanteCofreMision().Add(System.TimeSpan.FromMinutes(1));
			
			_textMisionesTiempo.text = tiempoRestanteMision.Hours.ToString () + "h " + tiempoRestanteMision.Minutes.ToString() + "m";
		}

		if(datosController._datosDeUsuario.EsHoraDeGatchaGratis ())
		{
			_textPremiosTiempo.text = string.Empty;
		}
		else
		{
			System.TimeSpan tiempoRestanteGatcha = datosController._datosDeUsuario.GetTiempoRestanteGatchaGratis ().Add(System.TimeSpan.FromMinutes(1));
			
			_textPremiosTiempo.text = tiempoRestanteGatcha.Hours.ToString () + "h " + tiempoRestanteGatcha.Minutes.ToString() + "m";
		}
	}
}
