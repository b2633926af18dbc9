/*
 * Drives one shop purchase button. Start overwrites the price label with the store's localized
 * price when the request's bundle identifier matches a product; the Precio setter writes the same
 * label. On click it plays a UI sound. Nine internal identifiers then open a confirmation panel
 * built from the button's texts and images. Any other identifier goes straight to PanelTienda and
 * is reported to analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;

public class TiendaBotonCompra : MonoBehaviour 
{
	public PurchaseRequest _purchaseRequest;
	public Button _boton;
	public Text _textTitulo;
	public Text _textSubTitulo;
	public Text _textPrecio;
	public Image _imagenMoneda;
	public List<Text> _textCantidadSubCelda = new List<Text>();
	public List<Image> _perchaOImagenSubCelda = new List<Image>();
	public List<Text> _textDescripcionSubCelda = new List<Text>();
	public string _idCompra;
	
	float _precio;
	public float Precio
	{
		get
		{		
			return _precio;
		}
		set
		{
			_precio = value;
			// float.ToString follows the current culture, so 2.59 may appear as 2,59.
			_textPrecio.text = _precio.ToString ();
		}
	}
	
	void Start () 
	{
		Product product = DatosController._instanceRef._comprasIAP.RecuperarMetadatosDeLosProductos (_purchaseRequest._bundleID);
		
		if (product != null)
		{
			// When the lookup returns null, the label keeps its current text, such as a value set
			// through Precio.
			_textPrecio.text = product.metadata.localizedPriceString;
		}
	}
	
	public void OnPurchaseClicked()
	{
		SoundController._instanceRef.PlayBotonUIBasico ();
		
		// Only these nine ids take the confirmation path; any other id, including null, is bought
		// immediately.
		if (_idCompra == "internal_purchase_softcoin_tier_01" ||
		    _idCompra == "internal_purchase_softcoin_tier_02" || 
		    _idCompra == "internal_purchase_softcoin_tier_03" || 
		    _idCompra == "internal_purchase_softcoin_tier_04" || 
		    _idCompra == "internal_purchase_softcoin_tier_05" || 
		    _idCompra == "internal_purchase_softcoin_tier_06" ||
		    _idCompra == "internal_purchase_potion_exp_01" ||
		    _idCompra == "internal_purchase_potion_exp_02" ||
		    _idCompra == "internal_purchase_potion_exp_03"
		   )
		{
			// Reads index 0 of two lists and the currency image's sprite, so both lists need at
			// least one entry and _imagenMoneda needs a sprite.
			GameController._instanceRef.CrearPanelConfirmacionCompra (_textTitulo.text.ToUpper (), _perchaOImagenSubCelda [0].sprite, _textCantidadSubCelda [0].text, _textPrecio.text, _imagenMoneda.sprite.name, _idCompra);
		}
		else
		{
			PanelTienda._instanceRef.CompraConID (_idCompra);
			// Analytics is sent after the purchase call, and only on this branch.
			AnaliticaUseGUI (_idCompra);
		}
	}
	
	void AnaliticaUseGUI(string idDeCompra)
	{
		string useGUI = string.Empty;
		
		// The event string is a category value followed by the id; for example, a gems tier id
		// gets the gems_ value in front. An unlisted id leaves useGUI as string.Empty, which is
		// still passed to UseGUI.
		switch (idDeCompra)
		{		
		case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_01" : useGUI = AnaliticsPack.TYPE_USEGUID.gems_ + idDeCompra; break;
		case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_02" : useGUI = AnaliticsPack.TYPE_USEGUID.gems_ + idDeCompra; break;
		case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_03" : useGUI = AnaliticsPack.TYPE_USEGUID.gems_ + idDeCompra; break;
		case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_04" : useGUI = AnaliticsPack.TYPE_USEGUID.gems_ + idDeCompra; break;
		case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_05" : useGUI = AnaliticsPack.TYPE_USEGUID.gems_ + idDeCompra; break;
		case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_06" : useGUI = AnaliticsPack.TYPE_USEGUID.gems_ + idDeCompra; break;
		case "com.elmenex.mazeescape.dungeonheroesrpg.starter_pack" : useGUI = AnaliticsPack.TYPE_USEGUID.specialOffer_ + idDeCompra; break;
			
			//moneda de oro
		case "internal_purchase_softcoin_tier_01" : useGUI = AnaliticsPack.TYPE_USEGUID.gold_ + idDeCompra; break;
		case "internal_purchase_softcoin_tier_02" : useGUI = AnaliticsPack.TYPE_USEGUID.gold_ + idDeCompra; break;
		case "internal_purchase_softcoin_tier_03" : useGUI = AnaliticsPack.TYPE_USEGUID.gold_ + idDeCompra; break;
		case "internal_purchase_softcoin_tier_04" : useGUI = AnaliticsPack.TYPE_USEGUID.gold_ + idDeCompra; break;
		case "internal_purchase_softcoin_tier_05" : useGUI = AnaliticsPack.TYPE_USEGUID.gold_ + idDeCompra; break;
		case "internal_purchase_softcoin_tier_06" : useGUI = AnaliticsPack.TYPE_USEGUID.gold_ + idDeCompra; break;
			
			//libro exp
		case "internal_purchase_potion_exp_01" : useGUI = AnaliticsPack.TYPE_USEGUID.book_ + idDeCompra; break;
		case "internal_purchase_potion_exp_02" : useGUI = AnaliticsPack.TYPE_USEGUID.book_ + idDeCompra; break;
		case "internal_purchase_potion_exp_03" : useGUI = AnaliticsPack.TYPE_USEGUID.book_ + idDeCompra; break;
			
		default: break;
		}
		
		// Overwrites the shared static screen field on each call, before UseGUI runs.
		AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.store.ToString();
		
		AnaliticsController._instanceRef.UseGUI (useGUI);
		
	}
}
