/*
 * Drives the level HUD: the health and mana bars with their numbers, coin, key and item-box
 * counters, spell-slot images, the element symbol and colours, the hero portrait, and potion
 * counts and use. OnEnable subscribes argument-less handlers to EventManagerCustom events, and
 * OnDisable removes the same handlers. Each handler reads current values from the GameController,
 * UserManager and DatosController singletons rather than from the event. Awake caches the
 * GameController and hides the big key, and Start fills the initial texts and images and caches
 * the PlayerController. Potion buttons call TomarPocionVida or TomarPocionMana, which spend from
 * the inventory, heal, spawn particles, may save, and report analytics.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UINivel : MonoBehaviour
{
    /// <summary>
    /// The bar's fillAmount and _barraVidaSub both receive the same 0..1 fraction from the player;
    /// _textoBarraVida shows the raw integer value.
    /// </summary>
    public Image _barraVida;
    public Barra _barraVidaSub;
    public Text _textoBarraVida;

    public Image _barraMana;
    public Barra _barraManaSub;
    public Text _textoBarraMana;

    public Image _imagenCoin;
    public Text _textCoins;

    /// <summary>
    /// The small key has a numeric counter, while the big key only has an image that is hidden in
    /// Awake and shown when its event fires.
    /// </summary>
    public Text _textLlaveChica;
    public GameObject _imageLlaveGrande;

    public Text _textCajaItem;

    /// <summary>
    /// Cached in Awake; it is the source of the coin, key and item-box counts and of the sound
    /// controller used when a potion is refused.
    /// </summary>
    GameController _gameController;
    /// <summary>
    /// Set in Start, but the bar handlers look it up again while it is null, because an event can
    /// arrive before Start has run.
    /// </summary>
    PlayerController _playerController;
    Transform _playerTransform;



    public Image _marcoSlot0;
    public Image _marcoSlot1;

    /// <summary>
    /// Each array must hold at least two images, because AsignarImagenesASlots writes elements 0
    /// and 1 of both arrays.
    /// </summary>
    public Image[] _imagenesSlot0;
    public Image[] _imagenesSlot1;

    public Image _simboloElemento;

    public Text _tectPocionVida;
    public Text _tectPocionMana;

    public Image _imagenHeroe;
    public Image _imagenMarcoHeroe;

    /// <summary>
    /// These buttons are switched on through ActivarBotonesGamePlay.
    /// </summary>
    public GameObject _botonPocionVidaGO;
    public GameObject _botonPocionManaGO;
    public GameObject _botonMagia0GO;
    public GameObject _botonMagia1GO;

    /// <summary>
    /// Prefabs instantiated above the player each time a potion is actually consumed.
    /// </summary>
    public GameObject _partiPocionVida;
    public GameObject _partiPocionMana;



    /// <summary>
    /// Every handler added here has a matching removal in OnDisable. Keep both lists in step, or a
    /// disabled or destroyed HUD will still receive event calls.
    /// </summary>
    void OnEnable()
    {
       
       
            EventManagerCustom.AcUIActualizarBarraVida += ActualizarBarraVida;
            EventManagerCustom.AcUIActualizarBarraMana += ActualizarBarraMana;
            EventManagerCustom.AcUIActualizarCoinNivel += ActualizarCoins;
              

            EventManagerCustom.AcUIActualizaLlaveChica += ActualizarLlaveChica;
            EventManagerCustom.AcUIActualizaLlaveGrande += ActualizarLlaveGrande;
            EventManagerCustom.AcUIActualizarCajaItem += ActualizarCajaItems;

            EventManagerCustom.ActUIActualizarHUDPociones += RefrescarPociones;
            

            

        
    }

    /// <summary>
    /// A single event refreshes both potion counters, so callers don't need to know which potion
    /// changed.
    /// </summary>
    private void RefrescarPociones()
    {
        ActualizarPocionVida();
        ActualizarPocionMana();
    }

    private void OnDisable()
    {
        EventManagerCustom.AcUIActualizarBarraVida -= ActualizarBarraVida;
        EventManagerCustom.AcUIActualizarBarraMana -= ActualizarBarraMana;
        EventManagerCustom.AcUIActualizarCoinNivel -= ActualizarCoins;
            
        

        EventManagerCustom.AcUIActualizaLlaveChica -= ActualizarLlaveChica;
        EventManagerCustom.AcUIActualizaLlaveGrande -= ActualizarLlaveGrande;
        EventManagerCustom.AcUIActualizarCajaItem -= ActualizarCajaItems;

        EventManagerCustom.ActUIActualizarHUDPociones -= RefrescarPociones;


       
        
    }

    /// <summary>
    /// Unity runs Awake before OnEnable, so _gameController is already set when a subscribed
    /// handler such as ActualizarCoins first reads it.
    /// </summary>
    void Awake()
    {
       
            // GameObject.Find matches by name, so the scene needs an object named exactly
            // "GameController", or GetComponent is called on null and throws.
            _gameController = GameObject.Find("GameController").GetComponent<GameController>();
            _imageLlaveGrande.SetActive(false);
            

        

        


    }


    void Start()
    {
       
            // The cast truncates rather than rounds, for example 37.8 is shown as "37".
            _textoBarraVida.text = ((int)UserManager._instance.VidaActual).ToString();
            _textoBarraMana.text = ((int)UserManager._instance.ManaActual).ToString();

            // The DatosController and GraficosController singletons must be ready here, because
            // the slot sprites, symbol and portrait all read from them.
            AsignarImagenesASlots();
            _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
            _playerTransform = _playerController._myTransform;

            EstablecerSimboloDeElemento();
            EstablecerImagenHeroe();



            ActualizarPocionVida();
            ActualizarPocionMana();

        


    }

    void EstablecerImagenHeroe()
    {
        DatosController datosController = DatosController._instanceRef;
        // The portrait sprite key is the chosen hero's name followed by "_Gameplay".
        Sprite spritePersonaje = GraficosController._instanceRef.GetSprite(datosController._datosDeUsuario._heroeAJugar + "_Gameplay");

        HeroeParametros heroeParametros = datosController.GetParametroDeHeroe();

      

        _imagenHeroe.sprite = spritePersonaje;

        // The portrait frame is tinted with the hero's element colour. An element not listed keeps
        // the frame's current colour and only prints a message.
        switch (heroeParametros._elemento)
        {
            case Constantes.TIPO_ELEMENTO.Fuego:
                _imagenMarcoHeroe.color = Constantes.COLOR_FUEGO;
                break;
            case Constantes.TIPO_ELEMENTO.Tierra:
                _imagenMarcoHeroe.color = Constantes.COLOR_TIERRA;
                break;
            case Constantes.TIPO_ELEMENTO.Aire:
                _imagenMarcoHeroe.color = Constantes.COLOR_AIRE;
                break;
            case Constantes.TIPO_ELEMENTO.Oscuro:
                _imagenMarcoHeroe.color = Constantes.COLOR_OSCURO;
                break;
            case Constantes.TIPO_ELEMENTO.Agua:
                _imagenMarcoHeroe.color = Constantes.COLOR_AGUA;
                break;

            default:
                print("Incorrect intelligence level.");
                break;
        }



    }

    /// <summary>
    /// Chooses the element icon by a lowercase key per element. For an unlisted element the current
    /// sprite stays and a message is printed.
    /// </summary>
    public void EstablecerSimboloDeElemento()
    {
        Constantes.TIPO_ELEMENTO elemento = DatosController._instanceRef.GetParametroDeHeroe()._elemento;

        switch (elemento)
        {
            case Constantes.TIPO_ELEMENTO.Fuego:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("fuego");
                break;
            case Constantes.TIPO_ELEMENTO.Tierra:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("tierra");
                break;
            case Constantes.TIPO_ELEMENTO.Aire:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("aire");
                break;
            case Constantes.TIPO_ELEMENTO.Oscuro:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("oscuro");
                break;
            case Constantes.TIPO_ELEMENTO.Agua:
                _simboloElemento.sprite = GraficosController._instanceRef.GetSprite("agua");
                break;

            default:
                print("Incorrect intelligence level.");
                break;
        }
    }


    public void ActualizarCajaItems()
    { 
        // Killing with complete set to true finishes any punch still running, which returns the
        // text to its resting scale before a new punch starts, so quick pickups don't compound the
        // scale.
        DOTween.Kill("TextoNumItems", true);
        _textCajaItem.text = "x" + _gameController.CajaItemsNum;
        // The punch grows by 0.5 on each axis over 0.4 s, with vibrato 0 and elasticity 0.5. The
        // id lets the next call find and kill this tween.
        _textCajaItem.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.40f, 0, 0.5f).SetId("TextoNumItems");
    }

    public void ActualizarLlaveGrande()
    {
        // Activating is idempotent, so a repeated event just replays the punch on an already
        // visible image.
        _imageLlaveGrande.SetActive(true);
        _imageLlaveGrande.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.40f, 0, 0.5f);
    }


    public void ActualizarLlaveChica()
    {
        // Shown with an "x" prefix, for example 3 keys reads "x3".
        _textLlaveChica.text = "x" + _gameController.LlaveChica;
        _textLlaveChica.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.40f, 0, 0.5f);
    }

    public void ActualizarCoins()
    {

        // Coins are shown without a prefix, and this punch is shorter (0.3 s) under its own id.
        _textCoins.text = _gameController.CoinsNivel.ToString();
        DOTween.Kill("CoinsNivel", true);
        _textCoins.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.3f, 0, 0.5f).SetId("CoinsNivel");



    }


    /// <summary>
    /// Actualiza la barra de vida en pantalla.
    /// </summary>
    public void ActualizarBarraVida()
    {


        // Lazy lookup covers events that fire before Start has cached the controller.
        if (_playerController == null)
        {
            _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        }

        _textoBarraVida.text = ((int)UserManager._instance.VidaActual).ToString();
        // The value goes straight into fillAmount, which Unity clamps to 0..1.
        float porcentajeVida = _playerController.PorcentajeDeVida();

        _barraVida.fillAmount = porcentajeVida;
        _barraVidaSub.SetAmountBar(porcentajeVida);

    }

    /// <summary>
    /// Actualiza la barra de mana en pantalla.
    /// </summary>
    public void ActualizarBarraMana()
    {

        if (_playerController == null)
        {
            _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        }
        _textoBarraMana.text = ((int)UserManager._instance.ManaActual).ToString();
        float porcentajeMana = _playerController.PorcentajeDeMana();
        _barraMana.fillAmount = porcentajeMana;
        _barraManaSub.SetAmountBar(porcentajeMana);


    }


    /// <summary>
    /// Asigna las imagenes correspondientes a los heroer, dependiendo de su elemento.
    /// </summary>
    public void AsignarImagenesASlots()
    {
        // Slot sprite keys are the hero name followed by "0" or "1". Both images in a slot get the
        // same sprite through overrideSprite, which is drawn in place of the image's sprite.
        Sprite spriteMagiaSlot0= GraficosController._instanceRef.GetSprite(DatosController._instanceRef._datosDeUsuario._heroeAJugar + "0");
        _imagenesSlot0[0].overrideSprite=spriteMagiaSlot0;
        _imagenesSlot0[1].overrideSprite = spriteMagiaSlot0;

        Sprite spriteMagiaSlot1 = GraficosController._instanceRef.GetSprite(DatosController._instanceRef._datosDeUsuario._heroeAJugar + "1");
        _imagenesSlot1[0].overrideSprite = spriteMagiaSlot1;
        _imagenesSlot1[1].overrideSprite = spriteMagiaSlot1;

        DatosController datosController = DatosController._instanceRef;
        HeroeParametros heroeParametros = datosController.GetParametroDeHeroe();


        // Both slot frames share the hero's element colour; an unlisted element leaves them
        // unchanged.
        switch (heroeParametros._elemento)
        {
            case Constantes.TIPO_ELEMENTO.Fuego:
                _marcoSlot0.color = Constantes.COLOR_FUEGO;
                _marcoSlot1.color = Constantes.COLOR_FUEGO;
                break;
            case Constantes.TIPO_ELEMENTO.Tierra:
                _marcoSlot0.color = Constantes.COLOR_TIERRA;
                _marcoSlot1.color = Constantes.COLOR_TIERRA;
                break;
            case Constantes.TIPO_ELEMENTO.Aire:
                _marcoSlot0.color = Constantes.COLOR_AIRE;
                _marcoSlot1.color = Constantes.COLOR_AIRE;
                break;
            case Constantes.TIPO_ELEMENTO.Oscuro:
                _marcoSlot0.color = Constantes.COLOR_OSCURO;
                _marcoSlot1.color = Constantes.COLOR_OSCURO;
                break;
            case Constantes.TIPO_ELEMENTO.Agua:
                _marcoSlot0.color = Constantes.COLOR_AGUA;
                _marcoSlot1.color = Constantes.COLOR_AGUA;
                break;

            default:

                break;
        }



        

    }

    /// <summary>
    /// Actualizar texto de pocion de vida.
    /// </summary>
    public void ActualizarPocionVida()
    {
        // Reference 600 is the same potion TomarPocionVida spends, so after a use this text
        // matches the inventory.
        _tectPocionVida.text = "x" + DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(600)._cantidad;

    }

    /// <summary>
    /// Actualiza el texto de pocion de mana.
    /// </summary>
    public void ActualizarPocionMana()
    {
        // Reference 601 is the potion TomarPocionMana spends.
        _tectPocionMana.text = "x" + DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(601)._cantidad;
    }

    public void TomarPocionVida()
    {

        // A dead player or a full bar refuses the potion with the no-magic sound and returns
        // early, so nothing is consumed and the counter is not refreshed.
        if (_playerController.EstadoActualDeBatalla == PlayerController.ESTADOS_DE_BATALLA.Muerto)
        {
            _gameController._soundController.PlayNoMagia();
            return;
        }

        if(_playerController._userManager.VidaActual>= _playerController._userManager.VidaMaxima)
        {
            _gameController._soundController.PlayNoMagia();
            return;
        }

        Pocion pocion = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(600);



        // An empty stack only plays the refusal sound, but the counter is still refreshed below.
        if (pocion._cantidad > 0)
        {
            // The count is lowered on the inventory's own Pocion object, so the change is visible
            // to every reader of DatosDeUsuario.
            pocion._cantidad -= 1;
            // Healing is a share of maximum life, for example a maximum of 200 and a
            // _porcentajeCuracionVida of 0.25 heal 50.
            float cantidadVidaCurada = UserManager._instance.VidaMaxima * pocion._porcentajeCuracionVida;
            _playerController.ActualizarVida(cantidadVidaCurada);
            FloatingTextController.CreateFloatingTextVida(cantidadVidaCurada, _playerController.transform);

            // PARTiCULAS
            Vector3 posParticula = new Vector3(_playerController._myTransform.position.x, _playerController._myTransform.position.y+1f, _playerController._myTransform.position.z);
            // The particle spawns one unit above the player, rotated -90 degrees about X.
            Instantiate(_partiPocionVida, posParticula, Quaternion.Euler(-90, 0, 0));
          //Parti terminadas.

            UserManager._instance._numeroDePocionVidaUsadas++;

            DatosDeUsuario dataUser = DatosController._instanceRef._datosDeUsuario;


            // User data is saved to storage only once all three tutorial flags are true; before
            // that, the spent potion stays a change in memory only.
            if (dataUser._tutorialNivel1 == true && dataUser._tutorialNivel2 == true && dataUser._tutorialNivel3 == true)
            {
                DatosController._instanceRef.SaveDatosDeUsuario();
            }


            AnaliticasTomarPocion(pocion);



        }
        else
        {
            SoundController._instanceRef.PlayNoMagia();

        }


        // Runs on both the consume path and the empty path, since the early returns above are the
        // only exits that skip it.
        ActualizarPocionVida();
    }


    public void TomarPocionMana()
    {
        if (_playerController.EstadoActualDeBatalla == PlayerController.ESTADOS_DE_BATALLA.Muerto)
        {
            _gameController._soundController.PlayNoMagia();
            return;
        }

        if (_playerController._userManager.ManaActual >= _playerController._userManager.ManaMaxima)
        {
            _gameController._soundController.PlayNoMagia();
            return;
        }

        Pocion pocion = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(601);



        if (pocion._cantidad > 0)
        {
            pocion._cantidad -= 1;

            // For example, a maximum of 120 mana and a _porcentajeCuracionMana of 0.5 restore 60.
            float cantidadManaCurada = UserManager._instance.ManaMaxima * pocion._porcentajeCuracionMana;
            _playerController.ActualizarMana(cantidadManaCurada);
            FloatingTextController.CreateFloatingTextMana(cantidadManaCurada, _playerController.transform);




            // PARTiCULAS
            Vector3 posParticula = new Vector3(_playerController._myTransform.position.x, _playerController._myTransform.position.y+1f, _playerController._myTransform.position.z);
            Instantiate(_partiPocionMana, posParticula, Quaternion.Euler(-90, 0, 0));
            //Parti terminadas.

            DatosDeUsuario dataUser = DatosController._instanceRef._datosDeUsuario;


            // Same save condition as the life potion; here the save happens before the usage
            // counter is increased.
            if (dataUser._tutorialNivel1 == true && dataUser._tutorialNivel2 == true && dataUser._tutorialNivel3 == true)
            {
                DatosController._instanceRef.SaveDatosDeUsuario();
            }


            UserManager._instance._numeroDePocionManaUsadas++;

            AnaliticasTomarPocion(pocion);

        }
        else
        {
            SoundController._instanceRef.PlayNoMagia();

        }

        ActualizarPocionMana();

    }

    /// <summary>
    /// Reports one potion use as a LOSS transaction named "potion-" plus the potion type. The copy
    /// with _cantidad set to 0 is what goes into the product, so the inventory's own potion is not
    /// touched.
    /// </summary>
    void AnaliticasTomarPocion(Pocion pocion)
    {
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._analiticsPack.transactionName = "potion-" + pocion._tipoPocion.ToString();

        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.LOSS.ToString();


        List<Item> virtualItemsIn = new List<Item>();
        Pocion copiaPocion = pocion.Copia();
        copiaPocion._cantidad = 0;
        virtualItemsIn.Add(copiaPocion);
        // The product is built from that single copied item, with 0 and the GRIND currency type.
        DeltaDNA.Product dnaProduct = AnaliticsController.GetProduct(virtualItemsIn, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
        AnaliticsController._instanceRef.UsePotion(dnaProduct);
    }

    /// <summary>
    /// Se utilizara cuando el usuario termine el tutorial de jugabilidad, asi sabremos que puede comenzar a usar.
    /// botones.
    /// </summary>
    /// <param name="boton">Estos numero sifnificaran lo siguiente: 1 es el boton de magia 0. 2 es el boton de magia 1. 3 es el boton de pocion vida, 4 es el boton de pocion mana.</param>
    public void ActivarBotonesGamePlay(int boton)
    {
        // This method only switches buttons on; any number other than 1 to 4 prints a message and
        // changes nothing.
        switch (boton)
        {
            case 1:
                _botonMagia0GO.SetActive(true);
                break;
            case 2:
                _botonMagia1GO.SetActive(true);
                break;
            case 3:
                _botonPocionVidaGO.SetActive(true);
                break;
            case 4:
                _botonPocionManaGO.SetActive(true);
                break;
            default:
                print("boton incorrecto.");
                break;
        }
    }

   

}
