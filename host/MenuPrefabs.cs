// The prefabs the menu code instantiates: panels, button/cell templates and the Resources paths it loads.
// Only the children and references that the panel code reads are built; the rest are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static MenuScene;

/// <summary>
/// Registers the menu's panel and cell templates in the shared Prefabs table under keys prefixed
/// "MenuPrincipal/", plus a few Resources paths. Register has to run before the first Get, because
/// Prefabs.Get returns null for a key the table does not yet hold.
/// </summary>
public static class MenuPrefabs
{
    /// The template of a menu panel or cell, built once.
    public static GameObject Get(string nombre) { return Prefabs.Get("MenuPrincipal/" + nombre); }

    /// <summary>
    /// Only the builder is stored. It runs on the first Prefabs.Get of that key and the result is
    /// cached, so a builder may call Get for a template registered later in Register:
    /// PanelSeleccionNivel asks for PanelPrenivelInfo before that one is added.
    /// </summary>
    static void Add(string nombre, Action<GameObject> build) { Prefabs.Add("MenuPrincipal/" + nombre, () => Ui(nombre, build)); }
    /// <summary>
    /// Adds the RectTransform to the root before the panel's own callback runs, so every child the
    /// callback parents under g hangs off a UI root.
    /// </summary>
    static GameObject Ui(string nombre, Action<GameObject> build) { return Prefab.Create(nombre, g => { g.AddComponent<RectTransform>(); build(g); }); }

