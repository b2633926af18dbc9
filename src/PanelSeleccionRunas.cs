/*
 * Shows a popup listing the inventory runes of one element type, so the player can equip one into
 * a hero's slot or take out the one already there. FactoryCrearPanel instantiates the panel and
 * calls Init, which stores the hero, slot and level limit, notes what the slot holds and builds
 * one button per owned rune. Pressing a button highlights it and shows its details, caching its
 * reference for AsignarRuna. AsignarRuna and QuitarRuna move runes between slot and inventory and
 * send analytics, then Cerrar saves user data, refreshes the source hero sheet and destroys the
 * panel.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PanelSeleccionRunas : MonoBehaviour
{
    public Text _textoTituloSuperior;
    public Text _textoTituloInferior;
    public Text _textoTituloBotonEquipar;
    public Text _textoTituloBotonQuitar;

    public GameObject _botonPrefab;
    public GameObject _content;

    private GameObject _padre;
    private Constantes.TIPO_ELEMENTO _tipoRuna;
    private int _nivelAceptable;
    private HeroeParametros _heroeParametros;
    public GameObject _botonAsignarGO;

    /// <summary>
    /// Slot of the hero being edited; every read and write of the hero's rune goes through this
    /// index.
    /// </summary>
    private int _indiceSlot;
    private Runa _runaPreseleccionada;
    private FichaHeroe _fichaOrigen;

    public Sprite _spriteElementoResaltada;
    public Sprite _spriteElementoNoResaltada;

    public GameObject _perchaInformacion;

    public Text _textoNombreitem;
    public Text _textoDescripcionitem;

    private List<Image> _listaImagenesBackResaltados = new List<Image>();

    /// <summary>
    /// Never read or written by the code shown here.
    /// </summary>
    private int refAuxiliarPrimeraSeleccion;

    /// <summary>
    /// Reference of the last rune shown in the information area; 0 means nothing is selected yet.
    /// AsignarRuna equips whatever this holds.
    /// </summary>
    private int _refRunaCacheada;
    /// <summary>
    /// Reference of the rune the slot held when the panel opened, or 0 if it was empty. AsignarRuna
    /// and QuitarRuna read this instead of the live slot to decide whether a rune must go back to
    /// inventory.
    /// </summary>
    private int _refRunaQueEstabaEnSlot;

    public Button _botonEquipar;
    public Button _botonQuitar;

    public RectTransform _recBackNegro;

    /// <summary>
    /// Creates the panel under padre and initialises it. The position is reset after Instantiate so
    /// it sits centred in the parent's rect.
    /// </summary>
    public static void FactoryCrearPanel(GameObject prefab, GameObject padre, Constantes.TIPO_ELEMENTO tipoRuna, int nivelRunaAceptable, HeroeParametros heroeParametros, int indiceSlot, FichaHeroe fichaOrigen)
    {
        GameObject gameObjectGenerado = Instantiate(prefab, new Vector3(1, 1, 0), Quaternion.identity, padre.GetComponent<RectTransform>());

        //Re-position the object since it's often moved
        gameObjectGenerado.transform.localPosition = new Vector3(0, 0, 0);
        gameObjectGenerado.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);

        gameObjectGenerado.GetComponent<PanelSeleccionRunas>().Init(padre, tipoRuna, nivelRunaAceptable, heroeParametros, indiceSlot, fichaOrigen);
    }

    /// <summary>
    /// Must run before the first button is pressed, since the button list and the Quitar/Equipar
    /// states are set up here.
    /// </summary>
    public void Init(GameObject padre, Constantes.TIPO_ELEMENTO tipoRuna, int nivelRunaAceptable, HeroeParametros heroeParametros, int indiceSlot, FichaHeroe fichaOrigen)
    {
        UIController._instanceRef.AjustarSizeDePanelesSuperiores(_recBackNegro);

        _padre = padre;
        _tipoRuna = tipoRuna;
        _nivelAceptable = nivelRunaAceptable;
        _heroeParametros = heroeParametros;
        _indiceSlot = indiceSlot;
        _fichaOrigen = fichaOrigen;
        _refRunaCacheada = 0;
        // Quitar starts disabled and is only enabled below if the slot already holds a rune.
        _botonQuitar.interactable = false;

        _refRunaQueEstabaEnSlot = 0;
        if (_heroeParametros.GetRunaSlot(_indiceSlot) != null)
        {
            _refRunaQueEstabaEnSlot = _heroeParametros.GetRunaSlot(_indiceSlot)._referencia;
            _botonQuitar.interactable = true;
        }

        // Equipar stays disabled until ActualizarInformacion is given a non-zero reference, so
        // AsignarRuna can't run with nothing chosen.
        _botonEquipar.interactable = false;

        RellenarBotones();

        // Short scale punch over 0.4 seconds as the panel opens.
        base.transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, 0.4f, 1, 1f);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Titles come from the localisation table read by CSVReader, looked up by key.
        _textoTituloSuperior.text = CSVReader._localizacion[("POP_ADDRUNAS_TITULO_SUPERIOR")];
        _textoTituloInferior.text = CSVReader._localizacion[("POP_ADDRUNAS_TITULO_INFERIOR")];
        _textoTituloBotonEquipar.text = CSVReader._localizacion[("POP_ADDRUNAS_BOTON_EQUIPAR")];
        _textoTituloBotonQuitar.text = CSVReader._localizacion[("POP_ADDRUNAS_BOTON_QUITAR")];
    }

    /// <summary>
    /// Final step after any equip or unequip: saves the changed user data and refreshes the hero
    /// sheet that opened the panel, so the new slot state is visible.
    /// </summary>
    public void Cerrar()
    {
        DatosController._instanceRef.SaveDatosDeUsuario();
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        _fichaOrigen.RefrescarPanel();
        Destroy(gameObject);
    }

    /// <summary>
    /// Builds the list from the user's inventory: only runes with a reference above 20 and of this
    /// panel's element type, sorted by reference, and only those with a quantity above zero get a
    /// button.
    /// </summary>
    void RellenarBotones()
    {
        List<Runa> listaRunasInventario = DatosController._instanceRef._datosDeUsuario.Inventario.GetListaRunas();

        List<Runa> listaRunasInventarioDelElemento = new List<Runa>();

        for (int i = 0; i < listaRunasInventario.Count; i++)
        {
            if (listaRunasInventario[i]._referencia > 20 && listaRunasInventario[i]._tipoDeRuna == _tipoRuna)
            {
                listaRunasInventarioDelElemento.Add(listaRunasInventario[i]);
            }
        }

        List<Runa> listaRunasInventarioOrdenadaPorRef = listaRunasInventarioDelElemento.OrderBy(o => o._referencia).ToList();

        foreach (Runa runa in listaRunasInventarioOrdenadaPorRef)
        {
            if (runa._cantidadEnInventario > 0)
            {
                // Each button prefab is expected to have child 0 as the highlight background,
                // child 1 as the holder for the rune visual and child 2 as the quantity text.
                GameObject boton = Instantiate(_botonPrefab, new Vector3(0, 0, 0), Quaternion.identity, _content.transform);

                //Re-position the object since it's often moved
                boton.transform.localPosition = new Vector3(0, 0, 0);
                boton.transform.localPosition = new Vector3(1, 0, 0);

                //Actualizamos número de cantidad
                boton.transform.GetChild(2).GetComponent<Text>().text = runa._cantidadEnInventario.ToString();

                //Asignamos la referencia del item en la GO
                boton.name = runa._referencia.ToString();

                RunaConstructor.FactoryCrearRuna(boton.transform.GetChild(1).gameObject, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);

                _listaImagenesBackResaltados.Add(boton.transform.GetChild(0).gameObject.GetComponent<Image>());
            }
        }

        // Called with the 0 set in Init, so the information area starts with empty texts.
        ActualizarInformacion(_refRunaCacheada);
        // The template button is destroyed once every copy has been made.
        Destroy(_botonPrefab);
    }

    /// <summary>
    /// Click handler for a rune button. Highlights are matched by the instance ID of each button's
    /// child 0 image, so exactly one background gets the highlighted sprite and all others are
    /// reset.
    /// </summary>
    public void AccionDeBoton(GameObject boton)
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        //Resaltamos el fondo del botón pulsado
        foreach (Image imagenBoton in _listaImagenesBackResaltados)
        {
            if (imagenBoton.GetInstanceID() == boton.transform.GetChild(0).gameObject.GetComponent<Image>().GetInstanceID())
            {
                imagenBoton.sprite = _spriteElementoResaltada;
            }
            else
            {
                imagenBoton.sprite = _spriteElementoNoResaltada;
            }

        }

        ActualizarInformacion(Constantes.StringAInt(boton.name));

    }

    /// <summary>
    /// Refreshes the detail area for a rune reference. Old visuals are destroyed first; Unity
    /// defers Destroy to the end of the frame, so removing children while iterating the transform
    /// is fine.
    /// </summary>
    private void ActualizarInformacion(int referencia)
    {
        if (_perchaInformacion.transform.childCount > 0)
        {
            foreach (Transform child in _perchaInformacion.transform)
            {
                Destroy(child.gameObject);
            }
        }

        // Reference 0 clears the texts and leaves _refRunaCacheada and the Equipar button as they
        // were.
        if (referencia != 0)
        {
            Item itemElegido = DatosController._instanceRef._datosDeUsuario.Inventario.GetItemConReferencia(referencia);
            // The reference comes from the rune list, so the inventory item is cast straight to
            // Runa.
            Runa runa = (Runa)itemElegido;

            RunaConstructor.FactoryCrearRuna(_perchaInformacion, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);

            _textoNombreitem.text = itemElegido._nombre();
            _textoDescripcionitem.text = itemElegido._descripcion();

            _refRunaCacheada = referencia;

            _botonEquipar.interactable = true;
        }
        else
        {
            _textoNombreitem.text = string.Empty;
            _textoDescripcionitem.text = string.Empty;
        }

    }

    /// <summary>
    /// Equips the cached rune after two level checks, each of which shows a floating message and
    /// returns without changing anything.
    /// </summary>
    public void AsignarRuna()
    {
        Item itemElegido = DatosController._instanceRef._datosDeUsuario.Inventario.GetItemConReferencia(_refRunaCacheada);

        Runa runa = (Runa)itemElegido;

        //si el nivel de la runa a asignar es superior al nivel de fusión del heroe
        if (runa._nivelDeRuna - 1 > _heroeParametros._fusion)
        {
            string textoFloatante = CSVReader._localizacion[("TEXTO_FLOATANTE_UP_NIVEL_FUSION_PART_1")] + " " + (runa._nivelDeRuna - 1).ToString() + " " + CSVReader._localizacion[("TEXTO_FLOATANTE_UP_NIVEL_FUSION_PART_2")];

            FloatingTextController.CreateFloatingTextGenerico(textoFloatante, this.gameObject.transform);
            SoundController._instanceRef.PlayBotonUICerrarPanel();

            return;
        }

        // _nivelAceptable comes from the caller; the message shows the hero level that Constantes
        // maps to this rune level.
        if (runa._nivelDeRuna > _nivelAceptable)
        {
            int nivelHeroeNecesario = Constantes.GetNivelDeHeroeSegunNivelDeRuna(runa._nivelDeRuna);
            string textoFloatante = CSVReader._localizacion[("TEXTO_FLOATANTE_ADD_RUNA_DESAC_PART_1")] + " " + nivelHeroeNecesario.ToString() + " " + CSVReader._localizacion[("TEXTO_FLOATANTE_ADD_RUNA_DESAC_PART_2")];

            FloatingTextController.CreateFloatingTextGenerico(textoFloatante, this.gameObject.transform);
            SoundController._instanceRef.PlayBotonUICerrarPanel();

            return;
        }

        //Si había una runa la devolvemos
        if (_refRunaQueEstabaEnSlot >= 1)
        {
            Runa runaDevuelta = _heroeParametros.GetRunaSlot(_indiceSlot);

            DatosController._instanceRef.AddRunaDeInventarioYCantidad(runaDevuelta, 1);
            _heroeParametros.SetRunaSlot(_indiceSlot, null);
        }

        _heroeParametros.SetRunaSlot(_indiceSlot, runa);
        DatosController._instanceRef.BorrarRunaDeInventario(runa, 1);
        AnaliticasEquiparRuna(_refRunaCacheada);
        Cerrar();
    }

    /// <summary>
    /// Unequips the rune that was in the slot when the panel opened; if the slot was empty it does
    /// nothing and the panel stays open.
    /// </summary>
    public void QuitarRuna()
    {
        //Si había una runa la devolvemos
        if (_refRunaQueEstabaEnSlot >= 1)
        {
            Runa runaDevuelta = _heroeParametros.GetRunaSlot(_indiceSlot);

            DatosController._instanceRef.AddRunaDeInventarioYCantidad(runaDevuelta, 1);
            _heroeParametros.SetRunaSlot(_indiceSlot, null);
            AnaliticasDesequiparRuna(runaDevuelta._referencia);
            Cerrar();
        }
    }
    /// <summary>
    /// Sends the equip event. The rune is taken as a copy from the general item dictionary with
    /// quantity forced to 1, so the user's inventory item is not changed.
    /// </summary>
    void AnaliticasEquiparRuna(int refDeRunaEquipada)
    {
        //Cogemos la runa de la lista de datos generales
        Item itemElegido = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(refDeRunaEquipada);

        //Ajustamos cantidad a 1
        itemElegido._SetCantidad(1);

        Runa runa = (Runa)itemElegido;
        // These fields sit on the shared static analytics pack and must be filled before the event
        // is sent.
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.hero.ToString();
        AnaliticsController._analiticsPack.heroUpgradeAscensionLevel = _heroeParametros._ascension;
        AnaliticsController._analiticsPack.heroUpgradeLevel = _heroeParametros._nivelHeroe;
        AnaliticsController._analiticsPack.heroUpgradeName = _heroeParametros._nombre;
        AnaliticsController._analiticsPack.heroUpgradeStars = _heroeParametros._fusion;
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.OTHER.ToString();
        AnaliticsController._analiticsPack.transactionName = _heroeParametros._nombre;

        // Wraps the single item in a DeltaDNA product, passing 0 and the GRIND currency type.
        DeltaDNA.Product producto = AnaliticsController.GetProduct(new List<Item>() { itemElegido }, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
        AnaliticsController._instanceRef.HeroEquipRune(producto);
    }

    /// <summary>
    /// Same steps as AnaliticasEquiparRuna, but reports the unequip event for the rune that was
    /// removed.
    /// </summary>
    void AnaliticasDesequiparRuna(int refDeRunaDesequipada)
    {
        //Cogemos la runa de la lista de datos generales
        Item itemElegido = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(refDeRunaDesequipada);

        //Ajustamos cantidad a 1
        itemElegido._SetCantidad(1);

        Runa runa = (Runa)itemElegido;
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.hero.ToString();
        AnaliticsController._analiticsPack.heroUpgradeAscensionLevel = _heroeParametros._ascension;
        AnaliticsController._analiticsPack.heroUpgradeLevel = _heroeParametros._nivelHeroe;
        AnaliticsController._analiticsPack.heroUpgradeName = _heroeParametros._nombre;
        AnaliticsController._analiticsPack.heroUpgradeStars = _heroeParametros._fusion;
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.OTHER.ToString();
        AnaliticsController._analiticsPack.transactionName = _heroeParametros._nombre;

        DeltaDNA.Product producto = AnaliticsController.GetProduct(new List<Item>() { itemElegido }, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
        AnaliticsController._instanceRef.heroUnequipRune(producto);
    }
}
