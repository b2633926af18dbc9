/*
 * Runs the summon page's two draws. The free draw checks its timer and grants prizes at once. The
 * video draw only sets a waiting flag and opens the video loading panel; prizes come when the
 * ad-finished event reports a fully watched rewarded video. Both paths pass their prize list to
 * DarPremios, then set that draw's timer and save user data. OnEnable and OnDisable keep the ad
 * callback subscribed only while this page is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Pagina de invocar (sorteo): el sorteo gratis (gatcha0) cada 60 minutos y el sorteo por video (gatchaVideo)
// cada 120 minutos. Los premios salen de las tablas de RDSSorteo: _sorteo0 el gratis, _sorteo1 el de video y
// _sorteo2 el primer sorteo gratis del tutorial TutorialGatHerExp.
public class PanelSorteo : MonoBehaviour
{
	#region VARIABLES
	private const int NUMERO_DE_PREMIOS_GRATIS = 2;
	private const int NUMERO_DE_PREMIOS_VIDEO = 3;
	private const int MINUTOS_GATCHA_GRATIS = 60;
	private const int MINUTOS_GATCHA_VIDEO = 120;

	public RDSSorteo _rdsSorteo;
	public GameObject _panelCargaVideoPrefab;

	/// <summary>
	/// Set by the video button and cleared on the first matching finished ad, so ad results not
	/// started from this page, or repeated callbacks, grant nothing.
	/// </summary>
	private bool _esperandoVideo;
	#endregion

	//Boton gatcha0
	public void SorteoGratis()
	{
		DatosDeUsuario datos = DatosController._instanceRef._datosDeUsuario;
		if (!datos.EsHoraDeGatchaGratis())
		{
			return;
		}
		SoundController._instanceRef.PlayBotonUIBasico();
		// While this tutorial flag is false the free draw uses the sorteo2 table, afterwards
		// sorteo0; the flag itself is not changed here.
		if (datos._tutorialGatchaDesbloquearHeroeTomoExp)
		{
			DarPremios(_rdsSorteo.sorteo0(NUMERO_DE_PREMIOS_GRATIS));
		}
		else
		{
			DarPremios(_rdsSorteo.sorteo2(NUMERO_DE_PREMIOS_GRATIS));
		}
		datos.SetTiempoGatchaGratis(MINUTOS_GATCHA_GRATIS);
		DatosController._instanceRef.SaveDatosDeUsuario();
	}

	//Boton gatchaVideo: el premio llega al terminar el video (OnAdFinished)
	public void SorteoVideo()
	{
		if (!DatosController._instanceRef._datosDeUsuario.EsHoraDeGatchaVideo())
		{
			return;
		}
		SoundController._instanceRef.PlayBotonUIBasico();
		AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.summon.ToString();
		AnaliticsController._analiticsPack.customADScreen = AnaliticsPack.SCREEN_TYPE.summon.ToString();
		AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.REWARD.ToString();
		_esperandoVideo = true;
		PanelCargaDeVideo.FactoryCrearPanel(_panelCargaVideoPrefab, GameObject.Find("Canvas"));
	}

	void AccionDespuesDelVideo()
	{
		// The product built by DarPremios goes to the ad success event, so that event and the
		// summon event report the same prizes.
		AnaliticsController._instanceRef.CustomADSuccess(DarPremios(_rdsSorteo.sorteo1(NUMERO_DE_PREMIOS_VIDEO)));
		DatosController._instanceRef._datosDeUsuario.SetTiempoGatchaVideo(MINUTOS_GATCHA_VIDEO);
		DatosController._instanceRef.SaveDatosDeUsuario();
	}

	//Mete los premios en el inventario, lleva la camara al sorteo y muestra el panel de premios
	//(la analitica va antes de reiniciar el tiempo del sorteo, que da su nombre)
	DeltaDNA.Product DarPremios(List<RDSScriptableProperty> premios)
	{
		DatosController datosController = DatosController._instanceRef;
		List<PanelPremio.Par_Sprite_Texto> listaPar = new List<PanelPremio.Par_Sprite_Texto>();
		List<Runa> runas = new List<Runa>();
		List<Item> items = new List<Item>();
		int oro = 0;

		foreach (RDSScriptableProperty premio in premios)
		{
			Sprite sprite = GraficosController._instanceRef.GetSprite(datosController.GetNombreSpriteDeReferencia(premio.rdsValue));
			// References 751 to 759 inclusive count as gold: the quantity goes straight to coins
			// and is shown with the gold title, never looked up as an item.
			if (premio.rdsValue >= 751 && premio.rdsValue <= 759)
			{
				oro += premio.rdsQuantity;
				datosController.SumarCoinsACoinsInventario(premio.rdsQuantity);
				listaPar.Add(new PanelPremio.Par_Sprite_Texto(sprite, CSVReader._localizacion["STORE_ORO_TITULO"] + "\n x " + premio.rdsQuantity));
				continue;
			}
			Item item = datosController._datosGenerales.GetCopiaDeItemDeDiccionario(premio.rdsValue);
			datosController.AddItemsAlInventarioYCantidad(item, premio.rdsQuantity);
			// The same item is added once per unit, so a quantity of 3 puts three entries into the
			// analytics product.
			for (int i = 0; i < premio.rdsQuantity; i++)
			{
				items.Add(item);
			}
			if (item is Runa)
			{
				// A rune is shown through the panel's rune list, as a copy carrying the prize
				// quantity, instead of as a sprite and text pair.
				Runa runa = (Runa)item.Copia();
				runa._cantidadEnInventario = premio.rdsQuantity;
				runas.Add(runa);
			}
			else
			{
				listaPar.Add(new PanelPremio.Par_Sprite_Texto(sprite, item._nombre() + "\n x " + premio.rdsQuantity));
			}
		}

		UIController._instanceRef.DesactivarTodoTouch(false);
		UIController._instanceRef.EjecutarGatcha(true);
		StartCoroutine(VolverAlCerrarElPanel(GameController._instanceRef.CrearPanelPremio(listaPar, runas)));

		DeltaDNA.Product producto = AnaliticsController.GetProduct(items, oro, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
		AnaliticsController._instanceRef.SummonFree(producto);
		return producto;
	}

	IEnumerator VolverAlCerrarElPanel(GameObject panelPremio)
	{
		// A destroyed panel compares equal to null through Unity's object check, so the gatcha
		// view is switched off once the player closes the prize panel.
		while (panelPremio != null)
		{
			yield return null;
		}
		UIController._instanceRef.EjecutarGatcha(false);
	}

	void OnEnable()
	{
		FyberPlugin.FyberCallback.AdFinished += OnAdFinished;
	}

	void OnDisable()
	{
		FyberPlugin.FyberCallback.AdFinished -= OnAdFinished;
	}

	void OnAdFinished(FyberPlugin.AdResult result)
	{
		if (_esperandoVideo && result.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO
			&& result.Status == FyberPlugin.AdStatus.OK && result.Message == "CLOSE_FINISHED")
		{
			_esperandoVideo = false;
			// The reward runs 0.2 seconds later through Invoke by name, so renaming
			// AccionDespuesDelVideo would silently stop video prizes.
			Invoke("AccionDespuesDelVideo", 0.2f);
		}
	}
}
