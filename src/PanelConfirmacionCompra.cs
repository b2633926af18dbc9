/*
 * Shows a confirmation popup for a shop item with its title, image, quantity, price and currency
 * icon, and holds the purchase id until the player confirms. The factory places the prefab centred
 * under the given parent and calls Init, which also sizes the panel to the main menu canvas.
 * Comprar passes the id to PanelTienda, which makes the purchase, reports a UI-use analytics event
 * whose type is built from the id, and destroys the popup; Cerrar just closes it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class PanelConfirmacionCompra : MonoBehaviour
{
    //---- VARIABLES ----
    //---- INSPECTOR ----
        public static GameObject _prefab;

        /// <summary>
        /// Text fields filled by Init from the factory arguments and localization keys.
        /// </summary>
        public Text _textoTitulo,_textoCantidadDeitems,_textoDescripcion,_textoBotonTitulo,_textoBotonPrecio;
        public Image _imagenItem,_imagenMoneda;

        /// <summary>
        /// Resized to the full canvas size by AjustarSizeDePanelesSuperiores.
        /// </summary>
        public RectTransform _rectTransDePanel;
        

        //--------------PANEL TIENDA PASA AQUI---------
        private string _idCompra;

    //-------------------------------------------------
    //              FACTORY
    //-------------------------------------------------
    
        public static void FactoryCrearPanel(GameObject prefab, GameObject padre, string textoTituloItem, Sprite spriteDelItem, string cantidadItems, string precio, string moneda, string id_compra)
        {
            // Parented to the RectTransform of padre, so padre must have one.
            GameObject panelClone = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity, padre.GetComponent<RectTransform>());

            panelClone.transform.localPosition = new Vector3(0, 0, 0);
            // Sets both the local position and the anchored position so the popup sits in the
            // centre of the parent.
            panelClone.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            panelClone.GetComponent<PanelConfirmacionCompra>().Init(textoTituloItem, spriteDelItem, cantidadItems, precio, moneda, id_compra);

        }

//-----------------------------------------------------------------------------------------------------------------
       
        private void Init(string textoTituloItem, Sprite spriteDelItem, string cantidadItems, string precio, string moneda, string id_compra)
        {
            _imagenItem.sprite = spriteDelItem;
            _textoTitulo.text = textoTituloItem;
            _textoDescripcion.text= CSVReader._localizacion["POP_CONFIRMACION_COMPRA_CONFIRMACION"];//"Do you want to purchase?";
            _textoBotonTitulo.text= CSVReader._localizacion["POP_CONFIRMACION_COMPRA_TEXT_BOTON"];//"Confirm purchase";
            _textoBotonPrecio.text = precio;
            // Kept for Comprar, which passes it to the shop and to analytics.
            _idCompra = id_compra;
            _textoCantidadDeitems.text = cantidadItems;

            // The currency icon is looked up by the moneda name through GraficosController.
            _imagenMoneda.sprite = GraficosController._instanceRef.GetSprite(moneda);
 
            // Requires an object tagged CanvasPrincipalMenu; the panel is then given that canvas's
            // width and height.
            AjustarSizeDePanelesSuperiores();
        }


       

        void Start()
        {
            SoundController._instanceRef.PlayBotonUIBasico();
            // Opening punch over 0.4 s with vibrato 1.
            transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.4f, 1);
        }


        public void AjustarSizeDePanelesSuperiores()
        {
            RectTransform rectTransCanvas=GameObject.FindGameObjectWithTag("CanvasPrincipalMenu").GetComponent<RectTransform>();
            Vector2 tamanoCanvas=new Vector2(rectTransCanvas.rect.width,rectTransCanvas.rect.height);
            _rectTransDePanel.sizeDelta=tamanoCanvas;
        }

 //------------------------------------------------------

        public void Comprar()
        {
            // The purchase itself is made by the shop panel; this popup only forwards the id.
            PanelTienda._instanceRef.CompraConID(_idCompra);
            // Analytics is sent after the purchase call, and the popup is then destroyed.
            AnaliticaUseGUI(_idCompra);
            Destruir();
        }
        
//--------------------ANALTICS ------------------------------

        void AnaliticaUseGUI(string idDeCompra)
        {
            // Stays empty for an id no case matches, and UseGUI is still called with that empty
            // type.
            string tipo=string.Empty;

                // Groups ids into categories and prefixes the id with the category name, for
                // example "internal_purchase_softcoin_tier_01" becomes
                // "gold_internal_purchase_softcoin_tier_01".
                switch (idDeCompra)
                {
                    //gemas
                    case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_01":
                        tipo=AnaliticsPack.TYPE_USEGUID.gems_.ToString() + idDeCompra;
                        break;

                        case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_02":
                        tipo=AnaliticsPack.TYPE_USEGUID.gems_.ToString() + idDeCompra;
                        break;
                        case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_03":
                        tipo=AnaliticsPack.TYPE_USEGUID.gems_.ToString() + idDeCompra;
                        break;
                        case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_04":
                        tipo=AnaliticsPack.TYPE_USEGUID.gems_.ToString() + idDeCompra;
                        break;
                        case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_05":
                        tipo=AnaliticsPack.TYPE_USEGUID.gems_.ToString() + idDeCompra;
                        break;
                        case "com.elmenex.mazeescape.dungeonheroesrpg.gems_tier_06":
                        tipo=AnaliticsPack.TYPE_USEGUID.gems_.ToString() + idDeCompra;
                        break;

                        //oro (storageLacker)
                        case "com.elmenex.mazeescape.dungeonheroesrpg.starter_pack":
                        // The starter pack id gets the specialOffer_ prefix.
                        tipo=AnaliticsPack.TYPE_USEGUID.specialOffer_.ToString() + idDeCompra;
                        break;
                        case "internal_purchase_softcoin_tier_01":
                        tipo=AnaliticsPack.TYPE_USEGUID.gold_.ToString() + idDeCompra;
                        break;
                        case "internal_purchase_softcoin_tier_02":
                        tipo=AnaliticsPack.TYPE_USEGUID.gold_.ToString() + idDeCompra;
                        break;
                        case "internal_purchase_softcoin_tier_03":
                        tipo=AnaliticsPack.TYPE_USEGUID.gold_.ToString() + idDeCompra;
                        break;
                        case "internal_purchase_softcoin_tier_04":
                        tipo=AnaliticsPack.TYPE_USEGUID.gold_.ToString() + idDeCompra;
                        break;
                        case "internal_purchase_softcoin_tier_05":
                        tipo=AnaliticsPack.TYPE_USEGUID.gold_.ToString() + idDeCompra;
                        break;
                        case "internal_purchase_softcoin_tier_06":
                        tipo=AnaliticsPack.TYPE_USEGUID.gold_.ToString() + idDeCompra;
                        break;

                        //equipment storageLacker
                        case "internal_purchase_potion_exp_01":
                        // The experience potion ids get the book_ prefix.
                        tipo=AnaliticsPack.TYPE_USEGUID.book_.ToString() + idDeCompra;
                        break;
                        case "internal_purchase_potion_exp_02":
                        tipo=AnaliticsPack.TYPE_USEGUID.book_.ToString() + idDeCompra;
                        break;
                        case "internal_purchase_potion_exp_03":
                        tipo=AnaliticsPack.TYPE_USEGUID.book_.ToString() + idDeCompra;
                        break;

                }

                // Marks the screen as the store before sending the event.
                AnaliticsController._analiticsPack.commonScreen=AnaliticsPack.SCREEN_TYPE.store.ToString();
                AnaliticsController._instanceRef.UseGUI(tipo);
        }

        public void Cerrar()
        {
            // Closing plays the close sound; Comprar destroys the popup without a sound of its
            // own.
            SoundController._instanceRef.PlayBotonUICerrarPanel();
            Destruir();
        }

        void Destruir()
        {
            Destroy(this.gameObject);
        }

}
