/*
 * Sends gameplay, economy, ad, quest and navigation events to the DeltaDNA analytics SDK, and
 * turns in-game item lists into DeltaDNA Product objects for those events. The first
 * AnaliticsController built stores itself in the static _instanceRef, creates the shared static
 * AnaliticsPack, starts the SDK and records a gameStarted event; later constructions leave that
 * shared state alone. Game code writes current values into the fields of _analiticsPack and then
 * calls an event method, which copies the fields as they are at that moment into a GameEvent and
 * hands it to DDNA.Instance.RecordEvent. GetProduct builds the Product arguments that several
 * event methods send as productsReceived, productsSpent or reward contents, and GameEnded records
 * its event before asking the SDK to upload. PedirTestABTipoDeControl asks the SDK for an
 * engagement and may change the player's control type from the reply, and a few event methods
 * reset pack fields after recording.
 */
using DeltaDNA;
using System.Collections.Generic;

public class AnaliticsController
{
    /// <summary>
    /// Shared snapshot of player, mission, economy and screen state that every event method reads
    /// at call time. It stays null until the first constructor runs, so calling any event method
    /// before that throws a NullReferenceException when it reads a field. Because it is static, all
    /// instances and all callers share one pack, and a value written for one event stays there for
    /// later events unless some method resets it.
    /// </summary>
    public static AnaliticsPack _analiticsPack;
    /// <summary>
    /// Version string given to the SDK and copied into the pack. The constructor replaces this
    /// initializer value before IniciarAnaliticas reads it, so the initializer only survives on
    /// instances built after the first one, and those instances never send it.
    /// </summary>
    private string _clientVersion = "1.0.3";
    /// <summary>
    /// Reference to the first AnaliticsController built. The constructor checks it to run setup
    /// once; instances built afterwards are still created but skip setup, and this reference keeps
    /// pointing at the first one.
    /// </summary>
    public static AnaliticsController _instanceRef;

    private const string DLNA_ENVIRONMENT_KEY_DEV = "YOUR_DELTADNA_DEV_ENVIRONMENT_KEY";
    /// <summary>
    /// Environment key passed to StartSDK in IniciarAnaliticas; it decides which DeltaDNA
    /// environment receives every event this class records.
    /// </summary>
    private const string DLNA_ENVIRONMENT_KEY_LIVE = "YOUR_DELTADNA_LIVE_ENVIRONMENT_KEY";
    /// <summary>
    /// Collect endpoint passed to StartSDK together with the environment key; recorded events are
    /// sent here when the SDK uploads.
    /// </summary>
    private const string DLNA_COLLECT_URL = "https://collect.analytics.example/collect/api";
    /// <summary>
    /// Engage endpoint passed to StartSDK; the engagement request in PedirTestABTipoDeControl
    /// depends on it.
    /// </summary>
    private const string DLNA_ENGAGE_URL = "https://engage.analytics.example";
    private const string GOOGLE_RECEIP_SIGNATURE = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    private const string _chanlMarketing = "Facebook";

    /// <summary>
    /// Runs setup only while _instanceRef is null. The steps run in a fixed order: register the
    /// instance, create the pack, set the version, then start the SDK. IniciarAnaliticas writes
    /// into _analiticsPack and reads _clientVersion, so both must be ready before it runs. A second
    /// `new AnaliticsController()` finds _instanceRef set and does nothing, so the SDK is started
    /// and gameStarted is recorded only once per process.
    /// </summary>
    public AnaliticsController()
    {
        if(_instanceRef == null)
        {
            // Set before any other step so that the guard above is already closed if setup is
            // re-entered.
            _instanceRef = this;
            // The pack must exist before IniciarAnaliticas, which assigns userID, platform and
            // other fields on it; without this line those assignments would throw.
            _analiticsPack = new AnaliticsPack();
            // Assigned before IniciarAnaliticas because that method gives _clientVersion to the
            // SDK and copies it into the pack. Moving this line after the call would report the
            // field initializer value instead.
            _clientVersion = "1.0.5";
            // Starts the SDK, fills the pack from it and records gameStarted; from this point the
            // event methods can be called.
            IniciarAnaliticas();
        }
    }

    /// <summary>
    /// Static, so it can be called without an instance; it asks the SDK to send events recorded so
    /// far. GameEnded calls it right after recording gameEnded, and other callers can use it to
    /// push pending events at other moments.
    /// </summary>
    public static void UploadDeltaDNA()
    {
        DDNA.Instance.Upload();
    }

