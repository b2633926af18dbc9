/*
 * Drives the on-screen view of one crafting slot, chosen by the slot index. Refresco clears the
 * rune shown on the hanger and rebuilds the panels from the slot state reported by the user data.
 * The button either spends gems to finish an active craft or claims a finished one. Both paths end
 * in Reclamar, which adds the rune to the inventory, resets the slot data, refreshes every slot
 * view and the rune creation panel, and opens the reward popup. Analytics are sent before the
 * claim, while the slot still holds the rune reference.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class SlotRunaTiempoUI : MonoBehaviour {

	public RectTransform _rectPercha;
	public Animator _animacionRelog;
	public GameObject _panelTiempo;
	public GameObject _panelBajo;
	public Button _boton;
	public Text _textoTiempo;
	public Text _textoInfo;
	public Text _textoTermninar;
	public Text _textCantidadHardCoins;
	public SlotRunaCraftDatos _runaEnSlot;
	public Image _imagenGema;
	public int slot;
	DatosController _datosController;

	void Awake()
	{

	}

	void Start () {
		// The controller is cached before the first Refresco because the Activo branch of Estado
		// reads rune copies through _datosController.
		_datosController = DatosController._instanceRef;
		Refresco();
		_textoTermninar.text = CSVReader._localizacion["POP_CRAFTING_SLOT_TERMINAR"];
	}

	public void Refresco()
	{
		// La runa de la percha se vuelve a crear segun el estado.
		foreach(Transform child in _rectPercha)
		{
			// Old rune visuals are destroyed so the rune built for the new state does not pile on
			// top of them.
			GameObject.Destroy( child.gameObject );
		}
		Estado(DatosController._instanceRef._datosDeUsuario.GetEstadoSlotsCraft(slot));
	}

	void Estado( Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING estado )
	{
		switch(estado)
		{
		case Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Vacio:
			_panelTiempo.SetActive(false);
			_panelBajo.SetActive(false);
			_boton.interactable = false;
			break;

		case Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Activo:
			_panelTiempo.SetActive(true);
			_panelBajo.SetActive(true);
			_boton.interactable = true;
			_textoInfo.text = string.Empty;
			_textCantidadHardCoins.enabled = true;
			_imagenGema.enabled = true;
			// Time and gem cost are filled in only for Activo; Reclamar hides the timer panel and
			// the gem cost instead.
			RecuperarTiempoDeSlot();
			SlotRunaCraftDatos datos = DatosController._instanceRef._datosDeUsuario.GetRunaSlotCraftDatos(slot);
			Runa runa = _datosController.GetCopiaDeRuna( datos._runaRef);
			RunaConstructor.FactoryCrearRuna(_rectPercha.gameObject,runa._tipoDeRuna,runa._clase,runa._nivelDeRuna);
			break;

		case Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Reclamar:
			_panelTiempo.SetActive(false);
			_panelBajo.SetActive(true);
			_boton.interactable = true;
			_textoInfo.text = "Reclamar";
			_textCantidadHardCoins.enabled = false;
			_imagenGema.enabled = false;
			// Recuperar datos de runa.
			SlotRunaCraftDatos datos2 = DatosController._instanceRef._datosDeUsuario.GetRunaSlotCraftDatos(slot);
			Runa runa2 = _datosController.GetCopiaDeRuna( datos2._runaRef);
			RunaConstructor.FactoryCrearRuna(_rectPercha.gameObject,runa2._tipoDeRuna,runa2._clase,runa2._nivelDeRuna);
			break;

		}
	}

	private void RecuperarTiempoDeSlot()
	{
		TimeSpan restante = DatosController._instanceRef._datosDeUsuario.GetTiempoRestanteSlotsRunasCrafting(slot);
		// Only Hours and Minutes are printed, so whole days are dropped: 1 day 2 h 5 m left shows
		// as "2h 5m".
		_textoTiempo.text = restante.Hours + "h " + restante.Minutes + "m"; 

		int gemas = DatosController._instanceRef._datosDeUsuario.GetGemasPorTiempoRestante( slot );
		_textCantidadHardCoins.color = Color.green;
		_textCantidadHardCoins.text = gemas.ToString();
	}

	public void AccionDeBoton()
	{
		// The state is read fresh from the user data at the moment of the click, not from what the
		// view last drew; Vacio does nothing.
		switch( DatosController._instanceRef._datosDeUsuario.GetEstadoSlotsCraft( slot ) )
		{
		case Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Vacio:
			
			break;

		case Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Activo:
			TerminarPorGemas();
			break;

		case Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Reclamar:
			// Analytics.
			SlotRunaCraftDatos datos = DatosController._instanceRef._datosDeUsuario.GetRunaSlotCraftDatos(slot);
			// This analytics call comes before Reclamar because Reclamar zeroes the slot's rune
			// reference.
			runecraftCollectFree( datos._runaRef );
			// Fin analytics.

			Reclamar();

			break;

		}
	}

	private void TerminarPorGemas()
	{
		int gemas = DatosController._instanceRef.GetGemasInventatio();
		int gemasNecesarias = DatosController._instanceRef._datosDeUsuario.GetGemasPorTiempoRestante(slot);
		// With 10 gems in inventory and a cost of 10 the craft is finished; with 9 it is not, and
		// a close sound and floating text are shown instead.
		if( gemas >= gemasNecesarias ) // hay gemas
		{
			DatosController._instanceRef.RestarGemasAInventario( gemasNecesarias );
			// Analytics.
			SlotRunaCraftDatos datos = DatosController._instanceRef._datosDeUsuario.GetRunaSlotCraftDatos(slot);
			runecraftCollect(gemasNecesarias , datos._runaRef );
			// Fin analytics.
			Reclamar();
		}
		else 
		{
			// NO HAY GEMAS
			SoundController._instanceRef.PlayBotonUICerrarPanel();
			// Needs an object named "Canvas" in the scene to host the floating text.
			Transform canvasT = GameObject.Find("Canvas").transform;
			string texto = CSVReader._localizacion["TEXTO_FLOTANTE_GEMAS"];
			FloatingTextController.CreateFloatingTextGenerico( texto , canvasT );
		}

	}

	private void Reclamar()
	{
		// OBTENER RUNA DE CRAFTEO
		SlotRunaCraftDatos datos = DatosController._instanceRef._datosDeUsuario.GetRunaSlotCraftDatos(slot);
		Runa runa = _datosController.GetCopiaDeRuna( datos._runaRef);
		_datosController.AddRunaDeInventarioYCantidad( runa , 1);
		// Destruir personaje en slot runa craft.
		foreach(Transform child in _rectPercha.gameObject.transform)
		{
			GameObject.Destroy( child.gameObject );
		}
		// Resetear runa en slot
		datos._runaRef = 0;
		datos.ResetSlot();
		// Refrescar todos los slots.
		SlotRunaTiempoUI[] slots = GameObject.FindObjectsOfType<SlotRunaTiempoUI>();
		for(int i = 0 ; i < slots.Length ; i++)
		{
			slots[i].Refresco();
		}
		// Refrescar informacion en panel crear runas.
		PanelCreacionRunas._instance.RefrescarInfo();
		// CREAR POP UP DE PREMIO OBTENIDO
		List<Runa> listaPremios = new List<Runa>();
		// The reward list shows a quantity of one, matching the single rune added to the inventory
		// above.
		runa._cantidadEnInventario = 1;
		listaPremios.Add( runa );
		GameController._instanceRef.CrearPanelPremio( null , listaPremios );

	}

	/// <summary>
	/// Records a paid collect: the spent product holds no items and the gem amount as premium
	/// currency, and the received product holds the rune with amount zero.
	/// </summary>
	private void runecraftCollect( int gemasGastadas , int refRuna )
	{
		Runa runa = _datosController.GetCopiaDeRuna( refRuna );
		// The name joins level, type and class after "runa-", so a level 3 rune gives "runa-3-"
		// followed by type and class.
		AnaliticsController._analiticsPack.transactionName = "runa-"+runa._nivelDeRuna+"-"+runa._tipoDeRuna.ToString()+"-"+runa._clase.ToString();
		AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.BUY.ToString();
		// Primero los items a gastar.
		List<Item> items = new List<Item>();
		DeltaDNA.Product productoGastado = AnaliticsController.GetProduct( items , gemasGastadas , AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM );
		// Item a comprar;
		List<Item> itemList = new List<Item>();
		itemList.Add( runa );
		DeltaDNA.Product productoRecibido = AnaliticsController.GetProduct( itemList , 0 , AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM );

		AnaliticsController._instanceRef.RunecraftCollect( productoRecibido , productoGastado );
	}
	/// <summary>
	/// Records a free collect as a reward transaction with only the received rune product.
	/// </summary>
	private void runecraftCollectFree( int refRuna )
	{
		Runa runa = _datosController.GetCopiaDeRuna( refRuna );
		AnaliticsController._analiticsPack.transactionName = "runa-"+runa._nivelDeRuna+"-"+runa._tipoDeRuna.ToString()+"-"+runa._clase.ToString();
		AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.REWARD.ToString();

		// Item a comprar;
		List<Item> itemList = new List<Item>();
		itemList.Add( runa );
		DeltaDNA.Product productoRecibido = AnaliticsController.GetProduct( itemList , 0 , AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM );

		AnaliticsController._instanceRef.RunecraftCollectFree( productoRecibido );
	}
}
