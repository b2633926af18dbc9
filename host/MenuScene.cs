// The menu scene "MenuPrincipal": the objects its scripts look up or are wired to. Prefabs: MenuPrefabs.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the MenuPrincipal scene's objects in code and wires them to the menu scripts.
/// RegisterPrefabs must run before Build or ObjetoGameController, because their MenuPrefabs.Get
/// calls return null for unregistered keys.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// This order sets the order of the hero cards, and these names go into the hero model paths
    /// and the sprite names. Tutoriales finds the cards Helset and Eteria by path, so those two
    /// names have to stay.
    /// </summary>
    public static readonly string[] Heroes = { "Helset", "Eteria", "Geris", "Mondo", "Venon", "Teko" };

    /// The "GameController" object every scene holds (the copy gives way to the one kept since the first
    /// scene): DatosController first, SceneManagerCustom, the SoundController child, GameController.
    public static GameController ObjetoGameController()
    {
        // Created at the scene root and given the GameController tag.
        var gc = new GameObject("GameController") { tag = "GameController" };
        gc.AddComponent<DatosController>();
        gc.AddComponent<SceneManagerCustom>();
        var sonido = Go("SoundController", gc.transform).AddComponent<SoundController>();
        // Two AudioClip objects carrying only names are given as the gameplay clips.
        sonido._gameplays = new[] { new AudioClip { name = "gameplay0" }, new AudioClip { name = "gameplay1" } };
        var juego = gc.AddComponent<GameController>();
        LevelPrefabs.Enlazar(juego);
        // These three Gets build their templates on first use, and the cached result is shared
        // with any later caller.
        juego._panelPremioPrefab = MenuPrefabs.Get("PanelPremio");
        juego._panelElementosPrefab = MenuPrefabs.Get("PanelElementos");
        juego._panelConfirmacionCompra = MenuPrefabs.Get("PanelConfirmacionCompra");
        return juego;
    }

    /// <summary>
    /// Objects are created in this order: CSVReader, GameController, GraficosController and
    /// EscenarioDesbloqueo, then the canvas and everything under it.
    /// </summary>
    public static void Build()
    {
        // CSVReader wakes first; DatosController (before GameController) and the SoundController child
        // (before GameController's ReiniciarParametros) follow, in creation order.
        new GameObject("CSVReader").AddComponent<CSVReader>();
        ObjetoGameController();
        // GraficosController receives every sprite name that Sprites lists.
        new GameObject("GraficosController").AddComponent<GraficosController>()._sprites = Sprites();
        var escenario = new GameObject("EscenarioDesbloqueo");
        // The unlock scene object stays at the root, and UIController gets a reference to it.
        escenario.AddComponent<DesbloqueoHeroes>();

        // A null parent leaves the canvas at the scene root. Its tag and its 1080 by 1920 size are
        // set next.
        GameObject canvas = Go("Canvas", null, typeof(Canvas));
        canvas.tag = "CanvasPrincipalMenu";
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080, 1920);
        // UIController sits on the canvas and collects references to the pages, the bar and the
        // prefabs below.
        var ui = canvas.AddComponent<UIController>();
        ui._canvasGroupelCanvas = canvas.AddComponent<CanvasGroup>();
        ui._EscenarioDesbloqueo = escenario;
        ui._panelInventarioPrefab = MenuPrefabs.Get("PanelInventario");
        ui._panelMisionesPrefab = MenuPrefabs.Get("PanelMisiones");
        ui._panelCrearRunasPrefab = MenuPrefabs.Get("PanelCreacionRunas");
        ui._panelPreInfoPrefab = MenuPrefabs.Get("PanelPrenivelInfo");

        // The five-page swipe: page n sits at x = (2 - n) * width inside the content.
        GameObject vista = Go("Paginas", canvas.transform);
        var snap = vista.AddComponent<ScrollSnapRect>();
        GameObject contenido = Go("Contenido", vista.transform);
        // The same Contenido RectTransform is given to the snap component and to UIController.
        snap._contenido = (RectTransform)contenido.transform;
        ui._scroolSnap = snap;
        ui._scrollSnapRecGeneral = vista.GetComponent<ScrollRect>();
        ui._rectTansformScrollPanel = snap._contenido;
        // Page order matters. Indexes 0 (Tienda) to 4 (Invocar) are assumed by the five calls
        // below and match the bar's botones and paginasIr arrays.
        string[] paginas = { "Tienda", "Heroes", "Main", "Campaing", "Invocar" };
        ui._panelesPrincipales = paginas.Select(p => Go(p, contenido.transform)).ToArray();
        ui._rectTransDePaneles = ui._panelesPrincipales.Select(p => (RectTransform)p.transform).ToArray();
        // Every page gets the full canvas size, 1080 by 1920.
        foreach (RectTransform r in ui._rectTransDePaneles) r.sizeDelta = new Vector2(1080, 1920);
        Tienda(ui._panelesPrincipales[0]);
        HeroesPagina(ui._panelesPrincipales[1]);
        Main(ui._panelesPrincipales[2], ui);
        Campaña(ui._panelesPrincipales[3]);
        Invocar(ui._panelesPrincipales[4]);

        // The bottom bar: five shortcut buttons with their notification badges, separators, highlight.
        GameObject barra = Go("BarraInferior", canvas.transform);
        ui._rectPanelDirecto = (RectTransform)barra.transform;
        ui._rectPanelDirecto.sizeDelta = new Vector2(1080, 200);
        string[] botones = { "BotonTienda", "BotonHeroes", "BotonMain", "BotonCampaing", "BotonInvocar" };
        string[] paginasIr = { "IrAShop", "IrAHeroes", "IrAMain", "IrACampain", "IrARegalos" };
        // botones[i] is wired to paginasIr[i] on UIController; for example, index 4, BotonInvocar,
        // calls IrARegalos. Each bar button then holds Image, Button, BotonEscena and
        // BotonAnimacion.
        ui._botonAnimScrips = botones.Select((b, i) => Boton(Go(b, barra.transform, typeof(Image)), ui, paginasIr[i]).gameObject.AddComponent<BotonAnimacion>()).ToArray();
        // Indexes match _botonAnimScrips. Tutoriales reads indexes 0 to 4 as shop, heroes, main,
        // campaign and gatcha.
        ui._botonesDeAccesosDirectos = ui._botonAnimScrips.Select(b => b.GetComponent<Button>()).ToArray();
        // Four separators fill the gaps between the five buttons.
        ui._separadoresAnim = Enumerable.Range(0, 4).Select(i => Go("Separador" + i, barra.transform).AddComponent<BotonAnimacion>()).ToArray();
        ui._backBotonAnimacion = Go("Resaltado", barra.transform).AddComponent<BotonAnimacion>();
        var notif = barra.AddComponent<Notificaciones>();
        // A badge is a Text reading "!" placed as a child of bar button i, returned as its
        // GameObject.
        Func<int, string, GameObject> badge = (i, n) => Txt(n, ui._botonAnimScrips[i].transform, "!").gameObject;
        notif._imaShop = badge(0, "notificacionTienda");
        notif._imaHero = badge(1, "notificacionHeroes");
        notif._imaMain = badge(2, "notificacionMain");
        notif._imaCampaing = badge(3, "notificacionCampaing");
        notif._imaSummon = badge(4, "notificacionInvocar");
        // Three more badges share button 2, so BotonMain ends up with four "!" children: main,
        // gift, crafting and missions.
        notif._imaReward = badge(2, "notificacionRegalo");
        notif._imaArtesania = badge(2, "notificacionCrafting");
        notif._imaMisiones = badge(2, "notificacionMisiones");
        Go("ImagenGemasUI", canvas.transform, typeof(Image));

        // Tutoriales runs last because it finds buttons by path under the canvas. transform.Find
        // returns null for a missing path, and the GetComponent call would then throw.
        Depuracion(canvas.transform);
        Tutoriales(canvas, ui);
    }

    /// <summary>
    /// Only forwards to MenuPrefabs.Register.
    /// </summary>
    public static void RegisterPrefabs()
    {
        MenuPrefabs.Register();
    }

    static void Tienda(GameObject pagina)
    {
        var tienda = pagina.AddComponent<PanelTienda>();
        // Cells are laid out in Celdas. The three shop cell templates differ in their button and
        // sub-cell counts.
        tienda._rectContent = (RectTransform)Go("Celdas", pagina.transform).transform;
        tienda._CeldaTipo_0x3_Prefab = MenuPrefabs.Get("Celda0x3");
        tienda._CeldaTipo_1x3_Prefab = MenuPrefabs.Get("Celda1x3");
        tienda._CeldaTipo_1x6_Prefab = MenuPrefabs.Get("Celda1x6");
    }

    // One card per hero, named after the hero (the key every script uses).
    static void HeroesPagina(GameObject pagina)
    {
        pagina.AddComponent<PanelHeroes>();
        foreach (string h in Heroes)
        {
            // The card's object name is the hero name, so Helset's card lives at
            // Paginas/Contenido/Heroes/Helset.
            var b = Go(h, pagina.transform, typeof(Image)).AddComponent<BotonHeroe>();
            // Boton with no target adds the Button and a BotonEscena with no method, and the
            // Button is kept on the card.
            b._boton = Boton(b.gameObject);
            // Every card shares the single cached FichaHeroe template.
            b._fichaHeroePrefab = MenuPrefabs.Get("FichaHeroe");
            // Five star images per card, estrella0 to estrella4.
            b._imgEstrellas = Enumerable.Range(0, 5).Select(i => Go("estrella" + i, b.transform, typeof(Image)).GetComponent<Image>()).ToArray();
        }
    }

    static void Main(GameObject pagina, UIController ui)
    {
        var main = pagina.AddComponent<PanelMain>();
        // Three stage templates, one per name, made through Prefab.Create with no build step.
        main._modeloFuegoPrefab = Prefab.Create("EscenarioFuego", null);
        main._modeloTierraPrefab = Prefab.Create("EscenarioTierra", null);
        main._modeloOscuroPrefab = Prefab.Create("EscenarioOscuro", null);
        // All four buttons call methods on UIController. Only crafting and gift are stored here;
        // play and missions are found by path later in Tutoriales.
        main._botonCrafting = Boton(Go("botonCrafting", pagina.transform, typeof(Image)), ui, "CrearPanelFabricaRunas");
        Boton(Go("botonPlay", pagina.transform, typeof(Image)), ui, "IrANivelSiguiente");
        Boton(Go("botonMisiones", pagina.transform, typeof(Image)), ui, "CrearPanelMisiones");
        ui._botonRegalo = Boton(Go("botonRegalo", pagina.transform, typeof(Image)), ui, "PulsarBotonRegaloEnMain");
    }

    // The summon page: its two summon buttons and the draw tables that the scene's assets hold.
    static void Invocar(GameObject pagina)
    {
        var sorteo = pagina.AddComponent<PanelSorteo>();
        // The draw component sits on the same page object as the panel.
        sorteo._rdsSorteo = pagina.AddComponent<RDSSorteo>();
        // Each table is read from the Resources text asset "Sorteos/<name>" and parsed with
        // JsonUtility. Resources.Load returns null for a missing asset, so a missing file makes
        // .text throw.
        Func<string, RDSScriptableTable> tabla = n => JsonUtility.FromJson<RDSScriptableTable>(Resources.Load<TextAsset>("Sorteos/" + n).text);
        sorteo._rdsSorteo._sorteo0 = tabla("sorteo0");
        sorteo._rdsSorteo._sorteo1 = tabla("sorteo1");
        sorteo._rdsSorteo._sorteo2 = tabla("sorteo2");
        sorteo._panelCargaVideoPrefab = LevelPrefabs.Get("PanelCargaDeVideo");
        // The free and video draws call SorteoGratis and SorteoVideo on the panel.
        Boton(Go("gatcha0", pagina.transform, typeof(Image)), sorteo, "SorteoGratis");
        Boton(Go("gatchaVideo", pagina.transform, typeof(Image)), sorteo, "SorteoVideo");
    }

    // The menu tutorials, one object each; each one's Awake destroys it when the profile says it is not due.
    static void Tutoriales(GameObject canvas, UIController ui)
    {
        // Looks up a Button by a path relative to the canvas.
        Func<string, Button> boton = p => canvas.transform.Find(p).GetComponent<Button>();
        // Keys are field names on the tutorial classes, and the values come from the canvas just
        // built.
        var campos = new Dictionary<string, object>
        {
            { "_tutorialUIPrefab", MenuPrefabs.Get("TutorialUI") }, { "_manoTutorialUIPrefab", MenuPrefabs.Get("ManoTutorialUI") },
            { "_canvas", canvas }, { "_scrollSnapRecGeneral", ui._scrollSnapRecGeneral }, { "_panelPrmeioCuadroPrefab", MenuPrefabs.Get("PanelPremioSoloCuadro") },
            { "_botonShop", ui._botonesDeAccesosDirectos[0] }, { "_botonHeroes", ui._botonesDeAccesosDirectos[1] }, { "_botonMain", ui._botonesDeAccesosDirectos[2] },
            { "_botonCampaing", ui._botonesDeAccesosDirectos[3] }, { "_botonGatcha", ui._botonesDeAccesosDirectos[4] },
            { "_botonPlay", boton("Paginas/Contenido/Main/botonPlay") }, { "_botonCrafting", boton("Paginas/Contenido/Main/botonCrafting") },
            { "_botonMisiones", boton("Paginas/Contenido/Main/botonMisiones") }, { "_botonRegalo", ui._botonRegalo },
            { "_botonHeroeHelse", boton("Paginas/Contenido/Heroes/Helset") }, { "_botonHeroeEteria", boton("Paginas/Contenido/Heroes/Eteria") },
            { "_gatcha0", boton("Paginas/Contenido/Invocar/gatcha0") }, { "_gatchaVideo", boton("Paginas/Contenido/Invocar/gatchaVideo") },
        };
        // Each of the five tutorial types gets its own root object. Each entry is set only when
        // that type has a public field with that name, because GetField(string) finds only public
        // fields; entries a type lacks are skipped.
        foreach (Type t in new[] { typeof(TutorialFTUEManager), typeof(TutorialAddRunas), typeof(TutorialCrafting), typeof(TutorialMision), typeof(TutorialGatHerExp) })
        {
            Component c = new GameObject(t.Name).AddComponent(t);
            foreach (var kv in campos)
            {
                FieldInfo f = t.GetField(kv.Key);
                if (f != null) f.SetValue(c, kv.Value);
            }
            // Runs after the field loop, so for TutorialGatHerExp the hand template set from
            // campos is replaced by ManoTutorialUIV2.
            if (c is TutorialGatHerExp) ((TutorialGatHerExp)c)._manoTutorialUIPrefab = MenuPrefabs.Get("ManoTutorialUIV2");
        }
    }

    // World buttons are named by world number; worlds 2 and 3 start greyed under clouds.
    static void Campaña(GameObject pagina)
    {
        var campaña = pagina.AddComponent<PanelCampaing>();
        var mundos = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            // World objects are named "1", "2" and "3" for i = 0, 1 and 2. Go adds Image and
            // Button, and no BotonEscena is added.
            var m = Go((i + 1).ToString(), pagina.transform, typeof(Image), typeof(Button)).AddComponent<BotonMundo>();
            m._boton = mundos[i] = m.GetComponent<Button>();
            // All three worlds share the cached PanelSeleccionNivel template.
            m._panelNivelesePrefab = MenuPrefabs.Get("PanelSeleccionNivel");
        }
        // The panel gets the same Buttons collected in mundos, in world order.
        campaña._botonMundo1 = mundos[0];
        campaña._botonMundo2 = mundos[1];
        campaña._botonMundo3 = mundos[2];
    }

    // The scene's debug tools, one object each, named after the class.
    static void Depuracion(Transform canvas)
    {
        // All debug objects hang under PanelDebug on the canvas.
        GameObject panel = Go("PanelDebug", canvas);
        Go("DebugQA", panel.transform).AddComponent<DebugQA>();
        Go("DebugTienda", panel.transform).AddComponent<DebugTienda>();
        Go("DebugAnaliticas", panel.transform).AddComponent<DebugAnaliticas>();
        Go("DebugAds", panel.transform).AddComponent<DebugAds>();
        var misiones = Go("DebugMisiones", panel.transform).AddComponent<DebugMisiones>();
        // Uses the static DatosController reference when it is set; otherwise it takes the
        // component on the GameController object made earlier in Build.
        misiones._datosController = DatosController._instanceRef ?? GameObject.Find("GameController").GetComponent<DatosController>();
        var debugUI = Go("DebugUI", panel.transform).AddComponent<DebugUI>();
        // Both particle fields point to the one cached ParticulasGuiadas template.
        debugUI._parPrefab = debugUI._parCoinsPrefab = MenuPrefabs.Get("ParticulasGuiadas");
        var limpieza = Go("DebugueoMain", panel.transform).AddComponent<DebugueoMain>();
        // The only object listed for removal is the debug Text "SoloEnEditor" under PanelDebug.
        limpieza._cosasAeliminar = new[] { Txt("SoloEnEditor", panel.transform, "debug").gameObject };
    }

    // Every sprite the menu asks GraficosController for, by name.
    static List<Sprite> Sprites()
    {
        // The list totals 124 names plus one per CLASE_RUNA name: 11 here, 5 elements, 30 numbered
        // elements, 48 hero names, 12 packs, 9 enemies and 9 missions.
        var n = new List<string> { "estrellaActivada", "softCoin", "hardCoin", "Isla1", "Isla2", "Isla3",
            "pocionVida", "pocionMana", "pocionExp1", "pocionExp2", "pocionExp3" };
        string[] elementos = { "fuego", "tierra", "aire", "oscuro", "agua" };
        n.AddRange(elementos);
        // Six numbered names per element, fuego0 to fuego5, and likewise for the other four
        // elements.
        n.AddRange(elementos.SelectMany(e => Enumerable.Range(0, 6).Select(i => e + i)));
        n.AddRange(Enum.GetNames(typeof(Constantes.CLASE_RUNA)).Select(c => "icono" + c));
        // Eight names per hero, e.g. Helset_0, Helset_1, Helset_2, Helset_bloqueado,
        // Helset_Gameplay, Helset0, Helset1 and tokenHelset.
        n.AddRange(Heroes.SelectMany(h => new[] { h + "_0", h + "_1", h + "_2", h + "_bloqueado", h + "_Gameplay", h + "0", h + "1", "token" + h }));
        // Range(1, 6) runs from 1 to 6, interleaving softCoinPack1 and hardCoinPack1 up to the
        // pair numbered 6.
        n.AddRange(Enumerable.Range(1, 6).SelectMany(i => new[] { "softCoinPack" + i, "hardCoinPack" + i }));
        n.AddRange(new[] { "boss_robot", "boss_roca", "minion_arbol", "minion_cuervo", "minion_gusano", "minion_murcielago",
            "minion_orco_arquero", "minion_orco_guerrero", "minion_cobra_oscuro" });
        n.AddRange(new[] { "completarNiveles", "derrotarEnemigos", "abrirCofres", "conseguirMedallas", "alcanzarNivel",
            "AlcanzarHabilidad", "fabricarRuna", "conseguirSoftcoin", "MisionLegendaria" }.Select(m => "misiones_" + m));
        // Each sprite is a new Sprite that carries only its name.
        return n.Select(s => new Sprite { name = s }).ToList();
    }

    // ---- small shapes shared with MenuPrefabs ----
    internal static GameObject Go(string name, Transform parent, params Type[] comps)
    {
        // Every object starts with a RectTransform, which the RectTransform casts in both files
        // rely on.
        var g = new GameObject(name, typeof(RectTransform));
        // A type already on the object is skipped, so passing RectTransform, or the same type
        // twice, adds no second copy.
        foreach (Type t in comps) if (g.GetComponent(t) == null) g.AddComponent(t);
        // With worldPositionStays false, the local position, rotation and scale are kept relative
        // to the new parent. A null parent leaves the object at the scene root.
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }
    internal static Text Txt(string name, Transform parent, string text = "")
    {
        // The text stays empty when none is passed.
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
    internal static Image Img(string name, Transform parent) { return Go(name, parent, typeof(Image)).GetComponent<Image>(); }
    // A button the player touches (`click <name>`), with the call its inspector gives it, if any.
    internal static Button Boton(GameObject g, Component objetivo = null, string metodo = null, UnityEngine.Object argumento = null)
    {
        // Keeps a Button that Go already added and adds one only when it is missing.
        if (g.GetComponent<Button>() == null) g.AddComponent<Button>();
        // A BotonEscena is added on every call, and its target, method and argument may each be
        // null.
        var e = g.AddComponent<BotonEscena>();
        e._objetivo = objetivo;
        e._metodo = metodo;
        e._argumento = argumento;
        // Returns the object's Button, whether it was found or added.
        return g.GetComponent<Button>();
    }
}