    /// <summary>
    /// Builds a DeltaDNA Product from a list of game items plus an optional virtual-currency
    /// amount, for use as productsReceived, productsSpent or reward contents in the event methods.
    /// Items are first reduced to one entry per _referencia() value, then each kept entry is named
    /// by its concrete type (Runa, TokenHeroe or Pocion) and added with a type tag from
    /// AnaliticsPack.ITEM_TYPE. Items of any other type add nothing. The currency is added last and
    /// only when dineroVirtual is positive. It does not touch _analiticsPack, so it works before
    /// any instance exists.
    /// </summary>
    public static Product GetProduct(List<Item> items, int dineroVirtual, AnaliticsPack.VIRTUAL_CURRENCY_TYPE tipoDeDinero)
    {
        Product product = new Product();

        // A null list returns an empty Product straight away, so dineroVirtual and tipoDeDinero
        // are ignored in that case; an empty list instead goes on and can still add currency.
        if (items == null) return product;

        // Keyed by each item's _referencia() value, so items that share a reference produce one
        // Product entry instead of one per list element.
        Dictionary<int, Item> itemsPorReferencia = new Dictionary<int, Item>();

        // With an empty list nothing is added here, and the loop below then has nothing to walk.
        if (items.Count > 0)
        {            
            foreach (Item item in items)
            {
                // _SetCantidad below is applied to the object returned by Copia rather than to the
                // list element the caller passed in.
                Item itemCopia = item.Copia();
                // For a repeated reference, the copy made above is not stored; the entry stored
                // for the first occurrence receives _SetCantidad(1) instead. For a list of three
                // items with reference 7, only the first copy is kept and it receives
                // _SetCantidad(1) three times in all.
                if (itemsPorReferencia.ContainsKey(itemCopia._referencia()))
                {
                    itemsPorReferencia[itemCopia._referencia()]._SetCantidad(1);
                }
                else
                {
                    // The first occurrence of a reference gets _SetCantidad(1) before it is
                    // stored, and its copy becomes the single entry for that reference.
                    itemCopia._SetCantidad(1);
                    itemsPorReferencia.Add(itemCopia._referencia(), itemCopia);
                }
            }
        }

        // Walks the unique items only. The amount sent for each entry comes from the type-specific
        // member read in each branch (_cantidadEnInventario, GetCantidad() or _cantidad), not from
        // an explicit sum over duplicates.
        foreach (Item item in itemsPorReferencia.Values)
        {
            // Runes are named from level, type and class, with the RUNE tag, and the amount taken
            // from _cantidadEnInventario.
            if (item is Runa)
            {
                Runa runa = (Runa)item;
                // Level zero or below leaves out the class. A level-0 rune whose type prints as T
                // is named "runa-0-T"; a negative level gives the same "runa-0-" prefix, because
                // the number 0 is written literally and _nivelDeRuna is not used here.
                if (runa._nivelDeRuna <= 0)
                {
                    product.AddItem("runa-0-" + runa._tipoDeRuna.ToString(), AnaliticsPack.ITEM_TYPE.RUNE.ToString(), runa._cantidadEnInventario);
                }
                else
                {
                    // Positive levels include the level and the class. A rune at level 3 whose
                    // type prints as T and class as C is named "runa-3-T-C".
                    product.AddItem("runa-" + runa._nivelDeRuna.ToString() + "-" + runa._tipoDeRuna.ToString() + "-" + runa._clase.ToString(), AnaliticsPack.ITEM_TYPE.RUNE.ToString(), runa._cantidadEnInventario);
                }

            }
            else if (item is TokenHeroe)
            {
                // Hero tokens use the hero's name as the item name, the TOKEN tag, and
                // GetCantidad() as the amount.
                TokenHeroe heroe = (TokenHeroe)item;
                product.AddItem(heroe._nombreHeroe, AnaliticsPack.ITEM_TYPE.TOKEN.ToString(), heroe.GetCantidad());
            }
            else if (item is Pocion)
            {
                // Every potion gets the CONSUMABLE tag and _cantidad as the amount; only the name
                // depends on _tipoPocion.
                Pocion pocion = (Pocion)item;
                // The three experience types map to fixed "book-experiencia1/2/3" names, so these
                // items are not reported under the "potion-" prefix used for the rest.
                if (pocion._tipoPocion == Constantes.TIPO_POCION.Experiencia_1)
                {
                    product.AddItem("book-experiencia1", AnaliticsPack.ITEM_TYPE.CONSUMABLE.ToString(), pocion._cantidad);
                }
                else if (pocion._tipoPocion == Constantes.TIPO_POCION.Experiencia_2)
                {
                    product.AddItem("book-experiencia2", AnaliticsPack.ITEM_TYPE.CONSUMABLE.ToString(), pocion._cantidad);
                }
                else if (pocion._tipoPocion == Constantes.TIPO_POCION.Experiencia_3)
                {
                    product.AddItem("book-experiencia3", AnaliticsPack.ITEM_TYPE.CONSUMABLE.ToString(), pocion._cantidad);
                }
                else
                {
                    // Any other potion type is named "potion-" followed by the enum value's text,
                    // so adding a new TIPO_POCION value needs no change here to be reported.
                    product.AddItem("potion-" + pocion._tipoPocion.ToString(), AnaliticsPack.ITEM_TYPE.CONSUMABLE.ToString(), pocion._cantidad);
                }
            }
        }

        // Currency name chosen from tipoDeDinero: PREMIUM maps to GEM, GRIND maps to GOLD. Any
        // other currency type leaves this name unset.
        string tipoDinero = string.Empty;
        // The currency type's own text is sent alongside the name. For PREMIUM with dineroVirtual
        // 50, the call below becomes AddVirtualCurrency("GEM", "PREMIUM", 50).
        string tipoPremiumFree = tipoDeDinero.ToString();

        if(tipoDeDinero == AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM)
        {
            tipoDinero = AnaliticsPack.VIRTUAL_CURRENCY_NAME.GEM.ToString();
        }
        else if(tipoDeDinero == AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND)
        {
            tipoDinero = AnaliticsPack.VIRTUAL_CURRENCY_NAME.GOLD.ToString();
        }

        // Zero or negative amounts add no currency entry, so callers pass 0 for item-only
        // products.
        if (dineroVirtual > 0)
        {
            product.AddVirtualCurrency(tipoDinero, tipoPremiumFree, dineroVirtual);
        }

        // Returned whether or not anything was added; callers may get an empty Product, as the
        // event methods themselves use for the side of a transaction that has no items.
        return product;
    }

    /// <summary>
    /// Starts the SDK and copies identifiers from it into the shared pack, then records
    /// gameStarted. It runs only from the constructor's first-instance branch, after the pack
    /// exists and _clientVersion holds its final value.
    /// </summary>
    private void IniciarAnaliticas()
    {
        // The client version is handed to the SDK before StartSDK runs.
        DDNA.Instance.ClientVersion = _clientVersion;
        // Starts the SDK with the environment key and the collect and engage endpoints declared
        // above. The reads of DDNA.Instance that follow take place after this call.
        DDNA.Instance.StartSDK(DLNA_ENVIRONMENT_KEY_LIVE, DLNA_COLLECT_URL, DLNA_ENGAGE_URL);
        // Only SDK log messages at WARNING level or above are kept.
        DDNA.Instance.SetLoggingLevel(Logger.Level.WARNING);

        // The pack's identity fields are copied from the SDK once, here; they are not refreshed
        // later in this class, so the values read at start-up are the ones every event sends.
        _analiticsPack.userID = DDNA.Instance.UserID;
        _analiticsPack.platform = DDNA.Instance.Platform;
        // Taken from the SDK's static Settings rather than from DDNA.Instance.
        _analiticsPack.sdkVersion = Settings.SDK_VERSION;
        _analiticsPack.androidRegistrationID = DDNA.Instance.AndroidRegistrationID;
        // The locale comes from ClientInfo and is stored once; events send this stored value as
        // userLocale.
        _analiticsPack.userLocale = ClientInfo.Locale;
        _analiticsPack.clientVersion = _clientVersion;
        // Last step: the pack now holds clientVersion, platform and userLocale, so gameStarted is
        // recorded with them, while level, score and XP carry whatever values the new pack holds
        // at this point.
        GameStarted();
    }