    /// <summary>
    /// Only fills the table and builds no template here, so the order of the Add calls below
    /// carries no dependency between them.
    /// </summary>
    public static void Register()
    {
        // Resources paths.
        Prefabs.Add("Prefabs/Runa", () => Ui("Runa", g => g.AddComponent<RunaConstructor>()));
        Prefabs.Add("Prefabs/PopupTextoGenerico", () => Ui("PopupTextoGenerico", g => g.AddComponent<FloatingTextGenerico>()));
        // The heroes' menu models carry their name in a Text, so the screen shows which one stands there.
        foreach (string h in Heroes)
            for (int a = 0; a < 3; a++)
            {
                // The builder runs later, on first Get, so it captures this per-hero copy, and
                // each path keeps its own hero name.
                string heroe = h;
                // Six heroes times a = 0, 1, 2 gives eighteen paths, e.g.
                // "Prefabs/HeroesMenu/Helset/2/Player". All three paths of one hero build the same
                // model, a "modelo" Text holding the hero's name. These skip Ui, so no
                // RectTransform is added to their root here.
                Prefabs.Add("Prefabs/HeroesMenu/" + h + "/" + a + "/Player", () => Prefab.Create("Player", g => Txt("modelo", g.transform, heroe)));
            }

        Add("FichaHeroe", FichaHeroe);
        Add("PanelSeleccionRunas", g =>
        {
            var p = g.AddComponent<PanelSeleccionRunas>();
            p._content = Go("content", g.transform);
            // The cell template sits inside content and passes itself as the argument of
            // AccionDeBoton, so the handler receives the pressed cell.
            p._botonPrefab = Celda("botonRuna", p._content.transform, typeof(Text));
            Boton(p._botonPrefab, p, "AccionDeBoton", p._botonPrefab);
            // Go adds only the Image; Boton adds the Button because none is there yet.
            p._botonEquipar = Boton(Go("botonEquipar", g.transform, typeof(Image)), p, "AsignarRuna");
        });
        Add("PopTomosExperiencia", g =>
        {
            var p = g.AddComponent<PopTomosExperiencia>();
            // Three buttons: Button0 calls AccionBoton0, Button1 calls AccionBoton1, Button2 calls
            // AccionBoton2.
            for (int i = 0; i < 3; i++) Boton(Go("Button" + i, g.transform, typeof(Image)), p, "AccionBoton" + i);
            Boton(Go("cerrarPanelTomosExp", g.transform, typeof(Image)), p, "Cerrar");
        });
        Add("PanelInventario", g =>
        {
            var p = g.AddComponent<PanelInventario>();
            p._padreDeBotones = Go("botones", g.transform);
            // Same cell shape as the rune list, with a Text as child 2 "info", wired to pass
            // itself to AccionDeBoton.
            p._botonPrefab = Celda("botonItem", p._padreDeBotones.transform, typeof(Text));
            Boton(p._botonPrefab, p, "AccionDeBoton", p._botonPrefab);
            p._perchaInformacion = Go("perchaInformacion", g.transform);
            Img("imagen", p._perchaInformacion.transform);
        });
        Add("PanelCreacionRunas", PanelCreacionRunas);
        Add("PanelMisiones", g =>
        {
            var p = g.AddComponent<PanelMisiones>();
            // Four common slots whose object and button numbers are offset by one. For example, i
            // = 0 builds "mision0" with button "boMiRec1", and i = 3 builds "mision3" with
            // "boMiRec4".
            p._slotsComunes = Enumerable.Range(0, 4).Select(i => MisionSlot("mision" + i, g.transform, "boMiRec" + (i + 1))).ToArray();
            p._slotMisionEspecial = MisionSlot("misionEspecial", g.transform, "boMiRecEspecial");
            Boton(Go("cerrar", g.transform, typeof(Image)), p, "Cerrar");
        });
        Add("ParticulasGuiadas", g => g.AddComponent<ParticulasGuiadas>());
        Add("PanelSeleccionNivel", g =>
        {
            var p = g.AddComponent<PanelSeleccionNivel>();
            p._content = Go("content", g.transform);
            // The level button template is built inside content. Go adds both Image and Button,
            // and Boton is not called, so this template gets no BotonEscena.
            GameObject b = Go("botonNivel", p._content.transform, typeof(Image), typeof(Button));
            var n = b.AddComponent<BotonNivel>();
            n._estrellas = Enumerable.Range(0, 3).Select(i => Img("estrella" + i, b.transform)).ToArray();
            n._imagenCandado = Img("candado", b.transform);
            Txt("textoCandado", n._imagenCandado.transform, "candado");
            // Resolved through Get, so every BotonNivel shares the single cached PanelPrenivelInfo
            // template.
            n._panelPreInfoPrefab = Get("PanelPrenivelInfo");
            p._prefabBoton = b;
        });
        Add("PanelPrenivelInfo", g =>
        {
            var p = g.AddComponent<PanelPrenivelInfo>();
            // The cast holds because Go creates every object with a RectTransform.
            p._rectPanelEnemigos = (RectTransform)Go("enemigos", g.transform).transform;
            p._celdaEnemigos = Celda("celdaEnemigo", p._rectPanelEnemigos, typeof(Image));
            p._rectPanelObjetos = (RectTransform)Go("objetos", g.transform).transform;
            p._celdaObjetos = Celda("celdaObjeto", p._rectPanelObjetos, typeof(Image));
            // One RectTransform serves as both the heroes panel and its scroll content.
            p._rectPanelHEROES = p._scrollTransformContentHEROES = (RectTransform)Go("heroes", g.transform).transform;
            p._celdaHEROES = Celda("celdaHeroe", p._rectPanelHEROES, typeof(Image));
            // Child 2 of a Celda is "info". "elemento" is put under it, and its parent is info
            // again, so "tick" becomes a sibling: celdaHeroe/info/elemento and
            // celdaHeroe/info/tick.
            Img("tick", Img("elemento", p._celdaHEROES.transform.GetChild(2)).transform.parent);
        });
        Add("PanelConfirmacionCompra", g => g.AddComponent<PanelConfirmacionCompra>());
        Add("PanelPremio", g =>
        {
            var p = g.AddComponent<PanelPremio>();
            p._perchaPadreGO = Go("percha", g.transform);
            Img("back", p._perchaPadreGO.transform);
            Img("perchaOImagen", p._perchaPadreGO.transform);
            Boton(Go("BotonOkPanelPremio", g.transform, typeof(Image)), p, "SiguientePremioDeLaLista");
        });
        Add("PanelElementos", g => g.AddComponent<PanelElementos>());
        Add("PanelPremioSoloCuadro", g =>
        {
            var p = g.AddComponent<PanelPremioSoloCuadro>();
            p._perchaPadreGO = Go("percha", g.transform);
            Img("perchaOImagen", p._perchaPadreGO.transform);
        });
        // TiendaCelda takes the button count, then the sub-cell count. This one has a single
        // "boton0" with three sub-cells; the next two give three and six buttons with one sub-cell
        // each.
        Add("Celda0x3", g => TiendaCelda(g, 1, 3));
        Add("Celda1x3", g => TiendaCelda(g, 3, 1));
        Add("Celda1x6", g => TiendaCelda(g, 6, 1));

        // The tutorials' speech bubble (its one Button is the "next" button) and the two pointing hands.
        Add("TutorialUI", g =>
        {
            var t = g.AddComponent<TutorialUI>();
            t._bocadillo = Go("bocadillo", g.transform, typeof(Image));
            // Boton without a target adds the Button and a BotonEscena with no method. The value
            // returned is the bubble's own Button.
            t._botonBocadillo = Boton(t._bocadillo);
            t._textoDeBocadillo = Txt("texto", t._bocadillo.transform);
        });
        Add("ManoTutorialUI", g => g.AddComponent<ManoTutorialUI>());
        Add("ManoTutorialUIV2", g =>
        {
            var m = g.AddComponent<ManoTutorialUIV2>();
            m._imagenMano = Img("mano", g.transform);
            // The hand object and its image are the same GameObject.
            m._mano = m._imagenMano.gameObject;
        });
    }

