/*
 * Runs the rune crafting panel. The static factory clones the prefab under a parent and calls
 * Init, which highlights the chosen element tab and builds rows of rune buttons by level. Building
 * the rows selects the first level-1 rune, and each selection stores `_refRunaACrear` and redraws
 * the cost, ingredient and stat details. CrearRuna checks for a free crafting slot, enough coins
 * and enough ingredient runes, then deducts them. It then flies the rune into the first free slot,
 * records that slot's timer, saves and reports analytics. `_instance` points at the last
 * initialised panel until that panel is destroyed.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PanelCreacionRunas : MonoBehaviour
{
    /// <summary>
    /// Set in Init and set to null in OnDestroy. If two panels exist, destroying either one clears
    /// it.
    /// </summary>
    public static PanelCreacionRunas _instance;
    public Text _texTituloSuperor;
    public Text _textBotonCraft;
    #region Factory
    public static void FactoryCrearPanel(GameObject prefab, GameObject padre, Constantes.TIPO_ELEMENTO tipoElemento)
    {
        // The panel is created at an arbitrary world point, then its local and anchored positions
        // are zeroed so it sits centred in the parent's rect. Init runs straight after
        // Instantiate, so it runs before this panel's Start.
        GameObject panel = Instantiate(prefab, new Vector3(1, 1, 0), Quaternion.identity, padre.GetComponent<RectTransform>());
        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        panel.GetComponent<PanelCreacionRunas>().Init(tipoElemento);
    }

    public void Init(Constantes.TIPO_ELEMENTO tipoElemento)
    {
        // Asks UIController to size the dark backdrop before anything is built on top of it.
        UIController._instanceRef.AjustarSizeDePanelesSuperiores(_recBackNegro);
        _instance = this;
        // Runs before `_datosController` is assigned below, which is why RecuperarRunas does its
        // own null check.
        RecuperarRunas(tipoElemento);

        // Each tab's GameObject name is parsed to an int and compared with the enum value, so tab
        // names must be the numeric element values. Only the match gets the highlighted sprite;
        // the other tabs keep the sprite they already had.
        foreach (Image i in _imagenesElementosBack)
        {
            if (Constantes.StringAInt(i.name) == (int)tipoElemento)
            {
                i.sprite = _spriteElementoResaltada;
            }
        }

        _datosController = DatosController._instanceRef;

        // A 0.4 s punch of the scale with one vibration, played as the panel appears.
        transform.DOPunchScale(Constantes.PANEL_PUNCH_ESCALA, .4f, 1);
    }
    private void Start()
    {
        // Kills any tween registered under that id, and the true argument jumps it to its end
        // state first.
        DOTween.Kill("animBotonCraftingMain", true);
        _texTituloSuperor.text = CSVReader._localizacion["POP_CRAFTING_TITULO_SUPERIOR"];
        _textBotonCraft.text = CSVReader._localizacion["POP_CRAFTING_BOTON_CRAFT"];
    }

    /// <summary>
    /// Saves user data before destroying, so anything crafted while the panel was open is
    /// persisted. OnDestroy then clears `_instance`.
    /// </summary>
    public void Cerrar()
    {
        SoundController._instanceRef.PlayBotonUICerrarPanel();
        DatosController._instanceRef.SaveDatosDeUsuario();
        Destroy(gameObject);
    }
    #endregion

    #region Imagenes Elementos
    /// <summary>
    /// The five element tabs. Their names double as element ids for Init and SeleccionaTipoDeRunas.
    /// </summary>
    public Image[] _imagenesElementosBack = new Image[5];

    /// <summary>
    /// Highlight is decided by comparing Image instance ids, so only a button whose own Image is
    /// one of these tabs gets highlighted. All other tabs are reset to the plain sprite. The rows
    /// are then rebuilt for the element parsed from the button's name.
    /// </summary>
    public void SeleccionaTipoDeRunas(GameObject boton)
    {
        SoundController._instanceRef.PlayBotonUIBasico();
        foreach (Image i in _imagenesElementosBack)
        {
            if (i.GetInstanceID() == boton.GetComponent<Image>().GetInstanceID())
            {
                i.sprite = _spriteElementoResaltada;
            }
            else
            {
                i.sprite = _spriteElementoNoResaltada;
            }
        }

        RecuperarRunas((Constantes.TIPO_ELEMENTO)Constantes.StringAInt(boton.name));

    }
    #endregion

    #region Recuperar Runas
    public GameObject _padreDeContDeRunas;
    public GameObject _contDeRunasPorNivelesPrefab;
    public GameObject _botonDeRunaPrefab;

    /// <summary>
    /// Row objects created by RecuperarRunas, destroyed on every rebuild. Index 0 is always the
    /// level-1 row, which supplies the default selection.
    /// </summary>
    private List<GameObject> _listParaLimpiar = new List<GameObject>();
    /// <summary>
    /// Background images of every rune button in creation order. AcctionDeBoton swaps their sprites
    /// to show the selection.
    /// </summary>
    private List<Image> _listaImagenesBackResaltados = new List<Image>();
    /// <summary>
    /// Reference of the selected rune, parsed from the clicked button's name. CrearRuna and
    /// RefrescarInfo read it.
    /// </summary>
    private int _refRunaACrear;
    public GameObject _perchaInformacionRuna;

    public Text _textoPrecioDeConstruccion;
    public Text _textoObjetosNecesariosParaConstruir;

    public GameObject _perchaDeImagenElementoNecesarioACrear;
    private void RecuperarRunas(Constantes.TIPO_ELEMENTO tipoElemento)
    {
        // Destroy is deferred to the end of the frame, so the old rows vanish after this call even
        // though the list is cleared at once.
        foreach (GameObject go in _listParaLimpiar)
        {
            Destroy(go);
        }
        _listParaLimpiar.Clear();
        _listaImagenesBackResaltados.Clear();

        // The row template is enabled only while it is cloned, so the clones start active. It is
        // disabled again after the loop so the template itself stays hidden.
        _contDeRunasPorNivelesPrefab.SetActive(true);

        if (_datosController == null)
        {
            _datosController = DatosController._instanceRef;
        }
        /// Existen 5 niveles de runas de cada tipo( total 25 runas )

        List<Runa> todasLasRunas = _datosController.GetRunasDeDatosGenerales();
        List<Runa> runasDelTipoRecibido = todasLasRunas.FindAll(x => x._tipoDeRuna == tipoElemento);

        // One bucket per level from 1 to 5. A rune whose level is outside that range is not shown.
        List<Runa>[] listasDeNivelesDelTipoRecibido = new List<Runa>[5];
        listasDeNivelesDelTipoRecibido[0] = runasDelTipoRecibido.FindAll(x => x._nivelDeRuna == 1);
        listasDeNivelesDelTipoRecibido[1] = runasDelTipoRecibido.FindAll(x => x._nivelDeRuna == 2);
        listasDeNivelesDelTipoRecibido[2] = runasDelTipoRecibido.FindAll(x => x._nivelDeRuna == 3);
        listasDeNivelesDelTipoRecibido[3] = runasDelTipoRecibido.FindAll(x => x._nivelDeRuna == 4);
        listasDeNivelesDelTipoRecibido[4] = runasDelTipoRecibido.FindAll(x => x._nivelDeRuna == 5);

        // Exactly five rows are built even when a level has no runes. Even indices are dark and
        // odd ones light, so Lv 1, 3 and 5 are dark and Lv 2 and 4 light.
        for (int contNiveles = 0; contNiveles <= 4; contNiveles++)
        {
            GameObject contFilaDeRunasPrefab = Instantiate(_contDeRunasPorNivelesPrefab, Vector3.zero, Quaternion.identity, _padreDeContDeRunas.GetComponent<RectTransform>());
            contFilaDeRunasPrefab.transform.localPosition = new Vector3(0, 0, 0);

            #region Poner en rojo o gris la fila de runa por niveles
            if (contNiveles % 2 == 0)
            {
                contFilaDeRunasPrefab.GetComponent<Image>().color = Constantes.COLOR_FILA_LISTA_OSCURO;
            }
            else
            {
                contFilaDeRunasPrefab.GetComponent<Image>().color = Constantes.COLOR_FILA_LISTA_CLARO;
            }
            #endregion

            _listParaLimpiar.Add(contFilaDeRunasPrefab);
            Transform trans = contFilaDeRunasPrefab.transform;

            contFilaDeRunasPrefab.name += contNiveles;

            // Child 1 of the row is the button template, and child 0's first child is the level
            // label, for example "Lv 3" for index 2.
            GameObject padreDelBoton = contFilaDeRunasPrefab.transform.GetChild(1).gameObject;
            Text textNivelDelBoton = contFilaDeRunasPrefab.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>();
            textNivelDelBoton.text = "Lv " + (contNiveles + 1);

            foreach (Runa runa in listasDeNivelesDelTipoRecibido[contNiveles])
            {
                // Each clone of the template is added as a new last child of the row.
                GameObject runaPrefab = Instantiate(padreDelBoton, Vector3.zero, Quaternion.identity, trans);
                runaPrefab.transform.localPosition = new Vector3(0, 0, 0);
                // The rune picture is built inside child 1 of the cloned button. The button is
                // named with the rune reference so AcctionDeBoton can parse it back.
                RunaConstructor.FactoryCrearRuna(runaPrefab.transform.GetChild(1).gameObject, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);
                runaPrefab.name = runa._referencia.ToString();
                // Child 0 of each button is the background that shows the highlight.
                _listaImagenesBackResaltados.Add(runaPrefab.transform.GetChild(0).gameObject.GetComponent<Image>());
            }

            // Removed only after all clones are made, because every clone is copied from it.
            Destroy(padreDelBoton);
        }

        _contDeRunasPorNivelesPrefab.SetActive(false);
        // Because Destroy is deferred, the template still sits at index 1 this frame, so index 2
        // of the level-1 row is its first rune button. If that row has no rune and no third child,
        // GetChild throws.
        AcctionDeBoton(_listParaLimpiar[0].transform.GetChild(2).gameObject);
    }

    /// Accion que ocurrira cuando se pulse un boton de runa en el crafting
    public void AcctionDeBoton(GameObject go)
    {
        // Storing the reference before RefrescarInfo is required, since that method reads
        // `_refRunaACrear`.
        SoundController._instanceRef.PlayBotonUIBasico();
        _refRunaACrear = Constantes.StringAInt(go.name);
        RefrescarInfo();
        foreach (Image i in _listaImagenesBackResaltados)
        {
            // Only the background under the clicked button gets the highlighted sprite, and every
            // other listed background gets the plain one.
            if (i.GetInstanceID() == go.transform.GetChild(0).gameObject.GetComponent<Image>().GetInstanceID())
            {
                i.sprite = _spriteRunaResaltada;
            }
            else
            {
                i.sprite = _spriteRunaNoResaltada;
            }
        }
    }

    /// Refresca la información de la runa seleccionada y otros datos
    public void RefrescarInfo()
    {
        // Both holders are filled together on every call, so when the info holder has a child, the
        // ingredient holder is assumed to have one too.
        if (_perchaInformacionRuna.transform.childCount > 0)
        {
            Destroy(_perchaInformacionRuna.transform.GetChild(0).gameObject);
            Destroy(_perchaDeImagenElementoNecesarioACrear.transform.GetChild(0).gameObject);
        }
        /// Cojo la informacion de la runa a la que se apunta
        Runa runaACrear = _datosController.GetCopiaDeRuna(_refRunaACrear);

        /// Cojo la información de la runa con la que se construye
        Runa runaQueSeNecesitaParaConstruir = _datosController.GetCopiaDeRuna(runaACrear._seFabricaAPartirDeReferencia);

        // The stat icon and value come from the target rune, not from the ingredient.
        ActualizarSimboloYValorEstadistica(runaACrear);
        /// Si no tienes el coin suficiente lo pone en rojo
        if (_datosController.GetCoinsInventatio() < runaACrear._precioCoins)
        {
            _textoPrecioDeConstruccion.color = Color.red;
        }
        else
        {
            _textoPrecioDeConstruccion.color = Color.white;
        }

        _textoPrecioDeConstruccion.text = runaACrear._precioCoins.ToString();
        _textoNombreRuna.text = runaACrear._nombre;
        _textoDescripcionRuna.text = runaACrear._descripcion;

        /// Creo la runa necesaria para construir la apuntada
        RunaConstructor.FactoryCrearRuna(_perchaDeImagenElementoNecesarioACrear, runaQueSeNecesitaParaConstruir._tipoDeRuna, runaQueSeNecesitaParaConstruir._clase, runaQueSeNecesitaParaConstruir._nivelDeRuna);
        // The number of ingredient runes the user owns, compared below with the amount the target
        // rune needs.
        int cantidadEnInventario = _datosController._datosDeUsuario._inventario.GetRunaConReferencia(runaQueSeNecesitaParaConstruir._referencia)._cantidadEnInventario;

        /// Creo la runa necesaria de informacion, la que se apunta y obtiene materiales necesarios para poder craft
        RunaConstructor.FactoryCrearRuna(_perchaInformacionRuna, runaACrear._tipoDeRuna, runaACrear._clase, runaACrear._nivelDeRuna);
        // Uses Unity rich text. Owning 2 of a needed 3 shows "2/3" with the 2 in red, while owning
        // 3 or more shows the count in aqua.
        if (cantidadEnInventario >= runaACrear._seFabricaAPartirDeCantidad)
        {
            _textoObjetosNecesariosParaConstruir.text = "<color=aqua>" + cantidadEnInventario.ToString() + "</color>" + "/" + runaACrear._seFabricaAPartirDeCantidad;
        }
        else
        {
            _textoObjetosNecesariosParaConstruir.text = "<color=red>" + cantidadEnInventario.ToString() + "</color>" + "/" + runaACrear._seFabricaAPartirDeCantidad;
        }
    }

    DatosController _datosController;
    #endregion

    #region Boton Crafting
    public Text _textoNombreRuna;
    public Text _textoDescripcionRuna;

    public AudioSource _sonidoInicioCraftRuna;
    public AudioSource _sonidoInsertarRunaSlot;

    public GameObject _particulaSlotPrefab;
    public Button _botonCrafting;

    public Sprite _spriteRunaResaltada;
    public Sprite _spriteRunaNoResaltada;

    public Sprite _spriteElementoResaltada;
    public Sprite _spriteElementoNoResaltada;

    public Image _imagenSimboloEstadistica;
    public Text _textoValorEstadistica;

    public RectTransform _recBackNegro;

    /// <summary>
    /// Returns whether crafting may start and shows a floating text when it may not. A full set of
    /// slots is reported before missing resources, so the user sees only one message.
    /// </summary>
    private bool RefrescarEstadoDeBoton(Runa runa)
    {
        bool puedeCrear = false;

        // The ingredient count is read before the slot check, although it is only used after it.
        int cantidadNecesariaParaCraftAlgunaRunaEnInventario = _datosController._datosDeUsuario._inventario.GetRunaConReferencia(runa._seFabricaAPartirDeReferencia)._cantidadEnInventario;

        bool algunSlotDeCraftingEstaLibre = false;
        // Checks slots 0 to 2 and stops at the first free one. AnimacionRunaASlot searches over
        // `_slotsRunasTiempo.Length` instead.
        for (int i = 0; i <= 2; i++)
        {
            algunSlotDeCraftingEstaLibre = DatosController._instanceRef._datosDeUsuario.GetSlotLibreRunasCrafting(i);
            if (algunSlotDeCraftingEstaLibre)
            {
                break;
            }
        }

        if (!algunSlotDeCraftingEstaLibre)
        {
            string texto = CSVReader._localizacion["TEXTO_FLOATANTE_SLOTS_CRAFTING_LLENOS"];

            FloatingTextController.CreateFloatingTextGenerico(texto, this.gameObject.transform);
            return puedeCrear;
        }

        // This line is reached only when a slot is free. Both the coin and ingredient checks use
        // >=, so owning exactly the price and amount is enough.
        if (_datosController.GetCoinsInventatio() >= runa._precioCoins && cantidadNecesariaParaCraftAlgunaRunaEnInventario >= runa._seFabricaAPartirDeCantidad && algunSlotDeCraftingEstaLibre == true)
        {
            puedeCrear = true;
        }
        else
        {
            puedeCrear = false;
            string texto = CSVReader._localizacion["TEXTO_FLOATANTE_NO_RECURSOS"];

            FloatingTextController.CreateFloatingTextGenerico(texto, this.gameObject.transform);
        }

        return puedeCrear;
    }

    public void CrearRuna()
    {
        /// Cojo la runa a la que se apunta
        Runa runaApuntada = _datosController.GetCopiaDeRuna(_refRunaACrear);

        /// Compruebo si tengo los elementos necesarios para hacerlo
        if (RefrescarEstadoDeBoton(runaApuntada) == false)
        {
            SoundController._instanceRef.PlayBotonUICerrarPanel();
            return;
        }

        /// Gasto las coins necesarias de la runa apuntada
        int precioCreacionRuna = runaApuntada._precioCoins;
        // Coins are taken before the ingredients are removed, and both happen before the save
        // further down.
        _datosController._datosDeUsuario.Coins -= precioCreacionRuna;

        /// Cojo la runa necesaria para crear la runa apuntada
        Runa runaNecesariaParaConstruirLaApuntada = _datosController.GetCopiaDeRuna(runaApuntada._seFabricaAPartirDeReferencia);
        // Removes `_seFabricaAPartirDeCantidad` copies of the ingredient rune from the inventory.
        _datosController.BorrarRunaDeInventario(runaNecesariaParaConstruirLaApuntada, runaApuntada._seFabricaAPartirDeCantidad);

        _sonidoInicioCraftRuna.Play();
        // Picks and reserves the free slot. It must run after the RefrescarEstadoDeBoton check,
        // which guarantees that a slot is free.
        AnimacionRunaASlot(_refRunaACrear);

        // Runs after the inventory and coin changes, so the price colour and the ingredient count
        // show the new totals.
        RefrescarInfo();

        /// Guardo los datos
        DatosController._instanceRef.SaveDatosDeUsuario();


        /// Mando el aviso de empezar el crafteo de esta runa
        /// Preparo las variables refrescando los que corresponde y creando el pack del crafteo
        AnaliticasRunecraftStart(_refRunaACrear);
    }

    /// Animación de la runa del apartado selecciona hasta el slot libre de crafteo y se muestra en el slot de crafteo
    private void AnimacionRunaASlot(int referencia)
    {
        // Falls back to slot 0 if none is free. CrearRuna only calls this method after a free slot
        // has been confirmed.
        int indiceSlotVacio = 0;
        for (int i = 0; i < _slotsRunasTiempo.Length; i++)
        {
            if (DatosController._instanceRef._datosDeUsuario.GetSlotLibreRunasCrafting(i) == true)
            {
                indiceSlotVacio = i;
                break;
            }
        }

        /// Creo la runa que se va a crear en el prefab encargado de hacer las funciones de runa que se ha apuntado
        Runa runaConstruida = _datosController.GetCopiaDeRuna(referencia);
        // The rune is built inside the slot holder, and child 0 is then taken as that new picture,
        // so the holder must otherwise be empty.
        RunaConstructor.FactoryCrearRuna(_perchasSlotsRunasTiempo[indiceSlotVacio], runaConstruida._tipoDeRuna, runaConstruida._clase, runaConstruida._nivelDeRuna);

        GameObject runaEnSlot = _perchasSlotsRunasTiempo[indiceSlotVacio].transform.GetChild(0).gameObject;
        // The picture starts at the info holder's position and jumps in world space to the slot,
        // with power 3 over 0.7 s.
        runaEnSlot.GetComponent<RectTransform>().position = _perchaInformacionRuna.GetComponent<RectTransform>().position;
        Sequence secuencia = runaEnSlot.transform.DOJump(_perchasSlotsRunasTiempo[indiceSlotVacio].transform.position, 3, 0, 0.7f).SetEase(Ease.InFlash);

        // Runs when the jump ends and spawns the particle effect inside the slot holder at local z
        // 5.
        secuencia.AppendCallback(() =>
        {
            Constantes.InstanciarPrefab(_particulaSlotPrefab, new Vector3(0, 0, 5), _perchasSlotsRunasTiempo[indiceSlotVacio]);
        });

        // Fires after the sequence finishes and lets the slot's SlotRunaTiempoUI redraw its timer
        // and button.
        secuencia.OnComplete(() =>
        {
            RefrescarBoton(indiceSlotVacio);
        });

        // The flying picture is destroyed at the end, leaving the redraw to the slot's own UI.
        secuencia.AppendCallback(() =>
        {
            Destroy(_perchasSlotsRunasTiempo[indiceSlotVacio].transform.GetChild(0).gameObject);
        });

        // With no loops set, the sequence has a single step, so the chime plays once when it
        // completes.
        secuencia.OnStepComplete(ReproducirSonidoTintineo);

        // The build time depends only on the rune level.
        int minutosCreandoRuna = Constantes.GetMinutosDeConstruccionDeRuna(runaConstruida._nivelDeRuna);

        // Runs immediately rather than when the animation ends, so a second craft made during the
        // 0.7 s jump already sees this slot as taken.
        DatosController._instanceRef._datosDeUsuario.SetTiempoYRunaSlotsRunasCrafting(indiceSlotVacio, minutosCreandoRuna, referencia);
    }

    /// Refresca el slot pasado por indide para poner el tiempo y dar el OnClick el funcionamiento correcto
    private void RefrescarBoton(int indice)
    {
        _slotsRunasTiempo[indice].Refresco();
    }
    #endregion

    #region SlotsTiempoRuna
    /// <summary>
    /// Indices match `_perchasSlotsRunasTiempo` and the slot indices in the user data.
    /// </summary>
    public SlotRunaTiempoUI[] _slotsRunasTiempo = new SlotRunaTiempoUI[3];
    public GameObject[] _perchasSlotsRunasTiempo = new GameObject[3];
    #endregion

    #region Funciones que se usan en animaciones
    private void ReproducirSonidoTintineo()
    {
        // PlayOneShot lets overlapping chimes play without cutting each other off.
        _sonidoInsertarRunaSlot.PlayOneShot(_sonidoInsertarRunaSlot.clip);
    }
    #endregion

    #region Funciones de escala/estadistica
    /// Actualiza los valores del icono y la simbolo de la estadistica que tiene la runa incluida
    private void ActualizarSimboloYValorEstadistica(Runa runa)
    {
        /// Si el objeto es nulo solo desactiva los valores correspondientes
        if (runa == null)
        {
            // A null rune hides the icon and empties the value text.
            _imagenSimboloEstadistica.enabled = false;
            _textoValorEstadistica.text = string.Empty;
            return;
        }

        string textoValor = string.Empty;
        // The sprite key is built from the enum name, for example CLASE_RUNA.Mana gives
        // "iconoMana".
        string claseDelTextoIcono = "icono" + runa._clase.ToString();
        _imagenSimboloEstadistica.enabled = true;
        _imagenSimboloEstadistica.sprite = GraficosController._instanceRef.GetSprite(claseDelTextoIcono);
        // Each class reads its own stat and suffix. For example, a Mana rune with `_mana` 20 shows
        // "+20 PM". Vida reads the Vida member rather than a field with an underscore.
        switch (runa._clase)
        {
            case Constantes.CLASE_RUNA.Vida:
                {
                    textoValor = "+" + runa.Vida + " PV";
                    break;
                }
            case Constantes.CLASE_RUNA.Mana:
                {
                    textoValor = "+" + runa._mana + " PM";
                    break;
                }
            case Constantes.CLASE_RUNA.DamageFisico:
                {
                    textoValor = "+" + runa._damageFisico + " AD";
                    break;
                }
            case Constantes.CLASE_RUNA.DamageMagico:
                {
                    textoValor = "+" + runa._damageMagico + " AP";
                    break;
                }
            case Constantes.CLASE_RUNA.Damagecritico:
                {
                    textoValor = "+" + runa._damageCritico + " CRI";
                    break;
                }
            case Constantes.CLASE_RUNA.ProbabilidadCritico:
                {
                    textoValor = "+" + runa._probabilidadCritico + " % CRI";
                    break;
                }
            case Constantes.CLASE_RUNA.RoboDeVida:
                {
                    textoValor = "+" + runa._roboDeVida + " LS";
                    break;
                }
            case Constantes.CLASE_RUNA.Bloqueo:
                {
                    textoValor = "+" + runa._bloqueo + " BL";
                    break;
                }
            case Constantes.CLASE_RUNA.Velocidad:
                {
                    textoValor = "+" + runa._velocidad + " SD";
                    break;
                }
            case Constantes.CLASE_RUNA.DefensaFisica:
                {
                    textoValor = "+" + runa._defensaFisica + " DP";
                    break;
                }
            case Constantes.CLASE_RUNA.DefensaMagica:
                {
                    textoValor = "+" + runa._defensaMagica + " DM";
                    break;
                }

            // An unlisted class hides the icon and leaves the value text empty.
            default:
                print("Incorrect intelligence level.");
                _imagenSimboloEstadistica.enabled = false;
                break;
        }

        _textoValorEstadistica.text = textoValor;
    }

    #endregion

    private void OnDestroy()
    {
        _instance = null;
    }

    /// Datos que se tienen que enviar cuando se empieza a crafear una runa
    private void AnaliticasRunecraftStart(int refRunaACrear)
    {
        // The target rune and the ingredient rune have their quantities set to 0 before they are
        // passed to GetProduct.
        Runa runaApuntada = _datosController.GetCopiaDeRuna(refRunaACrear);
        runaApuntada._cantidadEnInventario = 0;
        // The name takes the form "runa-<level>-<type>-<class>", using the enum names.
        AnaliticsController._analiticsPack.transactionName = "runa-" + runaApuntada._nivelDeRuna + "-" + runaApuntada._tipoDeRuna + "-" + runaApuntada._clase;
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.BUY.ToString();
        // The product received is one target rune with a currency amount of 0.
        DeltaDNA.Product productoRecibido = AnaliticsController.GetProduct(new List<Item>() { runaApuntada }, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);

        Runa runaNecesaria = _datosController.GetCopiaDeRuna(runaApuntada._seFabricaAPartirDeReferencia);
        runaNecesaria._cantidadEnInventario = 0;

        List<Item> itemsGastados = new List<Item>();
        // The same ingredient object is added once per unit needed, so a recipe needing 3 yields
        // three entries. The spent product also carries the coin price.
        for (int i = 0; i < runaApuntada._seFabricaAPartirDeCantidad; i++)
        {
            itemsGastados.Add(runaNecesaria);
        }
        DeltaDNA.Product productoGastado = AnaliticsController.GetProduct(itemsGastados, runaApuntada._precioCoins, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
        // Sends the received and spent products as the start of a rune craft.
        AnaliticsController._instanceRef.RunecraftStart(productoRecibido, productoGastado);
    }
}