    /// <summary>
    /// Requests the "firstRun" engagement and handles the reply in a callback. The callback runs
    /// when the SDK delivers the response, not necessarily before this method returns, so callers
    /// cannot read the changed control type right after the call. The reply's parameters can set
    /// the player's control type, but only in the narrow case checked below.
    /// </summary>
    public void PedirTestABTipoDeControl()
    {
        // The engagement is identified only by its name; no parameters are added to the request.
        Engagement firstSession = new Engagement("firstRun");

        // The response is read as a dictionary; a null response skips both checks below and only
        // the client ID log line runs.
        DDNA.Instance.RequestEngagement(firstSession, (response) =>
        {
            UnityEngine.Debug.Log("ClientID: " + _analiticsPack.userID);
            // eventParams is used only for logging the variant name; it changes no state.
            if (response != null && response.ContainsKey("eventParams"))
            {
                // The value under "eventParams" is cast to Dictionary<string, object>, so the code
                // expects the response to hold a nested object here.
                var eventParams = (Dictionary<string, object>)response["eventParams"];

                if (eventParams.ContainsKey("responseVariantName"))
                {
                    UnityEngine.Debug.Log("responseVariantName = " + eventParams["responseVariantName"].ToString());
                }
            }

            // The "parameters" block is the only part of the reply that can change game state.
            if (response != null && response.ContainsKey("parameters"))
            {
                var parametros = (Dictionary<string, object>)response["parameters"];

                if (parametros.ContainsKey("commonABTesting"))
                {
                    // Player data is fetched through the DatosController singleton when the reply
                    // arrives, so that controller must exist by then.
                    DatosDeUsuario playerData = DatosController._instanceRef._datosDeUsuario;
                    // The variant is compared as text, so only the exact string "2" passes the
                    // check below.
                    string variante = parametros["commonABTesting"].ToString();
                    // The control type changes only while _tutorialNivel1 is false and the variant
                    // is "2". For variant "1", or after the level-1 tutorial is done, the player's
                    // current control type is kept.
                    if (!playerData._tutorialNivel1 && variante == "2")
                    {
                        // The value is converted with Constantes.StringAInt from the variant text,
                        // so this branch stores whatever that helper returns for "2".
                        playerData._tipoDeControl = Constantes.StringAInt(variante);
                        UnityEngine.Debug.Log("commonABTesting = " + parametros["commonABTesting"].ToString());
                    }
                }
            }
        });
    }