    // A list cell: child 0 background Image, child 1 picture holder (Image), child 2 of the given kind.
    static GameObject Celda(string nombre, Transform padre, Type tercero)
    {
        // Children are created in a fixed order so that their indexes match the layout above. The
        // PanelPrenivelInfo builder reaches "info" through GetChild(2).
        GameObject c = Go(nombre, padre, typeof(Image), typeof(Button));
        Img("fondo", c.transform);
        Img("imagen", c.transform);
        Go("info", c.transform, tercero);
        return c;
    }

    // Hero sheet: five rune slots (0 background, 1 rune holder, 2 bordered button, 3 "+"), tabs, stars.
    static void FichaHeroe(GameObject g)
    {
        var f = g.AddComponent<FichaHeroe>();
        GameObject runas = Go("runas", g.transform);
        // Each border button passes its slot object s as the argument, so CrearPanelAddRunas can
        // tell runaCont0 from runaCont4.
        f._botonesRunas = Enumerable.Range(0, 5).Select(i =>
        {
            GameObject s = Go("runaCont" + i, runas.transform);
            Img("fondo", s.transform);
            Go("percha", s.transform);
            Boton(Go("borde", s.transform, typeof(Image)), f, "CrearPanelAddRunas", s);
            Img("mas", s.transform);
            return s;
        }).ToArray();
        Boton(Go("cerrar", g.transform, typeof(Image)), f, "Cerrar");
        f._botonSubirSkill0 = Boton(Go("magia0Subir", g.transform, typeof(Image)), f, "SubirNivelSkill0");
        f._botonTomos = Boton(Go("ButtonAbrirPanelTomosExp", g.transform, typeof(Image)), f, "AbrirPopTomosExperiencia");
        // The three tabs, two skill images and five fusion stars are kept as arrays. The five
        // ascension stars exist only as children of their container and are reached through it.
        f._imagenesDeTabs = Enumerable.Range(0, 3).Select(i => Img("tab" + i, g.transform)).ToArray();
        f._imagenesSkills = Enumerable.Range(0, 2).Select(i => Img("skill" + i, g.transform)).ToArray();
        f._estrellasImagenes = Enumerable.Range(0, 5).Select(i => Img("estrellaFusion" + i, g.transform)).ToArray();
        f._contenedorDeEstrellas = Go("estrellasAscension", g.transform);
        for (int i = 0; i < 5; i++) Img("estrella" + i, f._contenedorDeEstrellas.transform);
        // Both sub-panels come from the cache and are built on this first Get if they have not
        // been built yet.
        f._panelAddRunasPrefab = Get("PanelSeleccionRunas");
        f._popTomosExperienciaPrefab = Get("PopTomosExperiencia");
    }

