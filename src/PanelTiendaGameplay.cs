/*
 * Shows a purchase panel for one gem pack and credits the pack once the store reports a successful
 * purchase. When the panel is instantiated, Awake reads the shop catalogue from a JSON resource,
 * picks the configured pack and fills in the title, quantity, item sprite and localized price. The
 * factory then calls Init, which sets the confirmation texts and sizes the backing panel to the
 * parent. Comprar passes the product id to the IAP wrapper, and AccionDeCompraIAPConExito adds the
 * gems, reports the transaction to analytics, saves user data and opens the reward panel. Cerrar
 * refreshes the checkpoint panel and destroys this one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class PanelTiendaGameplay : MonoBehaviour
{
    //prefab
    public static GameObject _prefab;

    //textos
    public Text _textoTitulo;
    public Text _textoCantidadDeitems;
    public Text _textoDescripcion;
    public Text _textoBotonTitulo;
    public Text _textoBotonPrecio;

    //imagenes
    public Image _imagenItem;

    //rect transf
    public RectTransform _rectTransDePanel;
    
    //otros
    string _idCompra;

    //tienda
    PurchaseRequest _purchaseRequestGemasPack1;
    //tienda

    RectTransform _rectPadre;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points at the live panel and is null once that
    /// panel is destroyed.
    /// </summary>
    public static PanelTiendaGameplay _instanceRef;

    //logica de inicializacion de panel ________________

    //factory
    public static void FactoryCrearPanel(GameObject prefab, GameObject padre)
    {
        GameObject g;
        // The panel is parented under the caller's RectTransform, then its local and anchored
        // positions are zeroed so it sits on its anchor with no offset.
        g = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity, padre.GetComponent<RectTransform>());
        g.transform.localPosition = new Vector3(0, 0, 0);
        g.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        // Awake has already run when Instantiate returns, so the catalogue data is loaded before
        // this call. Init is private, so this factory is where the panel gets _rectPadre, which
        // AjustarSizeDePanelesSuperiores needs.
        g.GetComponent<PanelTiendaGameplay>().Init(padre.GetComponent<RectTransform>());

       
    }

    void OnDestroy()
    {
        _instanceRef = null;
    }

    private void Awake()
    {
        _instanceRef = this;

        // Must come first, because every line below reads _purchaseRequestGemasPack1.
        RecuperarDatosDeLaTienda();

        // The pack title is a localization key. An unknown key makes the dictionary indexer throw
        // and stops the rest of Awake.
        _textoTitulo.text = CSVReader._localizacion[_purchaseRequestGemasPack1._title].ToUpper();
        _textoCantidadDeitems.text = _purchaseRequestGemasPack1._quantity0.ToString();

        int refItem = _purchaseRequestGemasPack1._refItem0;
        string nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia(refItem);
        // Full white with alpha 1, so the sprite shows with its own colours and is fully visible.
        _imagenItem.color = new Color(1, 1, 1, 1);
        _imagenItem.sprite = GraficosController._instanceRef.GetSprite(nombreSprite);

        //texto dinero
        Product match = DatosController._instanceRef._comprasIAP.RecuperarMetadatosDeLosProductos(_purchaseRequestGemasPack1._bundleID);
        // If the store returns no product, the price label keeps whatever text the prefab had.
        if (match != null)
        {
            _textoBotonPrecio.text = match.metadata.localizedPriceString;
        }
    }

    void RecuperarDatosDeLaTienda()
    {
        //recuperar datos de shop
        ShopRequest request;

        string json = SaveLoad.LoadResourceTextfile("Tienda/", "TiendaBasica");
        request = JsonUtility.FromJson<ShopRequest>(json);

        Dictionary<string, PurchaseRequest> diccionarioAux = new Dictionary<string, PurchaseRequest>();

        // Flattens every cell's purchases into one lookup keyed by bundle ID. Dictionary.Add
        // throws if two entries share a bundle ID.
        foreach (CellRequest celda in request._cellRequests)
        {
            foreach (PurchaseRequest purchase in celda._purchaseRequests)
            {
                diccionarioAux.Add(purchase._bundleID, purchase);
            }
        }

        _idCompra = "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_01";
        // The indexer throws KeyNotFoundException if the catalogue has no entry with this id.
        _purchaseRequestGemasPack1 = diccionarioAux[_idCompra];
    }

    private void Init(RectTransform padre)
    {
        _rectPadre = padre;

        _textoDescripcion.text = CSVReader._localizacion["POP_CONFIRMACION_COMPRA_CONFIRMACION"];
        _textoBotonTitulo.text = CSVReader._localizacion["POP_CONFIRMACION_COMPRA_TEXT_BOTON"];

        AjustarSizeDePanelesSuperiores();
    }

    private void Start()
    {
        SoundController._instanceRef.PlayBotonUIBasico();
        // A 0.4 s punch with one vibration and elasticity 1 gives the panel a quick pop when it
        // appears.
        gameObject.transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.4f, 1, 1);
    }

    public void AjustarSizeDePanelesSuperiores() // Panel de fondo oscuro que se ajusta a la cámara
    {
        Vector2 tamañoAix = new Vector2(_rectPadre.rect.width,
            _rectPadre.rect.height);

        // Gives the panel's sizeDelta the parent's current width and height. A later change in
        // parent size needs another call.
        _rectTransDePanel.sizeDelta = tamañoAix;
    }

    public void Cerrar()
    {
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        // The checkpoint panel's flag is set and the panel refreshed before this one is destroyed,
        // so it can read updated data.
        PanelCkeckPoint._instance._pestilloBarraAnimacion = true;
        PanelCkeckPoint._instance.RefrescarInformacion();
        Destruir();
    }

    void Destruir()
    {
        Destroy(gameObject);
    }
    //logica de inicializacion de panel ________________

    //logica botonera ______________________
    public void Comprar()
    {
        Debug.Log("Comrpar");
        // Only starts the purchase. Gems are granted later in AccionDeCompraIAPConExito.
        DatosController._instanceRef._comprasIAP.BuyConsumable(_idCompra);


    }
    //logica botonera _______________________

    //////logica de la compra
    public void AccionDeCompraIAPConExito(PurchaseEventArgs productoArg)
    {
        ////confeccionar par sprite y texto
        List<Item> itemsDeCompra = new List<Item>();
        int gemas = 0;
        int oro = 0;

        string idProducto = productoArg.purchasedProduct.definition.id;
        List<PanelPremio.Par_Sprite_Texto> lista = new List<PanelPremio.Par_Sprite_Texto>();

        // Only this product id is handled. Any other id grants nothing and leaves lista empty, yet
        // the code still sends analytics, saves and opens the reward panel.
        if (idProducto == "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_01")
        {
            Sprite imagen;
            string nombreSprite = "";
            string nombre;

            int refItem = _purchaseRequestGemasPack1._refItem0;
            nombreSprite = DatosController._instanceRef.GetNombreSpriteDeReferencia(refItem);
            imagen = GraficosController._instanceRef.GetSprite(nombreSprite);
            nombre = CSVReader._localizacion[_purchaseRequestGemasPack1._title];

            //sumar dinero
            DatosController._instanceRef.SumarGemasAInventario(_purchaseRequestGemasPack1._quantity0);

            PanelPremio.Par_Sprite_Texto par = new PanelPremio.Par_Sprite_Texto(imagen, nombre);
            lista.Add(par);

            //datos para transaccion
            gemas = _purchaseRequestGemasPack1._quantity0;
        }


        // For an unhandled product, gemas stays 0, so no gem currency is added to the analytics
        // product.
        AnaliticasTransactionIAP(productoArg, itemsDeCompra, gemas, oro);

        ////guardar en disco
        DatosController._instanceRef.SaveDatosDeUsuario();

        GameController._instanceRef.CrearPanelPremio(lista, null);
    }

    private void AnaliticasTransactionIAP(PurchaseEventArgs productoArg, List<Item> items, int gemas, int oro)
    {
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._analiticsPack.transactionID = productoArg.purchasedProduct.transactionID;
        AnaliticsController._analiticsPack.transactionName = productoArg.purchasedProduct.definition.id;

        // Receipt and signature are only extracted on Android; other platforms send empty strings.
        // With no receipt, both fields are left untouched and keep whatever the shared analytics
        // pack held.
        if (productoArg.purchasedProduct.hasReceipt)
        {
            string store = String.Empty;
            string payload = String.Empty;
            string receipt = String.Empty;
            string signature = String.Empty;

            // The Unity IAP receipt is JSON with Store and Payload fields. On Android, the payload
            // is itself JSON carrying "json" and "signature".
            var isoDictionary = (Dictionary<string, object>)MiniJson.JsonDecode(productoArg.purchasedProduct.receipt);

            if (isoDictionary != null)
            {
                store = (string)isoDictionary["Store"];
                payload = (string)isoDictionary["Payload"];

                if (Application.platform == RuntimePlatform.Android)
                {
                    Dictionary<string, object> payloadDictionary = (Dictionary<string, object>)MiniJson.JsonDecode(payload);

                    receipt = (string)payloadDictionary["json"];
                    signature = (string)payloadDictionary["signature"];
                }
            }

            AnaliticsController._analiticsPack.transactionReceipt = receipt;
            AnaliticsController._analiticsPack.transactionReceiptSignature = signature;
        }

        // Server and type are fixed values whatever the runtime platform.
        AnaliticsController._analiticsPack.transactionServer = AnaliticsPack.SERVER_TYPE.GOOGLE.ToString();
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.PURCHASE.ToString();
        AnaliticsController._analiticsPack.transactorID = AnaliticsController._analiticsPack.userID;

        DeltaDNA.Product productoATracker = new DeltaDNA.Product();

        string codigoDelDinero = productoArg.purchasedProduct.metadata.isoCurrencyCode;
        // The localized price is converted using the product's ISO currency code and recorded as
        // real currency.
        productoATracker.SetRealCurrency(codigoDelDinero, DeltaDNA.Product.ConvertCurrency(codigoDelDinero, productoArg.purchasedProduct.metadata.localizedPrice));

        List<Item> itemsConHijos = new List<Item>();

        foreach (var item in items)
        {
            // Items with reference 800 or quantity below 1 are skipped. Each remaining unit
            // becomes its own copy, so an item with quantity 3 adds three entries.
            if (item._referencia() != 800 && item._cantidad() >= 1)
            {
                for (int i = 0; i < item._cantidad(); i++)
                {
                    Item copiaDeItem = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(item._referencia());
                    itemsConHijos.Add(copiaDeItem);
                }
            }
        }

        DeltaDNA.Product producto = AnaliticsController.GetProduct(itemsConHijos, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM);

        string ultimaParte = GetUltimaParte(productoArg.purchasedProduct.definition.id);

        // The item name is "IAP_", then the last segment of the product id, then the last unlocked
        // level minus one. For an id "x.y.pack" at level 5, this gives "IAP_pack_4".
        producto.AddItem("IAP_" + ultimaParte + "_" + (DatosController._instanceRef.UltimoNivelDesbloqueado() - 1).ToString(), AnaliticsPack.ITEM_TYPE.ABSTRACT.ToString(), 1);

        // Currencies are added only with positive amounts, so a zero gem or gold count is left
        // out.
        if (gemas > 0)
        {
            producto.AddVirtualCurrency(AnaliticsPack.VIRTUAL_CURRENCY_NAME.GEM.ToString(), AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM.ToString(), gemas);
        }
        if (oro > 0)
        {
            producto.AddVirtualCurrency(AnaliticsPack.VIRTUAL_CURRENCY_NAME.GOLD.ToString(), AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND.ToString(), oro);
        }

        AnaliticsController._instanceRef.Transaction(producto, productoATracker);
    }

    private string GetUltimaParte(string cadena)
    {
        // "x.y.pack" splits into three parts and returns "pack". A string without dots comes back
        // whole.
        string[] partes = cadena.Split('.');
        return partes[partes.Length - 1];
    }
    //////logica de la compra
}