    /// <summary>
    /// Records an ad failure with the common, progress, resource and user fields plus customADName,
    /// customADScreen and customADType. All four custom-ad methods (Fail, Interrupt, Request,
    /// Served) send the same field set and differ only in the event name, so callers set the
    /// customAD* fields before calling whichever one applies.
    /// </summary>
    public void CustomADFail()
    {
        GameEvent ev = new GameEvent("customADFail")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("customADName", _analiticsPack.customADName)
            .AddParam("customADScreen", _analiticsPack.customADScreen)
            .AddParam("customADType", _analiticsPack.customADType)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recorded only; the SDK sends it at the next upload, such as the one GameEnded starts.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Same field set as CustomADFail under the name customADInterrupt. The customAD* values are
    /// whatever the caller last wrote, because none of the ad methods clear them after recording.
    /// </summary>
    public void CustomADInterrupt()
    {
        GameEvent ev = new GameEvent("customADInterrupt")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("customADName", _analiticsPack.customADName)
            .AddParam("customADScreen", _analiticsPack.customADScreen)
            .AddParam("customADType", _analiticsPack.customADType)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Same field set as CustomADFail under the name customADRequest. It is recorded at call time
    /// with the pack as it is then, so the ad fields must be set before the request is reported.
    /// </summary>
    public void CustomADRequest()
    {
        GameEvent ev = new GameEvent("customADRequest")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("customADName", _analiticsPack.customADName)
            .AddParam("customADScreen", _analiticsPack.customADScreen)
            .AddParam("customADType", _analiticsPack.customADType)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Same field set as CustomADFail under the name customADServed; engagementID and the product
    /// fields are not part of this event.
    /// </summary>
    public void CustomADServed()
    {
        GameEvent ev = new GameEvent("customADServed")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("customADName", _analiticsPack.customADName)
            .AddParam("customADScreen", _analiticsPack.customADScreen)
            .AddParam("customADType", _analiticsPack.customADType)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a rewarded-ad completion as a transaction: producto is sent as productsReceived and
    /// an empty Product as productsSpent. transactionName is filled from customADName rather than
    /// the pack's transactionName field, so both ad name fields come from one value. Unlike the
    /// other custom-ad events it adds engagementID, paymentCountry and transactionType, and it
    /// leaves out clientVersion.
    /// </summary>
    public void CustomADSuccess(Product producto)
    {
        GameEvent ev = new GameEvent("customADSuccess")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("customADName", _analiticsPack.customADName)
            .AddParam("customADScreen", _analiticsPack.customADScreen)
            .AddParam("customADType", _analiticsPack.customADType)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", producto)
            .AddParam("productsSpent", new Product())//sin costo
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.customADName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Nothing in the pack is reset here, so the same customAD* values stay in place for any
        // later ad event.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a tutorial (first-time user experience) step using ftueStepName and ftueStepNumber
    /// from the pack along with the common, progress, resource and user fields. The step fields
    /// must be set beforehand; this method does not advance them.
    /// </summary>
    public void FtueLandmark()
    {
        GameEvent ev = new GameEvent("ftueLandmark")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("ftueStepName", _analiticsPack.ftueStepName)
            .AddParam("ftueStepNumber", _analiticsPack.ftueStepNumber)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The event is recorded before the flag change below, so this ftueLandmark still reports
        // commonTutorialActive as it was when the step was reached.
        DDNA.Instance.RecordEvent(ev);
        // After the first landmark, every later event reports commonTutorialActive as false until
        // some caller sets it to true again.
        _analiticsPack.commonTutorialActive = false; //ACTUALIZAR CONDICION DE TUTORIAL
    }

    /// <summary>
    /// Records a short gameEnded event (platform, SDK version, user level, score, XP) and then asks
    /// the SDK to upload.
    /// </summary>
    public void GameEnded()
    {
        GameEvent ev = new GameEvent("gameEnded")
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("sdkVersion", _analiticsPack.sdkVersion)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recording comes first so that gameEnded is among the events sent by the upload on the
        // next line.
        DDNA.Instance.RecordEvent(ev);
        // This is the only method in the class that starts an upload after recording.
        UploadDeltaDNA();
    }

    /// <summary>
    /// Records gameStarted with clientVersion, platform and the user fields from the pack.
    /// IniciarAnaliticas calls it once at start-up; a later call sends the pack's current values.
    /// </summary>
    public void GameStarted(int userScore = 0)
    {
        GameEvent ev = new GameEvent("gameStarted")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a hero ascension as a spending transaction: producto is the cost in productsSpent
    /// and productsReceived is empty. The heroUpgrade* fields (name, level, ascension level, stars)
    /// must describe the hero before the call. transactionName is taken from heroUpgradeName here,
    /// while the other hero upgrade methods use the pack's transactionName field.
    /// </summary>
    public void HeroAscend(Product producto)
    {
        GameEvent ev = new GameEvent("heroAscend")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("heroUpgradeAscensionLevel", _analiticsPack.heroUpgradeAscensionLevel)
            .AddParam("heroUpgradeLevel", _analiticsPack.heroUpgradeLevel)
            .AddParam("heroUpgradeName", _analiticsPack.heroUpgradeName)
            .AddParam("heroUpgradeStars", _analiticsPack.heroUpgradeStars)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", new Product())
            .AddParam("productsSpent", producto)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.heroUpgradeName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The heroUpgrade* fields are left as they are after recording, so a following hero event
        // reuses them unless the caller overwrites them.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a hero consuming experience books, with producto as the spent side; GetProduct names
    /// these items "book-experiencia1/2/3". It sends the same hero upgrade fields as HeroAscend,
    /// but transactionName comes from the pack's own transactionName field.
    /// </summary>
    public void HeroConsumeBook(Product producto)
    {
        GameEvent ev = new GameEvent("heroConsumeBook")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("heroUpgradeAscensionLevel", _analiticsPack.heroUpgradeAscensionLevel)
            .AddParam("heroUpgradeLevel", _analiticsPack.heroUpgradeLevel)
            .AddParam("heroUpgradeName", _analiticsPack.heroUpgradeName)
            .AddParam("heroUpgradeStars", _analiticsPack.heroUpgradeStars)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", new Product())
            .AddParam("productsSpent", producto)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The book cost is only reported; this method does not change resourceBalance values in
        // the pack, so callers update balances themselves if the event should show them.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records equipping a rune as spending: the rune Product goes to productsSpent and
    /// productsReceived is empty. The field set matches HeroConsumeBook.
    /// </summary>
    public void HeroEquipRune(Product producto)
    {
        GameEvent ev = new GameEvent("heroEquipRune")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("heroUpgradeAscensionLevel", _analiticsPack.heroUpgradeAscensionLevel)
            .AddParam("heroUpgradeLevel", _analiticsPack.heroUpgradeLevel)
            .AddParam("heroUpgradeName", _analiticsPack.heroUpgradeName)
            .AddParam("heroUpgradeStars", _analiticsPack.heroUpgradeStars)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", new Product())
            .AddParam("productsSpent", producto)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The event carries the pack's transactionName and transactionType as the caller left
        // them.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a skill level-up for a hero. Besides the hero upgrade fields shared with the other
    /// hero methods, it adds heroUpgradeSkillLevel and heroUpgradeSkillNumber, which must identify
    /// the skill before the call. producto is the cost and goes to productsSpent.
    /// </summary>
    public void HeroSkillLevelUp(Product producto)
    {
        GameEvent ev = new GameEvent("heroSkillLevelUp")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("heroUpgradeAscensionLevel", _analiticsPack.heroUpgradeAscensionLevel)
            .AddParam("heroUpgradeLevel", _analiticsPack.heroUpgradeLevel)
            .AddParam("heroUpgradeName", _analiticsPack.heroUpgradeName)
            .AddParam("heroUpgradeSkillLevel", _analiticsPack.heroUpgradeSkillLevel)
            .AddParam("heroUpgradeSkillNumber", _analiticsPack.heroUpgradeSkillNumber)
            .AddParam("heroUpgradeStars", _analiticsPack.heroUpgradeStars)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", new Product())
            .AddParam("productsSpent", producto)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Like the other hero methods, it leaves every pack field unchanged after recording.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Mirror of HeroEquipRune: the removed rune comes back to the player, so producto is sent as
    /// productsReceived and productsSpent is empty. The event name starts in lower case to match
    /// the method name, and callers use it as written.
    /// </summary>
    public void heroUnequipRune(Product producto)
    {
        GameEvent ev = new GameEvent("heroUnequipRune")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("heroUpgradeAscensionLevel", _analiticsPack.heroUpgradeAscensionLevel)
            .AddParam("heroUpgradeLevel", _analiticsPack.heroUpgradeLevel)
            .AddParam("heroUpgradeName", _analiticsPack.heroUpgradeName)
            .AddParam("heroUpgradeStars", _analiticsPack.heroUpgradeStars)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", producto)
            .AddParam("productsSpent", new Product())
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recorded with the same hero and transaction fields as the equip event, so reports can
        // match the two.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a player level-up. It is the only event here that sends acquisitionChannel, and it
    /// nests a reward Product holding rewardName and an empty rewardProducts Product, so the reward
    /// content is always empty for this event. levelUpName and rewardName are read from the pack
    /// and must be set first.
    /// </summary>
    public void LevelUp()
    {
        GameEvent ev = new GameEvent("levelUp")
            .AddParam("acquisitionChannel", _analiticsPack.acquisitionChannel)
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("levelUpName", _analiticsPack.levelUpName)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("reward", new Product()
                .AddParam("rewardName", _analiticsPack.rewardName)
               .AddParam("rewardProducts", new Product())
             )
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The level-up fields are not reset, so levelUpName and rewardName remain for later events
        // that read them.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records an abandoned mission with the full mission snapshot from the pack: hero stats at
    /// start and remaining, checkpoints, chests, enemies, keys, medals available, potions and
    /// skills used, plus missionDeathTrap. Unlike MissionCompleted, it does not send the
    /// unlocked-medal fields. The mission* fields must be filled while the mission runs, before
    /// this call.
    /// </summary>
    public void MissionAbandoned()
    {
        GameEvent ev = new GameEvent("missionAbandoned")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("isTutorial", _analiticsPack.isTutorial)
            .AddParam("missionCategory", _analiticsPack.missionCategory)
            .AddParam("missionCheckpointsAvailable", _analiticsPack.missionCheckpointsAvailable)
            .AddParam("missionChestsAvailable", _analiticsPack.missionChestsAvailable)
            .AddParam("missionChestsOpened", _analiticsPack.missionChestsOpened)
            .AddParam("missionClear", _analiticsPack.missionClear)
            .AddParam("missionDeathTrap", _analiticsPack.missionDeathTrap)
            .AddParam("missionDifficulty", _analiticsPack.missionDifficulty)
            .AddParam("missionEnemiesAvailable", _analiticsPack.missionEnemiesAvailable)
            .AddParam("missionEnemiesDefeated", _analiticsPack.missionEnemiesDefeated)
            .AddParam("missionFurthestCheckpointsActived", _analiticsPack.missionFurthestCheckpointsActived)
            .AddParam("missionGoldenKeyObtained", _analiticsPack.missionGoldenKeyObtained)
            .AddParam("missionHeroAscensionLevel", _analiticsPack.missionHeroAscensionLevel)
            .AddParam("missionHeroHealth", _analiticsPack.missionHeroHealth)
            .AddParam("missionHeroHealthRemaining", _analiticsPack.missionHeroHealthRemaining)
            .AddParam("missionHeroLevel", _analiticsPack.missionHeroLevel)
            .AddParam("missionHeroMana", _analiticsPack.missionHeroMana)
            .AddParam("missionHeroManaRemaining", _analiticsPack.missionHeroManaRemaining)
            .AddParam("missionHeroName", _analiticsPack.missionHeroName)
            .AddParam("missionHeroSkill1Level", _analiticsPack.missionHeroSkill1Level)
            .AddParam("missionHeroSkill2Level", _analiticsPack.missionHeroSkill2Level)
            .AddParam("missionHeroStars", _analiticsPack.missionHeroStars)
            .AddParam("missionHitsReceived", _analiticsPack.missionHitsReceived)
            .AddParam("missionID", _analiticsPack.missionID)
            .AddParam("missionLabel", _analiticsPack.missionLabel)
            .AddParam("missionMedalAvailableChest", _analiticsPack.missionMedalAvailableChest)
            .AddParam("missionMedalAvailableComplete", _analiticsPack.missionMedalAvailableComplete)
            .AddParam("missionMedalAvailableEnemies", _analiticsPack.missionMedalAvailableEnemies)
            .AddParam("missionName", _analiticsPack.missionName)
            .AddParam("missionPotionUsedHealth", _analiticsPack.missionPotionUsedHealth)
            .AddParam("missionPotionUsedMana", _analiticsPack.missionPotionUsedMana)
            .AddParam("missionRetry", _analiticsPack.missionRetry)
            .AddParam("missionSilverKeysAvailable", _analiticsPack.missionSilverKeysAvailable)
            .AddParam("missionSilverKeysObtained", _analiticsPack.missionSilverKeysObtained)
            .AddParam("missionSilverKeysUsed", _analiticsPack.missionSilverKeysUsed)
            .AddParam("missionSkillUsed", _analiticsPack.missionSkillUsed)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recording happens before the reset below, so the event carries the key state from the
        // mission just abandoned.
        DDNA.Instance.RecordEvent(ev);
        // Clears the golden-key flag so the next mission event does not inherit it;
        // MissionCompleted and MissionFailed clear it in the same way after recording.
        _analiticsPack.missionGoldenKeyObtained = false;
    }

    /// <summary>
    /// Records a cleared mission with the same mission snapshot as MissionAbandoned plus the three
    /// missionMedalUnlocked* fields, and it omits missionDeathTrap. producto is nested as
    /// rewardProducts inside a reward Product named by rewardName, so the mission's loot arrives in
    /// the event under the reward parameter rather than productsReceived.
    /// </summary>
    public void MissionCompleted(Product producto)
    {
        GameEvent ev = new GameEvent("missionCompleted")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("isTutorial", _analiticsPack.isTutorial)
            .AddParam("missionCategory", _analiticsPack.missionCategory)
            .AddParam("missionCheckpointsAvailable", _analiticsPack.missionCheckpointsAvailable)
            .AddParam("missionChestsAvailable", _analiticsPack.missionChestsAvailable)
            .AddParam("missionChestsOpened", _analiticsPack.missionChestsOpened)
            .AddParam("missionClear", _analiticsPack.missionClear)
            .AddParam("missionDifficulty", _analiticsPack.missionDifficulty)
            .AddParam("missionEnemiesAvailable", _analiticsPack.missionEnemiesAvailable)
            .AddParam("missionEnemiesDefeated", _analiticsPack.missionEnemiesDefeated)
            .AddParam("missionFurthestCheckpointsActived", _analiticsPack.missionFurthestCheckpointsActived)
            .AddParam("missionGoldenKeyObtained", _analiticsPack.missionGoldenKeyObtained)
            .AddParam("missionHeroAscensionLevel", _analiticsPack.missionHeroAscensionLevel)
            .AddParam("missionHeroHealth", _analiticsPack.missionHeroHealth)
            .AddParam("missionHeroHealthRemaining", _analiticsPack.missionHeroHealthRemaining)
            .AddParam("missionHeroLevel", _analiticsPack.missionHeroLevel)
            .AddParam("missionHeroMana", _analiticsPack.missionHeroMana)
            .AddParam("missionHeroManaRemaining", _analiticsPack.missionHeroManaRemaining)
            .AddParam("missionHeroName", _analiticsPack.missionHeroName)
            .AddParam("missionHeroSkill1Level", _analiticsPack.missionHeroSkill1Level)
            .AddParam("missionHeroSkill2Level", _analiticsPack.missionHeroSkill2Level)
            .AddParam("missionHeroStars", _analiticsPack.missionHeroStars)
            .AddParam("missionHitsReceived", _analiticsPack.missionHitsReceived)
            .AddParam("missionID", _analiticsPack.missionID)
            .AddParam("missionLabel", _analiticsPack.missionLabel)
            .AddParam("missionMedalAvailableChest", _analiticsPack.missionMedalAvailableChest)
            .AddParam("missionMedalAvailableComplete", _analiticsPack.missionMedalAvailableComplete)
            .AddParam("missionMedalAvailableEnemies", _analiticsPack.missionMedalAvailableEnemies)
            .AddParam("missionMedalUnlockedChest", _analiticsPack.missionMedalUnlockedChest)
            .AddParam("missionMedalUnlockedComplete", _analiticsPack.missionMedalUnlockedComplete)
            .AddParam("missionMedalUnlockedEnemies", _analiticsPack.missionMedalUnlockedEnemies)
            .AddParam("missionName", _analiticsPack.missionName)
            .AddParam("missionPotionUsedHealth", _analiticsPack.missionPotionUsedHealth)
            .AddParam("missionPotionUsedMana", _analiticsPack.missionPotionUsedMana)
            .AddParam("missionRetry", _analiticsPack.missionRetry)
            .AddParam("missionSilverKeysAvailable", _analiticsPack.missionSilverKeysAvailable)
            .AddParam("missionSilverKeysObtained", _analiticsPack.missionSilverKeysObtained)
            .AddParam("missionSilverKeysUsed", _analiticsPack.missionSilverKeysUsed)
            .AddParam("missionSkillUsed", _analiticsPack.missionSkillUsed)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("reward", new Product()
                .AddParam("rewardName", _analiticsPack.rewardName)
               .AddParam("rewardProducts", producto)
             )
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The key flag below is cleared only after recording, so this event still reports whether
        // the golden key was found.
        DDNA.Instance.RecordEvent(ev);
        // Reset so the next mission starts with the key marked as not obtained.
        _analiticsPack.missionGoldenKeyObtained = false;
    }

    /// <summary>
    /// Records a lost mission with the same mission snapshot as MissionAbandoned plus
    /// terminationReason. The caller sets terminationReason before calling; two pack fields are
    /// reset after recording.
    /// </summary>
    public void MissionFailed()
    {
        GameEvent ev = new GameEvent("missionFailed")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("isTutorial", _analiticsPack.isTutorial)
            .AddParam("missionCategory", _analiticsPack.missionCategory)
            .AddParam("missionCheckpointsAvailable", _analiticsPack.missionCheckpointsAvailable)
            .AddParam("missionChestsAvailable", _analiticsPack.missionChestsAvailable)
            .AddParam("missionChestsOpened", _analiticsPack.missionChestsOpened)
            .AddParam("missionClear", _analiticsPack.missionClear)
            .AddParam("missionDeathTrap", _analiticsPack.missionDeathTrap)
            .AddParam("missionDifficulty", _analiticsPack.missionDifficulty)
            .AddParam("missionEnemiesAvailable", _analiticsPack.missionEnemiesAvailable)
            .AddParam("missionEnemiesDefeated", _analiticsPack.missionEnemiesDefeated)
            .AddParam("missionFurthestCheckpointsActived", _analiticsPack.missionFurthestCheckpointsActived)
            .AddParam("missionGoldenKeyObtained", _analiticsPack.missionGoldenKeyObtained)
            .AddParam("missionHeroAscensionLevel", _analiticsPack.missionHeroAscensionLevel)
            .AddParam("missionHeroHealth", _analiticsPack.missionHeroHealth)
            .AddParam("missionHeroHealthRemaining", _analiticsPack.missionHeroHealthRemaining)
            .AddParam("missionHeroLevel", _analiticsPack.missionHeroLevel)
            .AddParam("missionHeroMana", _analiticsPack.missionHeroMana)
            .AddParam("missionHeroManaRemaining", _analiticsPack.missionHeroManaRemaining)
            .AddParam("missionHeroName", _analiticsPack.missionHeroName)
            .AddParam("missionHeroSkill1Level", _analiticsPack.missionHeroSkill1Level)
            .AddParam("missionHeroSkill2Level", _analiticsPack.missionHeroSkill2Level)
            .AddParam("missionHeroStars", _analiticsPack.missionHeroStars)
            .AddParam("missionHitsReceived", _analiticsPack.missionHitsReceived)
            .AddParam("missionID", _analiticsPack.missionID)
            .AddParam("missionLabel", _analiticsPack.missionLabel)
            .AddParam("missionMedalAvailableChest", _analiticsPack.missionMedalAvailableChest)
            .AddParam("missionMedalAvailableComplete", _analiticsPack.missionMedalAvailableComplete)
            .AddParam("missionMedalAvailableEnemies", _analiticsPack.missionMedalAvailableEnemies)
            .AddParam("missionName", _analiticsPack.missionName)
            .AddParam("missionPotionUsedHealth", _analiticsPack.missionPotionUsedHealth)
            .AddParam("missionPotionUsedMana", _analiticsPack.missionPotionUsedMana)
            .AddParam("missionRetry", _analiticsPack.missionRetry)
            .AddParam("missionSilverKeysAvailable", _analiticsPack.missionSilverKeysAvailable)
            .AddParam("missionSilverKeysObtained", _analiticsPack.missionSilverKeysObtained)
            .AddParam("missionSilverKeysUsed", _analiticsPack.missionSilverKeysUsed)
            .AddParam("missionSkillUsed", _analiticsPack.missionSkillUsed)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("terminationReason", _analiticsPack.terminationReason)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Record first, then reset, so the reason and key state belong to this failure and not to
        // the next mission.
        DDNA.Instance.RecordEvent(ev);
        // Resets the reason to UNKNOWN, so a later failure reported without a new reason shows
        // UNKNOWN instead of repeating this one.
        _analiticsPack.terminationReason = AnaliticsPack.TERMINATION_REASON.UNKNOWN.ToString();
        // Same golden-key reset as in the other mission end events.
        _analiticsPack.missionGoldenKeyObtained = false;
    }

    /// <summary>
    /// Records the start of a mission with the fields known at that point: the hero's starting
    /// stats, what the mission offers (checkpoints, chests, enemies, silver keys, available
    /// medals), missionRetry and missionClear. Outcome fields such as remaining health, enemies
    /// defeated or keys used are not sent, so they need not be valid yet.
    /// </summary>
    public void MissionStarted()
    {
        GameEvent ev = new GameEvent("missionStarted")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("isTutorial", _analiticsPack.isTutorial)
            .AddParam("missionCategory", _analiticsPack.missionCategory)
            .AddParam("missionCheckpointsAvailable", _analiticsPack.missionCheckpointsAvailable)
            .AddParam("missionChestsAvailable", _analiticsPack.missionChestsAvailable)
            .AddParam("missionClear", _analiticsPack.missionClear)
            .AddParam("missionDifficulty", _analiticsPack.missionDifficulty)
            .AddParam("missionEnemiesAvailable", _analiticsPack.missionEnemiesAvailable)
            .AddParam("missionHeroAscensionLevel", _analiticsPack.missionHeroAscensionLevel)
            .AddParam("missionHeroHealth", _analiticsPack.missionHeroHealth)
            .AddParam("missionHeroLevel", _analiticsPack.missionHeroLevel)
            .AddParam("missionHeroMana", _analiticsPack.missionHeroMana)
            .AddParam("missionHeroName", _analiticsPack.missionHeroName)
            .AddParam("missionHeroSkill1Level", _analiticsPack.missionHeroSkill1Level)
            .AddParam("missionHeroSkill2Level", _analiticsPack.missionHeroSkill2Level)
            .AddParam("missionHeroStars", _analiticsPack.missionHeroStars)
            .AddParam("missionID", _analiticsPack.missionID)
            .AddParam("missionLabel", _analiticsPack.missionLabel)
            .AddParam("missionMedalAvailableChest", _analiticsPack.missionMedalAvailableChest)
            .AddParam("missionMedalAvailableComplete", _analiticsPack.missionMedalAvailableComplete)
            .AddParam("missionMedalAvailableEnemies", _analiticsPack.missionMedalAvailableEnemies)
            .AddParam("missionName", _analiticsPack.missionName)
            .AddParam("missionRetry", _analiticsPack.missionRetry)
            .AddParam("missionSilverKeysAvailable", _analiticsPack.missionSilverKeysAvailable)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Nothing is reset at start; the end-of-mission methods perform the resets.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records claiming a quest reward: producto goes to productsReceived, productsSpent is empty,
    /// and questID and questName identify the quest. Callers build producto with GetProduct from
    /// the reward items and any currency amount.
    /// </summary>
    public void QuestClaimed(Product producto)
    {
        GameEvent ev = new GameEvent("questClaimed")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", producto)
            .AddParam("productsSpent", new Product())
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("questID", _analiticsPack.questID)
            .AddParam("questName", _analiticsPack.questName)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The quest fields remain in the pack, so questCompleted and QuestStarted report the same
        // ID and name until a caller replaces them.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a quest reaching completion without any products; the reward is reported separately
    /// by QuestClaimed. The method name starts in lower case, and callers use it as written.
    /// </summary>
    public void questCompleted()
    {
        GameEvent ev = new GameEvent("questCompleted")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("questID", _analiticsPack.questID)
            .AddParam("questName", _analiticsPack.questName)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Only recording happens here; the quest fields are not cleared.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a quest start with questID and questName together with missionID and missionName, so
    /// whichever mission is in the pack at that moment is linked to the quest.
    /// </summary>
    public void QuestStarted()
    {
        GameEvent ev = new GameEvent("questStarted")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("missionID", _analiticsPack.missionID)
            .AddParam("missionName", _analiticsPack.missionName)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("questID", _analiticsPack.questID)
            .AddParam("questName", _analiticsPack.questName)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recorded with the pack as it is now; stale mission fields from an earlier mission would
        // be sent unchanged.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records collecting crafted runes: productoRecibido is what was produced, productoSpent what
    /// was used up. commonScreen is always sent as SCREEN_TYPE.main here, whatever the pack's
    /// commonScreen holds, and all three runecraft methods do the same.
    /// </summary>
    public void RunecraftCollect(Product productoRecibido, Product productoSpent)
    {
        GameEvent ev = new GameEvent("runecraftCollect")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", AnaliticsPack.SCREEN_TYPE.main.ToString())
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", productoRecibido)
            .AddParam("productsSpent", productoSpent)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The pack's commonScreen is not changed by the fixed value above; only this event carries
        // it.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Free variant of RunecraftCollect: productsSpent is an empty Product and the rest of the
    /// field set is the same.
    /// </summary>
    public void RunecraftCollectFree(Product productoRecibido)
    {
        GameEvent ev = new GameEvent("runecraftCollectFree")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", AnaliticsPack.SCREEN_TYPE.main.ToString())
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", productoRecibido)
            .AddParam("productsSpent", new Product())
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recorded with the same fixed main screen value as the paid collect event.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records the start of a rune craft, with the materials in productoGastados and the expected
    /// output in productoRecibido. Same fields and fixed main screen as the collect events, under
    /// the name runecraftStart.
    /// </summary>
    public void RunecraftStart(Product productoRecibido, Product productoGastados)
    {
        GameEvent ev = new GameEvent("runecraftStart")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", AnaliticsPack.SCREEN_TYPE.main.ToString())
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", productoRecibido)
            .AddParam("productsSpent", productoGastados)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Start and collect are separate events, and nothing in the pack ties them together beyond
        // the transaction fields the caller sets.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a screen change using commonScreen as the current screen and screenChangeNextScreen
    /// as the target. Both are read as the caller left them, and this method changes neither, so
    /// the caller must update commonScreen itself after the change for later events to report the
    /// new screen.
    /// </summary>
    public void ScreenChange()
    {
        GameEvent ev = new GameEvent("screenChange")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("screenChangeNextScreen", _analiticsPack.screenChangeNextScreen)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recorded before any screen update the caller makes, so the event pairs the old screen
        // with the next one.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a paid summon: productoRecibido holds what was summoned and productoGastados the
    /// cost. It sends summonName from the pack, and commonScreen is always sent as
    /// SCREEN_TYPE.summon.
    /// </summary>
    public void Summon(Product productoRecibido, Product productoGastados)
    {
        GameEvent ev = new GameEvent("summon")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", AnaliticsPack.SCREEN_TYPE.summon.ToString())
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", productoRecibido)
            .AddParam("productsSpent", productoGastados)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("summonName", _analiticsPack.summonName)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // The pack's commonScreen is not changed by the fixed summon value.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Free summon: same fields and fixed summon screen as Summon, with an empty Product as
    /// productsSpent.
    /// </summary>
    public void SummonFree(Product productoRecibido)
    {
        GameEvent ev = new GameEvent("summonFree")
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", AnaliticsPack.SCREEN_TYPE.summon.ToString())
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("engagementID", _analiticsPack.engagementID)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", productoRecibido)
            .AddParam("productsSpent", new Product())
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("summonName", _analiticsPack.summonName)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recorded with summonName as last written; it is not reset after either summon event.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a purchase with the receipt details from the pack: transactionID,
    /// transactionReceipt, transactionReceiptSignature, transactionServer and transactorID, plus
    /// both product sides. Unlike most other transaction-style events here, it sends clientVersion
    /// and no engagementID. All receipt fields must be written to the pack before the call, because
    /// they are read only at this point.
    /// </summary>
    public void Transaction(Product productoRecibido, Product productoGastados)
    {
        GameEvent ev = new GameEvent("transaction")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("paymentCountry", _analiticsPack.paymentCountry)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", productoRecibido)
            .AddParam("productsSpent", productoGastados)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionID", _analiticsPack.transactionID)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionReceipt", _analiticsPack.transactionReceipt)
            .AddParam("transactionReceiptSignature", _analiticsPack.transactionReceiptSignature)
            .AddParam("transactionServer", _analiticsPack.transactionServer)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("transactorID", _analiticsPack.transactorID)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Receipt fields stay in the pack afterwards; a later Transaction call without fresh
        // values would send them again.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a UI interaction. guiInteractor is passed in and sent directly instead of being
    /// stored in the pack, so it does not carry over into other events.
    /// </summary>
    public void UseGUI(string guiInteractor)
    {
        GameEvent ev = new GameEvent("useGUI")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("guiInteractor", guiInteractor)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recorded with the pack's screen and balances, so it shows the state at the moment of the
        // interaction.
        DDNA.Instance.RecordEvent(ev);
    }

    /// <summary>
    /// Records a potion used during a mission: productoGastados is the potion spent,
    /// productsReceived is empty, and missionID and missionName link the use to the current
    /// mission. The pack's potion balances and the missionPotionUsed counters are not changed here;
    /// callers update them if later events should show the use.
    /// </summary>
    public void UsePotion(Product productoGastados)
    {
        GameEvent ev = new GameEvent("usePotion")
            .AddParam("clientVersion", _analiticsPack.clientVersion)
            .AddParam("commonABTesting", _analiticsPack.commonABTesting)
            .AddParam("commonFirstSession", _analiticsPack.commonFirstSession)
            .AddParam("commonJustPaid", _analiticsPack.commonJustPaid)
            .AddParam("commonScreen", _analiticsPack.commonScreen)
            .AddParam("commonTotalVideos", _analiticsPack.commonTotalVideos)
            .AddParam("commonTutorialActive", _analiticsPack.commonTutorialActive)
            .AddParam("missionID", _analiticsPack.missionID)
            .AddParam("missionName", _analiticsPack.missionName)
            .AddParam("platform", _analiticsPack.platform)
            .AddParam("productsReceived", new Product())
            .AddParam("productsSpent", productoGastados)
            .AddParam("progressHeroesUnlocked", _analiticsPack.progressHeroesUnlocked)
            .AddParam("progressLevelsCompleted", _analiticsPack.progressLevelsCompleted)
            .AddParam("progressWorldsCompleted", _analiticsPack.progressWorldsCompleted)
            .AddParam("resourceBalanceGems", _analiticsPack.resourceBalanceGems)
            .AddParam("resourceBalanceGold", _analiticsPack.resourceBalanceGold)
            .AddParam("resourceBalancePotionHealth", _analiticsPack.resourceBalancePotionHealth)
            .AddParam("resourceBalancePotionMana", _analiticsPack.resourceBalancePotionMana)
            .AddParam("transactionName", _analiticsPack.transactionName)
            .AddParam("transactionType", _analiticsPack.transactionType)
            .AddParam("userLevel", _analiticsPack.userLevel)
            .AddParam("userLocale", _analiticsPack.userLocale)
            .AddParam("userScore", _analiticsPack.userScore)
            .AddParam("userXP", _analiticsPack.userXP);

        // Recorded like the other events and sent at the next upload, such as the one GameEnded
        // starts.
        DDNA.Instance.RecordEvent(ev);
    }
}
