/*
 * Builds an in-game shop screen from a JSON description and carries out the purchases made from
 * it. On start the shop data is loaded once, every purchase request is indexed by its bundle ID,
 * and each cell is instantiated under a content transform from one of five prefabs chosen by its
 * cell type. Texts, prices, currency icons and item images are then filled in on each cell.
 * Purchases arrive by ID: IDs containing a store substring go to the in-app purchase service, and
 * the rest are paid from gems or gold inside the game. Both paths grant rewards through
 * DatosController, save the user data and open a reward panel, and a completed store purchase is
 * also reported to DeltaDNA analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;

/// <summary>
/// The instance is published through the static _instanceRef, so other scripts reach the shop and
/// its purchase dictionary without a scene reference.
/// </summary>
public class PanelTienda : MonoBehaviour {

	/// <summary>
	/// IniciarTienda picks a prefab by cell type: type 1 uses this one, type 2 the 0x2 prefab, type
	/// 3 the 0x3, type 4 the 1x3 and type 5 the 1x6. Each prefab must carry a TiendaCelda with at
	/// least as many purchase buttons and sub-cell slots as its builder writes, or the indexing
	/// below throws.
	/// </summary>
	public GameObject _CeldaTipo_0x1_Prefab;
	public GameObject _CeldaTipo_0x2_Prefab;
	public GameObject _CeldaTipo_0x3_Prefab;
	public GameObject _CeldaTipo_1x3_Prefab;
	public GameObject _CeldaTipo_1x6_Prefab;

	/// <summary>
	/// Parent of every instantiated cell; EliminarTodoEnContent destroys all of its children.
	/// </summary>
	public RectTransform _rectContent;

	/// <summary>
	/// Holds whichever PanelTienda ran Awake last, so with two panels in a scene only one is
	/// reachable through it.
	/// </summary>
	public static PanelTienda _instanceRef;

	/// <summary>
	/// Parsed shop data. It is null until the first RefrescarTienda, then kept for the life of the
	/// component and never reloaded.
	/// </summary>
	private ShopRequest _peticionTienda;

	/// <summary>
	/// Maps each bundle ID to its purchase request and is filled once from every cell of the shop
	/// data. The purchase handlers read prices, quantities, titles and item references from it, so
	/// an ID missing here makes the indexer throw KeyNotFoundException.
	/// </summary>
	public Dictionary<string, PurchaseRequest> _purchRequestsDic = new Dictionary<string, PurchaseRequest>();
	// Use this for initialization
	void Awake () {
		// Assigned in Awake so that it is set before any Start runs, this panel's own Start
		// included.
		_instanceRef = this;
	}
	
	void Start () {
		// Builds the shop on the first frame, after Awake has published the instance.
		RefrescarTienda ();
	}

	/// <summary>
	/// Loads and indexes the shop data on the first call only, then renders the cells according to
	/// _shopOverwrite. Values 0 and 1 both add cells beside whatever already sits under the
	/// content, 2 destroys the existing children first, and any other value renders nothing.
	/// </summary>
	private void RefrescarTienda(){
		if (_peticionTienda == null) {
			// Loading and indexing share this null check so the dictionary is filled exactly once;
			// a second CrearDiccionarioDePeticiones on the same data would hit duplicate keys.
			_peticionTienda = CargarDatosDeTiendaBasica ();
			CrearDiccionarioDePeticiones (_peticionTienda);
		}
		if (_peticionTienda._shopOverwrite == 0) {
			IniciarTienda (_peticionTienda);
		} else if (_peticionTienda._shopOverwrite == 1) {
			IniciarTienda (_peticionTienda);
		} else if (_peticionTienda._shopOverwrite == 2) {
			// Destroy takes effect at the end of the frame, so old and new cells exist side by
			// side until then.
			EliminarTodoEnContent ();
			IniciarTienda (_peticionTienda);
		}
	}

	/// <summary>
	/// Walks every cell and every purchase inside it. Dictionary.Add throws ArgumentException on a
	/// repeated key, so a bundle ID may appear only once in the whole JSON, across all cells.
	/// </summary>
	private void CrearDiccionarioDePeticiones(ShopRequest peticion){
		foreach (CellRequest cell in peticion._cellRequests) {
			foreach (PurchaseRequest purchase in cell._purchaseRequests) {
				_purchRequestsDic.Add (purchase._bundleID, purchase);
			}
		}
	}

	private ShopRequest CargarDatosDeTiendaBasica(){
		// Reads the text resource TiendaBasica from the Tienda folder through SaveLoad, and
		// JsonUtility maps it onto ShopRequest. JSON field names must match the serialized field
		// names of ShopRequest, CellRequest and PurchaseRequest.
		string jsonContent = SaveLoad.LoadResourceTextfile("Tienda/","TiendaBasica");
		ShopRequest peticion = JsonUtility.FromJson<ShopRequest>(jsonContent);
		return peticion;
	}

	private void EliminarTodoEnContent(){
		// Enumerating a Transform yields its direct children; because Destroy is deferred,
		// removing them does not disturb this loop.
		foreach( Transform t in _rectContent){
			Destroy(t.gameObject);
		}
	}

	/// <summary>
	/// Goes through the cells in JSON order and picks a builder by _typeCell; types outside 1 to 5
	/// are skipped without notice. Every builder calls SetAsFirstSibling, so the cell added last
	/// ends up first: cells A, B, C in the JSON become children C, B, A.
	/// </summary>
	private void IniciarTienda(ShopRequest peticion){
		foreach (CellRequest cell in peticion._cellRequests) {
			// Hides the starter pack cell once its PlayerPrefs flag is 1, which
			// AccionDeCompraIAPConExito sets after that pack is bought. The match is on the
			// untranslated title key, so the JSON must use exactly this key.
			if (cell._title == "STORE_STARTER_PACK_TITULO" && PlayerPrefs.GetInt("packDeInicioPlayerPrefs",0) == 1) {
				continue;
			}
			switch (cell._typeCell) {
			case 1:
				AddCeldaTipo1 (cell);
				break;
			case 2:
				AddCeldaTipo2 (cell);
				break;
			case 3:
				AddCeldaTipo3 (cell);
				break;
			case 4:
				AddCeldaTipo4 (cell);
				break;
			case 5:
				AddCeldaTipo5 (cell);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Builds a cell with one button and one item slot. Only the cell title is translated;
	/// subtitle, foot title and purchase texts are shown as written in the JSON. The button is not
	/// given a purchase request or bundle ID here.
	/// </summary>
	private void AddCeldaTipo1(CellRequest peticionCelda){
		Vector3 mypos = new Vector3 (0, 0, 0);
		Quaternion rotation = Quaternion.identity;
		GameObject celdaInstanciada = GameObject.Instantiate (_CeldaTipo_0x1_Prefab, mypos, rotation, _rectContent);
		// Instantiate with a parent still places the object at world zero; resetting localPosition
		// moves the cell to the content's own origin.
		celdaInstanciada.transform.localPosition = Vector3.zero;
		celdaInstanciada.transform.SetAsFirstSibling ();
		TiendaCelda celda = celdaInstanciada.GetComponent<TiendaCelda> ();
		// The title value is a key into CSVReader._localizacion and must exist there.
		celda._textTitulo.text = CSVReader._localizacion [peticionCelda._title];
		celda._textSubtitulo.text = peticionCelda._subtitle;
		celda._textTituloPie.text = peticionCelda._footTitle;

		celda._botonesCompras [0]._textTitulo.text = peticionCelda._purchaseRequests [0]._title;
		celda._botonesCompras [0]._textSubTitulo.text = peticionCelda._purchaseRequests [0]._subtitle;
		celda._botonesCompras [0]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [0]._quantity0.ToString();
		celda._botonesCompras [0]._textDescripcionSubCelda [0].text = peticionCelda._purchaseRequests [0]._description0;
		// Currency type 1 shows the price followed by a euro sign and removes the coin icon; types
		// 2 and 3 keep the icon and set the softCoin or hardCoin sprite. Any other value leaves
		// the price text and icon as the prefab has them.
		if (peticionCelda._purchaseRequests [0]._currencyType == 1) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString()+"€";
			Destroy (celda._botonesCompras [0]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 2) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 3) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		// Slot 0 shows the image for refItem0, chosen by SetImagenASubcelda.
		SetImagenASubcelda (celda._botonesCompras [0]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[0]._refItem0);
	}

	/// <summary>
	/// Same layout as type 1 but with two item slots, filled from quantity0/description0 and
	/// quantity1/description1. No text is translated in this builder, and again the button gets no
	/// purchase request or bundle ID.
	/// </summary>
	private void AddCeldaTipo2(CellRequest peticionCelda){
		Vector3 mypos = new Vector3 (0, 0, 0);
		Quaternion rotation = Quaternion.identity;
		GameObject celdaInstanciada = GameObject.Instantiate (_CeldaTipo_0x2_Prefab, mypos, rotation, _rectContent);
		celdaInstanciada.transform.localPosition = Vector3.zero;
		celdaInstanciada.transform.SetAsFirstSibling ();
		TiendaCelda celda = celdaInstanciada.GetComponent<TiendaCelda> ();
		celda._textTitulo.text = peticionCelda._title;
		celda._textSubtitulo.text = peticionCelda._subtitle;
		celda._textTituloPie.text = peticionCelda._footTitle;

		celda._botonesCompras [0]._textTitulo.text = peticionCelda._purchaseRequests [0]._title;
		celda._botonesCompras [0]._textSubTitulo.text = peticionCelda._purchaseRequests [0]._subtitle;
		celda._botonesCompras [0]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [0]._quantity0.ToString();
		celda._botonesCompras [0]._textDescripcionSubCelda [0].text = peticionCelda._purchaseRequests [0]._description0;
		celda._botonesCompras [0]._textCantidadSubCelda [1].text = peticionCelda._purchaseRequests [0]._quantity1.ToString();
		celda._botonesCompras [0]._textDescripcionSubCelda [1].text = peticionCelda._purchaseRequests [0]._description1;
		if (peticionCelda._purchaseRequests [0]._currencyType == 1) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString()+"€";
			Destroy (celda._botonesCompras [0]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 2) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 3) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		// Slots 0 and 1 take refItem0 and refItem1 of the same purchase request.
		SetImagenASubcelda (celda._botonesCompras [0]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[0]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [0]._perchaOImagenSubCelda [1], peticionCelda._purchaseRequests[0]._refItem1);
	}

	/// <summary>
	/// One offer with three item slots. This builder stores the first request and its bundle ID on
	/// the button. Cell title, foot title, purchase title and all three descriptions are
	/// translation keys, while both subtitles are shown raw.
	/// </summary>
	private void AddCeldaTipo3(CellRequest peticionCelda){
		Vector3 mypos = new Vector3 (0, 0, 0);
		Quaternion rotation = Quaternion.identity;
		GameObject celdaInstanciada = GameObject.Instantiate (_CeldaTipo_0x3_Prefab, mypos, rotation, _rectContent);
		celdaInstanciada.transform.localPosition = Vector3.zero;
		celdaInstanciada.transform.SetAsFirstSibling ();
		TiendaCelda celda = celdaInstanciada.GetComponent<TiendaCelda> ();
		celda._textTitulo.text = CSVReader._localizacion [peticionCelda._title];
		celda._textSubtitulo.text = peticionCelda._subtitle;
		celda._textTituloPie.text = CSVReader._localizacion [peticionCelda._footTitle];

		celda._botonesCompras [0]._purchaseRequest = peticionCelda._purchaseRequests [0];
		string titleLocalizacion = CSVReader._localizacion[peticionCelda._purchaseRequests[0]._title];
		celda._botonesCompras [0]._textTitulo.text = titleLocalizacion;
		celda._botonesCompras [0]._textSubTitulo.text = peticionCelda._purchaseRequests [0]._subtitle;
		// The bundle ID kept on the button is the same key used in _purchRequestsDic.
		celda._botonesCompras [0]._idCompra = peticionCelda._purchaseRequests [0]._bundleID;
		celda._botonesCompras [0]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [0]._quantity0.ToString();
		string descriptionLocalizacion0 = CSVReader._localizacion[peticionCelda._purchaseRequests [0]._description0];
		celda._botonesCompras [0]._textDescripcionSubCelda [0].text = descriptionLocalizacion0;
		celda._botonesCompras [0]._textCantidadSubCelda [1].text = peticionCelda._purchaseRequests [0]._quantity1.ToString();
		// Each description is translated separately, so description0, description1 and
		// description2 must all be keys in the localization table.
		string descriptionLocalizacion1 = CSVReader._localizacion[peticionCelda._purchaseRequests [0]._description1];
		celda._botonesCompras [0]._textDescripcionSubCelda [1].text = descriptionLocalizacion1;
		celda._botonesCompras [0]._textCantidadSubCelda [2].text = peticionCelda._purchaseRequests [0]._quantity2.ToString();
		string descriptionLocalizacion2 = CSVReader._localizacion[peticionCelda._purchaseRequests [0]._description2];
		celda._botonesCompras [0]._textDescripcionSubCelda [2].text = descriptionLocalizacion2;
		if (peticionCelda._purchaseRequests [0]._currencyType == 1) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString()+"€";
			Destroy (celda._botonesCompras [0]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 2) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 3) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		// Slot i shows refItem i of the single request, for i from 0 to 2.
		SetImagenASubcelda (celda._botonesCompras [0]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[0]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [0]._perchaOImagenSubCelda [1], peticionCelda._purchaseRequests[0]._refItem1);
		SetImagenASubcelda (celda._botonesCompras [0]._perchaOImagenSubCelda [2], peticionCelda._purchaseRequests[0]._refItem2);
	}

	/// <summary>
	/// Three separate offers in one row, one button each. The cell needs at least three purchase
	/// requests and the prefab three buttons; button i shows the translated title, quantity0, price
	/// and refItem0 image of request i. Cell title and subtitle are translated, the foot title is
	/// not.
	/// </summary>
	private void AddCeldaTipo4(CellRequest peticionCelda){
		Vector3 mypos = new Vector3 (0, 0, 0);
		Quaternion rotation = Quaternion.identity;
		GameObject celdaInstanciada = GameObject.Instantiate (_CeldaTipo_1x3_Prefab, mypos, rotation, _rectContent);
		celdaInstanciada.transform.localPosition = Vector3.zero;
		celdaInstanciada.transform.SetAsFirstSibling ();
		TiendaCelda celda = celdaInstanciada.GetComponent<TiendaCelda> ();
		celda._textTitulo.text = CSVReader._localizacion [peticionCelda._title];
		celda._textSubtitulo.text = CSVReader._localizacion [peticionCelda._subtitle];
		celda._textTituloPie.text = peticionCelda._footTitle;

		// Each button receives its own request and bundle ID, so three offers in one cell can be
		// bought independently.
		celda._botonesCompras [0]._purchaseRequest = peticionCelda._purchaseRequests [0];
		string titleLocalizacion0 = CSVReader._localizacion[peticionCelda._purchaseRequests[0]._title];
		celda._botonesCompras [0]._textTitulo.text = titleLocalizacion0;
		celda._botonesCompras [0]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [0]._quantity0.ToString();
		celda._botonesCompras [0]._idCompra = peticionCelda._purchaseRequests [0]._bundleID;

		celda._botonesCompras [1]._purchaseRequest = peticionCelda._purchaseRequests [1];
		string titleLocalizacion1 = CSVReader._localizacion[peticionCelda._purchaseRequests[1]._title];
		celda._botonesCompras [1]._textTitulo.text = titleLocalizacion1;
		celda._botonesCompras [1]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [1]._quantity0.ToString();
		celda._botonesCompras [1]._idCompra = peticionCelda._purchaseRequests [1]._bundleID;

		celda._botonesCompras [2]._purchaseRequest = peticionCelda._purchaseRequests [2];
		string titleLocalizacion2 = CSVReader._localizacion[peticionCelda._purchaseRequests[2]._title];
		celda._botonesCompras [2]._textTitulo.text = titleLocalizacion2;
		celda._botonesCompras [2]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [2]._quantity0.ToString();
		celda._botonesCompras [2]._idCompra = peticionCelda._purchaseRequests [2]._bundleID;

		// Prices are set per button with the same currency rule as the other builders, each read
		// from its own request's _currencyType.
		if (peticionCelda._purchaseRequests [0]._currencyType == 1) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString()+"€";
			Destroy (celda._botonesCompras [0]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 2) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 3) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		if (peticionCelda._purchaseRequests [1]._currencyType == 1) {
			celda._botonesCompras [1]._textPrecio.text = peticionCelda._purchaseRequests [1]._price.ToString()+"€";
			Destroy (celda._botonesCompras [1]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [1]._currencyType == 2) {
			celda._botonesCompras [1]._textPrecio.text = peticionCelda._purchaseRequests [1]._price.ToString();
			celda._botonesCompras [1]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [1]._currencyType == 3) {
			celda._botonesCompras [1]._textPrecio.text = peticionCelda._purchaseRequests [1]._price.ToString();
			celda._botonesCompras [1]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		if (peticionCelda._purchaseRequests [2]._currencyType == 1) {
			celda._botonesCompras [2]._textPrecio.text = peticionCelda._purchaseRequests [2]._price.ToString()+"€";
			Destroy (celda._botonesCompras [2]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [2]._currencyType == 2) {
			celda._botonesCompras [2]._textPrecio.text = peticionCelda._purchaseRequests [2]._price.ToString();
			celda._botonesCompras [2]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [2]._currencyType == 3) {
			celda._botonesCompras [2]._textPrecio.text = peticionCelda._purchaseRequests [2]._price.ToString();
			celda._botonesCompras [2]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		SetImagenASubcelda (celda._botonesCompras [0]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[0]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [1]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[1]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [2]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[2]._refItem0);
	}

	/// <summary>
	/// Six-offer version of type 4: it needs six purchase requests and six buttons, filled index by
	/// index from 0 to 5.
	/// </summary>
	private void AddCeldaTipo5(CellRequest peticionCelda){
		Vector3 mypos = new Vector3 (0, 0, 0);
		Quaternion rotation = Quaternion.identity;
		GameObject celdaInstanciada = GameObject.Instantiate (_CeldaTipo_1x6_Prefab, mypos, rotation, _rectContent);
		celdaInstanciada.transform.localPosition = Vector3.zero;
		celdaInstanciada.transform.SetAsFirstSibling ();
		TiendaCelda celda = celdaInstanciada.GetComponent<TiendaCelda> ();
		// The cell title and subtitle are translated; the foot title is shown raw.
		string tituloLocalizacion = CSVReader._localizacion [peticionCelda._title];
		celda._textTitulo.text = tituloLocalizacion;
		celda._textSubtitulo.text = CSVReader._localizacion [peticionCelda._subtitle];
		celda._textTituloPie.text = peticionCelda._footTitle;


		celda._botonesCompras [0]._purchaseRequest = peticionCelda._purchaseRequests [0];
		celda._botonesCompras [0]._textTitulo.text = CSVReader._localizacion[peticionCelda._purchaseRequests[0]._title];
		celda._botonesCompras [0]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [0]._quantity0.ToString();
		celda._botonesCompras [0]._idCompra = peticionCelda._purchaseRequests [0]._bundleID;

		celda._botonesCompras [1]._purchaseRequest = peticionCelda._purchaseRequests [1];
		celda._botonesCompras [1]._textTitulo.text = CSVReader._localizacion[peticionCelda._purchaseRequests[1]._title];
		celda._botonesCompras [1]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [1]._quantity0.ToString();
		celda._botonesCompras [1]._idCompra = peticionCelda._purchaseRequests [1]._bundleID;

		celda._botonesCompras [2]._purchaseRequest = peticionCelda._purchaseRequests [2];
		celda._botonesCompras [2]._textTitulo.text = CSVReader._localizacion[peticionCelda._purchaseRequests[2]._title];
		celda._botonesCompras [2]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [2]._quantity0.ToString();
		celda._botonesCompras [2]._idCompra = peticionCelda._purchaseRequests [2]._bundleID;

		celda._botonesCompras [3]._purchaseRequest = peticionCelda._purchaseRequests [3];
		celda._botonesCompras [3]._textTitulo.text = CSVReader._localizacion[peticionCelda._purchaseRequests[3]._title];
		celda._botonesCompras [3]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [3]._quantity0.ToString();
		celda._botonesCompras [3]._idCompra = peticionCelda._purchaseRequests [3]._bundleID;

		celda._botonesCompras [4]._purchaseRequest = peticionCelda._purchaseRequests [4];
		celda._botonesCompras [4]._textTitulo.text = CSVReader._localizacion[peticionCelda._purchaseRequests[4]._title];
		celda._botonesCompras [4]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [4]._quantity0.ToString();
		celda._botonesCompras [4]._idCompra = peticionCelda._purchaseRequests [4]._bundleID;

		celda._botonesCompras [5]._purchaseRequest = peticionCelda._purchaseRequests [5];
		celda._botonesCompras [5]._textTitulo.text = CSVReader._localizacion[peticionCelda._purchaseRequests[5]._title];
		celda._botonesCompras [5]._textCantidadSubCelda [0].text = peticionCelda._purchaseRequests [5]._quantity0.ToString();
		celda._botonesCompras [5]._idCompra = peticionCelda._purchaseRequests [5]._bundleID;

		// The currency rule runs once per button; requests in one cell may mix euros, soft coins
		// and hard coins.
		if (peticionCelda._purchaseRequests [0]._currencyType == 1) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString()+"€";
			Destroy (celda._botonesCompras [0]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 2) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [0]._currencyType == 3) {
			celda._botonesCompras [0]._textPrecio.text = peticionCelda._purchaseRequests [0]._price.ToString();
			celda._botonesCompras [0]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		if (peticionCelda._purchaseRequests [1]._currencyType == 1) {
			celda._botonesCompras [1]._textPrecio.text = peticionCelda._purchaseRequests [1]._price.ToString()+"€";
			Destroy (celda._botonesCompras [1]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [1]._currencyType == 2) {
			celda._botonesCompras [1]._textPrecio.text = peticionCelda._purchaseRequests [1]._price.ToString();
			celda._botonesCompras [1]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [1]._currencyType == 3) {
			celda._botonesCompras [1]._textPrecio.text = peticionCelda._purchaseRequests [1]._price.ToString();
			celda._botonesCompras [1]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		if (peticionCelda._purchaseRequests [2]._currencyType == 1) {
			celda._botonesCompras [2]._textPrecio.text = peticionCelda._purchaseRequests [2]._price.ToString()+"€";
			Destroy (celda._botonesCompras [2]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [2]._currencyType == 2) {
			celda._botonesCompras [2]._textPrecio.text = peticionCelda._purchaseRequests [2]._price.ToString();
			celda._botonesCompras [2]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [2]._currencyType == 3) {
			celda._botonesCompras [2]._textPrecio.text = peticionCelda._purchaseRequests [2]._price.ToString();
			celda._botonesCompras [2]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		if (peticionCelda._purchaseRequests [3]._currencyType == 1) {
			celda._botonesCompras [3]._textPrecio.text = peticionCelda._purchaseRequests [3]._price.ToString()+"€";
			Destroy (celda._botonesCompras [3]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [3]._currencyType == 2) {
			celda._botonesCompras [3]._textPrecio.text = peticionCelda._purchaseRequests [3]._price.ToString();
			celda._botonesCompras [3]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [3]._currencyType == 3) {
			celda._botonesCompras [3]._textPrecio.text = peticionCelda._purchaseRequests [3]._price.ToString();
			celda._botonesCompras [3]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		if (peticionCelda._purchaseRequests [4]._currencyType == 1) {
			celda._botonesCompras [4]._textPrecio.text = peticionCelda._purchaseRequests [4]._price.ToString()+"€";
			Destroy (celda._botonesCompras [4]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [4]._currencyType == 2) {
			celda._botonesCompras [4]._textPrecio.text = peticionCelda._purchaseRequests [4]._price.ToString();
			celda._botonesCompras [4]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [4]._currencyType == 3) {
			celda._botonesCompras [4]._textPrecio.text = peticionCelda._purchaseRequests [4]._price.ToString();
			celda._botonesCompras [4]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		if (peticionCelda._purchaseRequests [5]._currencyType == 1) {
			celda._botonesCompras [5]._textPrecio.text = peticionCelda._purchaseRequests [5]._price.ToString()+"€";
			Destroy (celda._botonesCompras [5]._imagenMoneda.gameObject);
		} else if (peticionCelda._purchaseRequests [5]._currencyType == 2) {
			celda._botonesCompras [5]._textPrecio.text = peticionCelda._purchaseRequests [5]._price.ToString();
			celda._botonesCompras [5]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("softCoin");
		} else if (peticionCelda._purchaseRequests [5]._currencyType == 3) {
			celda._botonesCompras [5]._textPrecio.text = peticionCelda._purchaseRequests [5]._price.ToString();
			celda._botonesCompras [5]._imagenMoneda.sprite = GraficosController._instanceRef.GetSprite ("hardCoin");
		}
		// Only slot 0 of each button is filled, with refItem0 of the matching request.
		SetImagenASubcelda (celda._botonesCompras [0]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[0]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [1]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[1]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [2]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[2]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [3]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[3]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [4]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[4]._refItem0);
		SetImagenASubcelda (celda._botonesCompras [5]._perchaOImagenSubCelda [0], peticionCelda._purchaseRequests[5]._refItem0);
	}

	/// <summary>
	/// Chooses how to draw the item with the given reference. If DatosController maps it to a
	/// sprite name, that sprite is used directly. Otherwise a copy of the item is taken from the
	/// general item dictionary: a Runa hides the Image and has RunaConstructor build the rune on
	/// the Image's GameObject from its type, class and level, while any other item shows its own
	/// sprite at 0.8 scale.
	/// </summary>
	private void SetImagenASubcelda(Image imagen, int referencia){
		string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (referencia);
		// An empty sprite name is the signal to fall back to the item dictionary.
		if (nombreSprite != string.Empty) {
			imagen.sprite = GraficosController._instanceRef.GetSprite (nombreSprite);
		} else {
			Item itemEnDiccionario = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario (referencia);
			if (itemEnDiccionario is Runa) {
				// The Image is turned off so only the constructed rune shows; the other branch
				// enables it explicitly.
				imagen.enabled = false;
				Runa runaItem = (Runa)itemEnDiccionario;
				RunaConstructor.FactoryCrearRuna (imagen.gameObject, runaItem._tipoDeRuna, runaItem._clase, runaItem._nivelDeRuna);
			} else {
				imagen.enabled = true;
				imagen.sprite = itemEnDiccionario._imagen();
				// The 0.8 scale applies only to sprites taken from dictionary items; named sprites
				// keep the prefab's scale.
				imagen.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			}
		}
	}

	/// <summary>
	/// Entry point for a purchase by bundle ID. IDs containing the substring below are sent to the
	/// in-app purchase service through _comprasIAP, and this method grants nothing for them itself;
	/// every other ID goes straight to CompraInterna.
	/// </summary>
	public void CompraConID(string compraID){
		if (compraID.Contains ("dungeonheroesrpg")) {
			DatosController._instanceRef._comprasIAP.BuyConsumable (compraID);
		} else {
			CompraInterna (compraID);
		}
	}

	/// <summary>
	/// Grants the rewards of a completed store purchase, identified by the product definition ID,
	/// which must be a key in _purchRequestsDic. The six gem tiers follow one path: add quantity0
	/// gems and show one reward entry with the translated title and the refItem0 sprite. The
	/// starter pack grants quantity0 gold, quantity1 gems and quantity2 potions of refItem2, shows
	/// three entries and hides its cell. Any other ID grants nothing but still reports analytics,
	/// saves and opens an empty reward panel.
	/// </summary>
	public void AccionDeCompraIAPConExito(PurchaseEventArgs productoArg){
		// Only the starter pack fills this list; it feeds the item breakdown of the analytics
		// event.
		List<Item> rewardItemsList = new List<Item> ();
		// Gem and gold totals reported to analytics; each stays 0 when nothing of that kind was
		// granted.
		int anGemsNumRew = 0;
		int anGoldNumRew = 0;
		string compraID = productoArg.purchasedProduct.definition.id;
		List<PanelPremio.Par_Sprite_Texto> listaParEnJuego = new List<PanelPremio.Par_Sprite_Texto>();
		Sprite iconSprite = null;
		string textoDeRecompensa = string.Empty;
		// The tiers are separate ifs rather than else-ifs; since one ID equals at most one of
		// these strings, at most one branch runs.
		if (compraID == "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_01") {
			string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			iconSprite = GraficosController._instanceRef.GetSprite (nombreSprite);
			textoDeRecompensa = CSVReader._localizacion [_purchRequestsDic [compraID]._title];
			// The grant happens here; the sprite and text above serve only the reward panel.
			DatosController._instanceRef.SumarGemasAInventario (_purchRequestsDic [compraID]._quantity0);
			PanelPremio.Par_Sprite_Texto paraInstanciar = new PanelPremio.Par_Sprite_Texto (iconSprite, textoDeRecompensa);
			listaParEnJuego.Add (paraInstanciar);
			anGemsNumRew = _purchRequestsDic [compraID]._quantity0;
		}
		if (compraID == "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_02") {
			string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			iconSprite = GraficosController._instanceRef.GetSprite (nombreSprite);
			textoDeRecompensa = CSVReader._localizacion [_purchRequestsDic [compraID]._title];
			DatosController._instanceRef.SumarGemasAInventario (_purchRequestsDic [compraID]._quantity0);
			PanelPremio.Par_Sprite_Texto paraInstanciar = new PanelPremio.Par_Sprite_Texto (iconSprite, textoDeRecompensa);
			listaParEnJuego.Add (paraInstanciar);
			anGemsNumRew = _purchRequestsDic [compraID]._quantity0;
		}
		if (compraID == "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_03") {
			string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			iconSprite = GraficosController._instanceRef.GetSprite (nombreSprite);
			textoDeRecompensa = CSVReader._localizacion [_purchRequestsDic [compraID]._title];
			DatosController._instanceRef.SumarGemasAInventario (_purchRequestsDic [compraID]._quantity0);
			PanelPremio.Par_Sprite_Texto paraInstanciar = new PanelPremio.Par_Sprite_Texto (iconSprite, textoDeRecompensa);
			listaParEnJuego.Add (paraInstanciar);
			anGemsNumRew = _purchRequestsDic [compraID]._quantity0;
		}
		if (compraID == "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_04") {
			string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			iconSprite = GraficosController._instanceRef.GetSprite (nombreSprite);
			textoDeRecompensa = CSVReader._localizacion [_purchRequestsDic [compraID]._title];
			DatosController._instanceRef.SumarGemasAInventario (_purchRequestsDic [compraID]._quantity0);
			PanelPremio.Par_Sprite_Texto paraInstanciar = new PanelPremio.Par_Sprite_Texto (iconSprite, textoDeRecompensa);
			listaParEnJuego.Add (paraInstanciar);
			anGemsNumRew = _purchRequestsDic [compraID]._quantity0;
		}
		if (compraID == "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_05") {
			string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			iconSprite = GraficosController._instanceRef.GetSprite (nombreSprite);
			textoDeRecompensa = CSVReader._localizacion [_purchRequestsDic [compraID]._title];
			DatosController._instanceRef.SumarGemasAInventario (_purchRequestsDic [compraID]._quantity0);
			PanelPremio.Par_Sprite_Texto paraInstanciar = new PanelPremio.Par_Sprite_Texto (iconSprite, textoDeRecompensa);
			listaParEnJuego.Add (paraInstanciar);
			anGemsNumRew = _purchRequestsDic [compraID]._quantity0;
		}
		if (compraID == "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_06") {
			string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			iconSprite = GraficosController._instanceRef.GetSprite (nombreSprite);
			textoDeRecompensa = CSVReader._localizacion [_purchRequestsDic [compraID]._title];
			DatosController._instanceRef.SumarGemasAInventario (_purchRequestsDic [compraID]._quantity0);
			PanelPremio.Par_Sprite_Texto paraInstanciar = new PanelPremio.Par_Sprite_Texto (iconSprite, textoDeRecompensa);
			listaParEnJuego.Add (paraInstanciar);
			anGemsNumRew = _purchRequestsDic [compraID]._quantity0;
		}
		// The starter pack builds its three reward entries from the three descriptions rather than
		// from the title.
		if (compraID == "com.elmenex.mazeescape.dungeonheroesrpg.starter_pack") {
			string nombreSprite0 = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			Sprite iconSprite0 = GraficosController._instanceRef.GetSprite (nombreSprite0);
			string textoDeRecompensa0 = CSVReader._localizacion [_purchRequestsDic [compraID]._description0];
			PanelPremio.Par_Sprite_Texto paraInstanciar0 = new PanelPremio.Par_Sprite_Texto (iconSprite0, textoDeRecompensa0);
			listaParEnJuego.Add (paraInstanciar0);

			string nombreSprite1 = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem1);
			Sprite iconSprite1 = GraficosController._instanceRef.GetSprite (nombreSprite1);
			string textoDeRecompensa1 = CSVReader._localizacion [_purchRequestsDic [compraID]._description1];
			PanelPremio.Par_Sprite_Texto paraInstanciar1 = new PanelPremio.Par_Sprite_Texto (iconSprite1, textoDeRecompensa1);
			listaParEnJuego.Add (paraInstanciar1);

			string nombreSprite2 = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem2);
			Sprite iconSprite2 = GraficosController._instanceRef.GetSprite (nombreSprite2);
			string textoDeRecompensa2 = CSVReader._localizacion [_purchRequestsDic [compraID]._description2];
			PanelPremio.Par_Sprite_Texto paraInstanciar2 = new PanelPremio.Par_Sprite_Texto (iconSprite2, textoDeRecompensa2);
			listaParEnJuego.Add (paraInstanciar2);

			// The reward entries above are for display; these three calls are what actually change
			// the inventory.
			DatosController._instanceRef.SumarCoinsACoinsInventario (_purchRequestsDic [compraID]._quantity0);
			DatosController._instanceRef.SumarGemasAInventario (_purchRequestsDic [compraID]._quantity1);
			Pocion pociNueva = DatosController._instanceRef.GetCopiaDePocion (_purchRequestsDic [compraID]._refItem2);
			DatosController._instanceRef._datosDeUsuario._inventario.AddPocionYCantidad (pociNueva, _purchRequestsDic [compraID]._quantity2);

			anGemsNumRew = _purchRequestsDic [compraID]._quantity1;
			anGoldNumRew = _purchRequestsDic [compraID]._quantity0;
			// The analytics list gets its own copy of the potion with its quantity set to
			// quantity2.
			Item pociCopi = pociNueva.Copia ();
			pociCopi._SetCantidad (_purchRequestsDic [compraID]._quantity2);
			rewardItemsList.Add (pociCopi);

			// Setting the flag before RefrescarTienda makes IniciarTienda skip the starter pack
			// cell on this rebuild and every later one, since PlayerPrefs persist between
			// sessions.
			PlayerPrefs.SetInt ("packDeInicioPlayerPrefs",1);
			RefrescarTienda ();
		}
		// Analytics run before the save and before the reward panel opens.
		AnaliticasTransactionIAP(productoArg,rewardItemsList,anGemsNumRew,anGoldNumRew);
		DatosController._instanceRef.SaveDatosDeUsuario ();
		// The reward panel receives the entries built above; for an unmatched ID the list is
		// empty.
		GameController._instanceRef.CrearPanelPremio (listaParEnJuego, null);
	}

	/// <summary>
	/// Pays for a purchase with in-game currency. Soft coin tiers cost gems and give quantity0
	/// gold; experience potion tiers cost gold and give one potion of refItem0. When the balance is
	/// below the price, a floating message and a close sound play and the method returns without
	/// saving or opening a panel. Unknown IDs change nothing but still save and open an empty
	/// reward panel.
	/// </summary>
	private void CompraInterna(string compraID){
		List<PanelPremio.Par_Sprite_Texto> listaParEnJuego = new List<PanelPremio.Par_Sprite_Texto>();
		if (compraID == "internal_purchase_softcoin_tier_01" || compraID == "internal_purchase_softcoin_tier_02"
			|| compraID == "internal_purchase_softcoin_tier_03" || compraID == "internal_purchase_softcoin_tier_04" 
			|| compraID == "internal_purchase_softcoin_tier_05" || compraID == "internal_purchase_softcoin_tier_06") {
			// The comparison is strict, so a price equal to the balance is allowed: a price of 100
			// with 100 gems passes and leaves 0.
			if (_purchRequestsDic[compraID]._price > DatosController._instanceRef.GetGemasInventatio()) {
				string textoAParpadear = CSVReader._localizacion["TEXTO_FLOTANTE_GEMAS"];
				FloatingTextController.CreateFloatingTextGenerico (textoAParpadear, this.gameObject.transform);
				SoundController._instanceRef.PlayBotonUICerrarPanel ();
				return;
			}
			string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			Sprite iconSprite = GraficosController._instanceRef.GetSprite (nombreSprite);
			string textoDeRecompensa = CSVReader._localizacion [_purchRequestsDic [compraID]._title];
			DatosController._instanceRef.SumarCoinsACoinsInventario (_purchRequestsDic [compraID]._quantity0);
			PanelPremio.Par_Sprite_Texto paraInstanciar = new PanelPremio.Par_Sprite_Texto (iconSprite, textoDeRecompensa);
			listaParEnJuego.Add (paraInstanciar);
			// The charge is the price cast to int, which drops any fraction: a price of 12.7
			// removes 12 gems.
			int valorIntPrecio = (int)_purchRequestsDic[compraID]._price;
			DatosController._instanceRef.RestarGemasAInventario (valorIntPrecio);
		}
		if (compraID == "internal_purchase_potion_exp_01" || compraID == "internal_purchase_potion_exp_02" 
			|| compraID == "internal_purchase_potion_exp_03") {
			// Potions are priced in gold, so the check reads the coin balance and a failure shows
			// the gold message instead of the gem one.
			if (_purchRequestsDic[compraID]._price > DatosController._instanceRef.GetCoinsInventatio()) {
				string textoAParpadear = CSVReader._localizacion["TEXTO_FLOTANTE_ORO"];
				FloatingTextController.CreateFloatingTextGenerico (textoAParpadear, this.gameObject.transform);
				SoundController._instanceRef.PlayBotonUICerrarPanel ();
				return;
			}
			string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia (_purchRequestsDic [compraID]._refItem0);
			Sprite iconSprite = GraficosController._instanceRef.GetSprite (nombreSprite);
			string textoDeRecompensa = CSVReader._localizacion [_purchRequestsDic [compraID]._title];
			Pocion pocisImagenes = DatosController._instanceRef.GetCopiaDePocion (_purchRequestsDic [compraID]._refItem0);
			// Exactly one potion is added per purchase, whatever quantities the request holds.
			DatosController._instanceRef._datosDeUsuario._inventario.AddPocionYCantidad (pocisImagenes, 1);
			PanelPremio.Par_Sprite_Texto paraInstanciar = new PanelPremio.Par_Sprite_Texto (iconSprite, textoDeRecompensa);
			listaParEnJuego.Add (paraInstanciar);
			int valorIntPrecio = (int)_purchRequestsDic[compraID]._price;
			DatosController._instanceRef.RestarCoinsACoinsInventario (valorIntPrecio);
		}
		// Reached by both purchase kinds and by unmatched IDs; only the insufficient-balance paths
		// return before saving.
		DatosController._instanceRef.SaveDatosDeUsuario ();
		GameController._instanceRef.CrearPanelPremio (listaParEnJuego, null);
	}

	/// <summary>
	/// Fills the shared analytics pack with transaction details and sends a DeltaDNA transaction
	/// that pairs what was received with the real money spent. The received side lists each reward
	/// item unit by unit, one abstract item named from the product ID and the level, and gem and
	/// gold amounts when positive.
	/// </summary>
	private void AnaliticasTransactionIAP(PurchaseEventArgs productoArg, List<Item> items, int gemas, int oro)
	{
		// The pack is a shared static object, so each field written here overwrites the value from
		// the previous event.
		AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.store.ToString();
		AnaliticsController._analiticsPack.transactionID = productoArg.purchasedProduct.transactionID;
		AnaliticsController._analiticsPack.transactionName = productoArg.purchasedProduct.definition.id;

		// Receipt fields are written only when the product has a receipt; otherwise the pack keeps
		// whatever receipt values it already held.
		if (productoArg.purchasedProduct.hasReceipt) {
			string store = string.Empty;
			string payload = string.Empty;
			string result = string.Empty;
			string signature = string.Empty;

			// obtenemos el receipt y lo decodificamos
			var receipt = (Dictionary<string, object>)MiniJson.JsonDecode(productoArg.purchasedProduct.receipt);
			// Store and Payload are read only to reach the Android json and signature; only result
			// and signature are written to the pack.
			if (receipt != null)
			{
				// obtenemos la tienda. La Tienda de la que provenga la compra
				store = (string)receipt["Store"];
				// el Payload. Esta información es específica para cada tienda (Google o iOS)
				payload = (string)receipt["Payload"];

				// On other platforms result and signature stay empty strings even when a receipt
				// exists.
				if (Application.platform == RuntimePlatform.Android)
				{
					// esto es sólo para Android! en iOS el Payload sólo contiene la clave del receipt
					var payload_dict = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
					result = (string)payload_dict["json"];
					signature = (string)payload_dict["signature"];
				}
			}

			AnaliticsController._analiticsPack.transactionReceipt = result;
			AnaliticsController._analiticsPack.transactionReceiptSignature = signature;
		}
		// The server type is set to GOOGLE on every platform.
		AnaliticsController._analiticsPack.transactionServer = AnaliticsPack.SERVER_TYPE.GOOGLE.ToString();
		AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.PURCHASE.ToString();
		// The transactor is the same user ID the pack already carries.
		AnaliticsController._analiticsPack.transactorID = AnaliticsController._analiticsPack.userID;
		/* añadimos información de la transacción.
		 * los dólares son para control de ingresos / Beneficios 
		 * Los items vienen a ser el contenido adquirido con los dólares
		 */

		DeltaDNA.Product realamount = new DeltaDNA.Product();
		string isoCode = productoArg.purchasedProduct.metadata.isoCurrencyCode;
		// The localized store price is converted with its ISO currency code into the real-currency
		// amount that DeltaDNA records.
		realamount.SetRealCurrency(isoCode, DeltaDNA.Product.ConvertCurrency(isoCode, productoArg.purchasedProduct.metadata.localizedPrice));

		// Expands stacked rewards into single items: a potion with quantity 3 becomes three copies
		// fetched from the item dictionary by its reference. Items with reference 800 or a
		// quantity below 1 are left out.
		List<Item> itemsUnitarios = new List<Item> ();
		foreach (Item recompensa in items) {
			if (recompensa._referencia () == 800) {
				continue;
			}
			if (recompensa._cantidad () < 1) {
				continue;
			}
			for (int i = 0; i < recompensa._cantidad (); i++) {
				Item itemUnitario = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario (recompensa._referencia());
				itemsUnitarios.Add (itemUnitario);
			}
		}
		// Created from the unit list with 0 virtual currency of PREMIUM type; gems and gold are
		// added separately below.
		DeltaDNA.Product contentAmount = AnaliticsController.GetProduct (itemsUnitarios,0	,AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM);

		string procuctName = GetUltimaParte(productoArg.purchasedProduct.definition.id);
		// The abstract item name combines the last ID segment with the last unlocked level minus
		// one: for ID a.b.starter_pack and UltimoNivelDesbloqueado() returning 5 the name is
		// IAP_starter_pack_4.
		contentAmount.AddItem("IAP_"+procuctName+"_" + (DatosController._instanceRef.UltimoNivelDesbloqueado()-1), AnaliticsPack.ITEM_TYPE.ABSTRACT.ToString(), 1);
		// Gems are reported as premium currency and gold as grind currency; zero amounts are left
		// out.
		if( gemas > 0){
			contentAmount.AddVirtualCurrency (AnaliticsPack.VIRTUAL_CURRENCY_NAME.GEM.ToString (), AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM.ToString (), gemas);
		}
		if( oro > 0){
			contentAmount.AddVirtualCurrency (AnaliticsPack.VIRTUAL_CURRENCY_NAME.GOLD.ToString (), AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND.ToString (), oro);
		}
		// lanzamos la transacción
		AnaliticsController._instanceRef.Transaction(contentAmount, realamount);
	}

	/// <summary>
	/// Returns the text after the last dot: a.b.c gives c, a string with no dot comes back whole,
	/// and one ending in a dot gives an empty string.
	/// </summary>
	private string GetUltimaParte(string cadena){
		string[] parts = cadena.Split ('.');
		return parts [parts.Length - 1];
	}
}
