using UnityEngine;
using UnityEngine.Purchasing;

// Compras con dinero real (IAP) a traves de Unity Purchasing.
// La crea y la guarda DatosController (_comprasIAP); la tienda del menu y la del gameplay la usan
// para comprar y para leer el precio localizado de cada pack.
public class ComprasIAP : IStoreListener
{
    //Referencias a la tienda una vez inicializada
    private static IStoreController _storeController;
    private static IExtensionProvider _storeExtensionProvider;

    //Productos consumibles de la tienda (los mismos _bundleID de Tienda/TiendaBasica)
    public const string GEMS_TIER_01 = "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_01";
    public const string GEMS_TIER_02 = "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_02";
    public const string GEMS_TIER_03 = "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_03";
    public const string GEMS_TIER_04 = "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_04";
    public const string GEMS_TIER_05 = "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_05";
    public const string GEMS_TIER_06 = "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_06";
    public const string STARTER_PACK = "com.elmenex.mazeescape.dungeonheroesrpg.starter_pack";

    private static readonly string[] _productosConsumibles = new string[] {
        GEMS_TIER_01, GEMS_TIER_02, GEMS_TIER_03, GEMS_TIER_04, GEMS_TIER_05, GEMS_TIER_06, STARTER_PACK
    };

    public ComprasIAP()
    {
        InicializarCompras();
    }

    private void InicializarCompras()
    {
        if (EstaInicializado())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in _productosConsumibles)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    private bool EstaInicializado()
    {
        return _storeController != null && _storeExtensionProvider != null;
    }

    //Llamado desde PanelTienda y PanelTiendaGameplay
    public void BuyConsumable(string idProducto)
    {
        ComprarProductoConID(idProducto);
    }

    private void ComprarProductoConID(string idProducto)
    {
        if (!EstaInicializado())
        {
            Debug.Log("ComprasIAP: la tienda no esta inicializada, no se puede comprar " + idProducto);
            return;
        }

        Product producto = _storeController.products.WithID(idProducto);
        if (producto != null && producto.availableToPurchase)
        {
            Debug.Log("ComprasIAP: comprando " + producto.definition.id);
            _storeController.InitiatePurchase(producto);
        }
        else
        {
            Debug.Log("ComprasIAP: el producto " + idProducto + " no existe o no esta disponible");
        }
    }

    //Devuelve el producto con sus metadatos (precio localizado) o null si la tienda no esta lista
    public Product RecuperarMetadatosDeLosProductos(string idProducto)
    {
        if (!EstaInicializado() || string.IsNullOrEmpty(idProducto))
        {
            return null;
        }
        return _storeController.products.WithID(idProducto);
    }

    // IStoreListener --------------------------------------------------------------------

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("ComprasIAP: OnInitialized");
        _storeController = controller;
        _storeExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("ComprasIAP: OnInitializeFailed " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("ComprasIAP: ProcessPurchase " + args.purchasedProduct.definition.id);

        //La compra se entrega en la tienda que esta abierta: primero la del gameplay, luego la del menu
        if (PanelTiendaGameplay._instanceRef != null)
        {
            PanelTiendaGameplay._instanceRef.AccionDeCompraIAPConExito(args);
        }
        else if (PanelTienda._instanceRef != null)
        {
            PanelTienda._instanceRef.AccionDeCompraIAPConExito(args);
        }
        else
        {
            //Sin tienda abierta la compra queda pendiente y la tienda la repetira
            Debug.Log("ComprasIAP: no hay tienda abierta para entregar la compra");
            return PurchaseProcessingResult.Pending;
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product producto, PurchaseFailureReason motivo)
    {
        //No se entrega nada: el jugador sigue en la tienda con su saldo intacto
        string id = producto != null ? producto.definition.id : string.Empty;
        Debug.Log("ComprasIAP: OnPurchaseFailed " + id + " motivo: " + motivo);
    }
}