    // Crafting: element tabs named by the element's int value, a row template, three timed slots.
    static void PanelCreacionRunas(GameObject g)
    {
        var p = g.AddComponent<PanelCreacionRunas>();
        GameObject tabs = Go("elementos", g.transform);
        // Tab names are the enum's int values. The array index follows this listing, Fuego first
        // and Oscuro last, not the enum's own order.
        p._imagenesElementosBack = new[] { Constantes.TIPO_ELEMENTO.Fuego, Constantes.TIPO_ELEMENTO.Agua, Constantes.TIPO_ELEMENTO.Aire,
            Constantes.TIPO_ELEMENTO.Tierra, Constantes.TIPO_ELEMENTO.Oscuro }.Select(e => Img(((int)e).ToString(), tabs.transform)).ToArray();
        p._padreDeContDeRunas = Go("filas", g.transform);
        // The row template is parented to the panel itself, not to "filas", and is kept as
        // _contDeRunasPorNivelesPrefab.
        GameObject fila = Go("fila", g.transform, typeof(Image));
        Txt("nivel", Go("etiqueta", fila.transform).transform);
        GameObject boton = Go("botonRuna", fila.transform, typeof(Image));
        // The rune button passes itself to AcctionDeBoton. Its background and holder are added
        // after the wiring.
        Boton(boton, p, "AcctionDeBoton", boton);
        Img("fondo", boton.transform);
        Go("percha", boton.transform);
        p._contDeRunasPorNivelesPrefab = fila;
        // Boton returns the Button, whose object takes a "texto" child reading "Crear".
        Txt("texto", Boton(Go("BotonCrear", g.transform, typeof(Image)), p, "CrearRuna").transform, "Crear");
        Boton(Go("cerrar", g.transform, typeof(Image)), p, "Cerrar");
        GameObject slots = Go("slots", g.transform);
        // Two parallel arrays of three: index i in each one refers to the same slot.
        p._slotsRunasTiempo = new SlotRunaTiempoUI[3];
        p._perchasSlotsRunasTiempo = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Each slot's own object is its button, aimed at the slot component itself, and slot
            // records its index, 0 to 2.
            p._slotsRunasTiempo[i] = Go("slot" + i, slots.transform, typeof(Image)).AddComponent<SlotRunaTiempoUI>();
            SlotRunaTiempoUI s = p._slotsRunasTiempo[i];
            s._boton = Boton(s.gameObject, s, "AccionDeBoton");
            s.slot = i;
            p._perchasSlotsRunasTiempo[i] = Go("percha", s.transform);
            // _rectPercha is the RectTransform of the same holder stored in
            // _perchasSlotsRunasTiempo[i].
            s._rectPercha = (RectTransform)p._perchasSlotsRunasTiempo[i].transform;
            // The countdown lives in the time panel; the gem price and the claim label in the lower panel.
            s._panelTiempo = Go("panelTiempo", s.transform);
            s._textoTiempo = Txt("tiempo", s._panelTiempo.transform);
            s._panelBajo = Go("panelBajo", s.transform);
            s._textoInfo = Txt("info", s._panelBajo.transform);
            s._textCantidadHardCoins = Txt("gemas", s._panelBajo.transform);
            s._imagenGema = Img("gema", s._panelBajo.transform);
            s._textoTermninar = Txt("terminar", s._panelBajo.transform);
        }
    }

    /// <summary>
    /// Builds one mission slot under padre: a named button calling ReclamarPremio on the slot, an
    /// EFXBrilloVertical child, and the particles template. It returns the slot component.
    /// </summary>
    static MisionSlot MisionSlot(string nombre, Transform padre, string boton)
    {
        var m = Go(nombre, padre).AddComponent<MisionSlot>();
        m._boton = Boton(Go(boton, m.transform, typeof(Image)), m, "ReclamarPremio");
        m._efx = Go("efx", m.transform).AddComponent<EFXBrilloVertical>();
        // Every slot gets the one cached ParticulasGuiadas template, since Get builds it only
        // once.
        m._particulasGuiadasGemas = Get("ParticulasGuiadas");
        return m;
    }

    // A shop cell with its buy buttons ("boton0".."botonN"), each with the sub-cells the shop code fills.
    static void TiendaCelda(GameObject g, int botones, int subceldas)
    {
        var c = g.AddComponent<TiendaCelda>();
        c._botonesCompras = Enumerable.Range(0, botones).Select(i =>
        {
            // Go already adds Image and Button, so Boton only adds a BotonEscena aimed at
            // OnPurchaseClicked on this button's own TiendaBotonCompra.
            var b = Go("boton" + i, g.transform, typeof(Image), typeof(Button)).AddComponent<TiendaBotonCompra>();
            b._boton = Boton(b.gameObject, b, "OnPurchaseClicked");
            // Sub-cells are added in triples, so for Celda0x3 the children of boton0 run
            // cantidad0, imagen0, descripcion0, cantidad1, and so on up to descripcion2.
            for (int s = 0; s < subceldas; s++)
            {
                b._textCantidadSubCelda.Add(Txt("cantidad" + s, b.transform));
                b._perchaOImagenSubCelda.Add(Img("imagen" + s, b.transform));
                b._textDescripcionSubCelda.Add(Txt("descripcion" + s, b.transform));
            }
            return b;
        }).ToList();
    }
}
