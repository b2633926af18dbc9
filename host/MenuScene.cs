// The menu scene "MenuPrincipal": the objects its scripts look up or are wired to. Prefabs: MenuPrefabs.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    public static readonly string[] Heroes = { "Helset", "Eteria", "Geris", "Mondo", "Venon", "Teko" };

    public static void Build()
    {
        // CSVReader wakes first; DatosController (before GameController) and the SoundController child
        // (before GameController's ReiniciarParametros) follow, in creation order.
        new GameObject("CSVReader").AddComponent<CSVReader>();
        var gc = new GameObject("GameController") { tag = "GameController" };
        gc.AddComponent<DatosController>();
        gc.AddComponent<SceneManagerCustom>();
        var sonido = Go("SoundController", gc.transform).AddComponent<SoundController>();
        sonido._gameplays = new[] { new AudioClip { name = "gameplay0" }, new AudioClip { name = "gameplay1" } };
        var juego = gc.AddComponent<GameController>();
        juego._panelPremioPrefab = MenuPrefabs.Get("PanelPremio");
        juego._panelElementosPrefab = MenuPrefabs.Get("PanelElementos");
        juego._panelConfirmacionCompra = MenuPrefabs.Get("PanelConfirmacionCompra");
        new GameObject("GraficosController").AddComponent<GraficosController>()._sprites = Sprites();
        var escenario = new GameObject("EscenarioDesbloqueo");
        escenario.AddComponent<DesbloqueoHeroes>();

        GameObject canvas = Go("Canvas", null, typeof(Canvas));
        canvas.tag = "CanvasPrincipalMenu";
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080, 1920);
        var ui = canvas.AddComponent<UIController>();
        ui._EscenarioDesbloqueo = escenario;
        ui._panelInventarioPrefab = MenuPrefabs.Get("PanelInventario");
        ui._panelMisionesPrefab = MenuPrefabs.Get("PanelMisiones");
        ui._panelCrearRunasPrefab = MenuPrefabs.Get("PanelCreacionRunas");
        ui._panelPreInfoPrefab = MenuPrefabs.Get("PanelPrenivelInfo");

        // The five-page swipe: page n sits at x = (2 - n) * width inside the content.
        GameObject vista = Go("Paginas", canvas.transform);
        var snap = vista.AddComponent<ScrollSnapRect>();
        GameObject contenido = Go("Contenido", vista.transform);
        snap._contenido = (RectTransform)contenido.transform;
        ui._scroolSnap = snap;
        ui._scrollSnapRecGeneral = vista.GetComponent<ScrollRect>();
        ui._rectTansformScrollPanel = snap._contenido;
        string[] paginas = { "Tienda", "Heroes", "Main", "Campaing", "Invocar" };
        ui._panelesPrincipales = paginas.Select(p => Go(p, contenido.transform)).ToArray();
        ui._rectTransDePaneles = ui._panelesPrincipales.Select(p => (RectTransform)p.transform).ToArray();
        foreach (RectTransform r in ui._rectTransDePaneles) r.sizeDelta = new Vector2(1080, 1920);
        Tienda(ui._panelesPrincipales[0]);
        HeroesPagina(ui._panelesPrincipales[1]);
        Main(ui._panelesPrincipales[2]);
        Campaña(ui._panelesPrincipales[3]);

        // The bottom bar: five shortcut buttons with their notification badges, separators, highlight.
        GameObject barra = Go("BarraInferior", canvas.transform);
        ui._rectPanelDirecto = (RectTransform)barra.transform;
        ui._rectPanelDirecto.sizeDelta = new Vector2(1080, 200);
        string[] botones = { "BotonTienda", "BotonHeroes", "BotonMain", "BotonCampaing", "BotonInvocar" };
        ui._botonAnimScrips = botones.Select(b => Go(b, barra.transform, typeof(Image), typeof(Button)).AddComponent<BotonAnimacion>()).ToArray();
        ui._botonesDeAccesosDirectos = ui._botonAnimScrips.Select(b => b.GetComponent<Button>()).ToArray();
        ui._separadoresAnim = Enumerable.Range(0, 4).Select(i => Go("Separador" + i, barra.transform).AddComponent<BotonAnimacion>()).ToArray();
        ui._backBotonAnimacion = Go("Resaltado", barra.transform).AddComponent<BotonAnimacion>();
        var notif = barra.AddComponent<Notificaciones>();
        Func<int, string, GameObject> badge = (i, n) => Txt(n, ui._botonAnimScrips[i].transform, "!").gameObject;
        notif._imaShop = badge(0, "notificacionTienda");
        notif._imaHero = badge(1, "notificacionHeroes");
        notif._imaMain = badge(2, "notificacionMain");
        notif._imaCampaing = badge(3, "notificacionCampaing");
        notif._imaSummon = badge(4, "notificacionInvocar");
        notif._imaReward = badge(2, "notificacionRegalo");
        notif._imaArtesania = badge(2, "notificacionCrafting");
        notif._imaMisiones = badge(2, "notificacionMisiones");
        Go("ImagenGemasUI", canvas.transform, typeof(Image));

        Depuracion(canvas.transform);
    }

    public static void RegisterPrefabs()
    {
        MenuPrefabs.Register();
    }

    static void Tienda(GameObject pagina)
    {
        var tienda = pagina.AddComponent<PanelTienda>();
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
            var b = Go(h, pagina.transform, typeof(Image), typeof(Button)).AddComponent<BotonHeroe>();
            b._boton = b.GetComponent<Button>();
            b._fichaHeroePrefab = MenuPrefabs.Get("FichaHeroe");
            b._imgEstrellas = Enumerable.Range(0, 5).Select(i => Go("estrella" + i, b.transform, typeof(Image)).GetComponent<Image>()).ToArray();
        }
    }

    static void Main(GameObject pagina)
    {
        var main = pagina.AddComponent<PanelMain>();
        main._modeloFuegoPrefab = Prefab.Create("EscenarioFuego", null);
        main._modeloTierraPrefab = Prefab.Create("EscenarioTierra", null);
        main._modeloOscuroPrefab = Prefab.Create("EscenarioOscuro", null);
        main._botonCrafting = Go("botonCrafting", pagina.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        Go("botonPlay", pagina.transform, typeof(Image), typeof(Button));
    }

    // World buttons are named by world number; worlds 2 and 3 start greyed under clouds.
    static void Campaña(GameObject pagina)
    {
        var campaña = pagina.AddComponent<PanelCampaing>();
        var mundos = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            var m = Go((i + 1).ToString(), pagina.transform, typeof(Image), typeof(Button)).AddComponent<BotonMundo>();
            m._boton = mundos[i] = m.GetComponent<Button>();
            m._panelNivelesePrefab = MenuPrefabs.Get("PanelSeleccionNivel");
        }
        campaña._botonMundo1 = mundos[0];
        campaña._botonMundo2 = mundos[1];
        campaña._botonMundo3 = mundos[2];
    }

    // The scene's debug tools, one object each, named after the class.
    static void Depuracion(Transform canvas)
    {
        GameObject panel = Go("PanelDebug", canvas);
        Go("DebugQA", panel.transform).AddComponent<DebugQA>();
        Go("DebugTienda", panel.transform).AddComponent<DebugTienda>();
        Go("DebugAnaliticas", panel.transform).AddComponent<DebugAnaliticas>();
        Go("DebugAds", panel.transform).AddComponent<DebugAds>();
        var misiones = Go("DebugMisiones", panel.transform).AddComponent<DebugMisiones>();
        misiones._datosController = DatosController._instanceRef ?? GameObject.Find("GameController").GetComponent<DatosController>();
        var debugUI = Go("DebugUI", panel.transform).AddComponent<DebugUI>();
        debugUI._parPrefab = debugUI._parCoinsPrefab = MenuPrefabs.Get("ParticulasGuiadas");
        var limpieza = Go("DebugueoMain", panel.transform).AddComponent<DebugueoMain>();
        limpieza._cosasAeliminar = new[] { Txt("SoloEnEditor", panel.transform, "debug").gameObject };
    }

    // Every sprite the menu asks GraficosController for, by name.
    static List<Sprite> Sprites()
    {
        var n = new List<string> { "estrellaActivada", "softCoin", "hardCoin", "Isla1", "Isla2", "Isla3",
            "pocionVida", "pocionMana", "pocionExp1", "pocionExp2", "pocionExp3" };
        string[] elementos = { "fuego", "tierra", "aire", "oscuro", "agua" };
        n.AddRange(elementos);
        n.AddRange(elementos.SelectMany(e => Enumerable.Range(0, 6).Select(i => e + i)));
        n.AddRange(Enum.GetNames(typeof(Constantes.CLASE_RUNA)).Select(c => "icono" + c));
        n.AddRange(Heroes.SelectMany(h => new[] { h + "_0", h + "_1", h + "_2", h + "_bloqueado", h + "_Gameplay", h + "0", h + "1", "token" + h }));
        n.AddRange(Enumerable.Range(1, 6).SelectMany(i => new[] { "softCoinPack" + i, "hardCoinPack" + i }));
        n.AddRange(new[] { "boss_robot", "boss_roca", "minion_arbol", "minion_cuervo", "minion_gusano", "minion_murcielago",
            "minion_orco_arquero", "minion_orco_guerrero", "minion_cobra_oscuro" });
        n.AddRange(new[] { "completarNiveles", "derrotarEnemigos", "abrirCofres", "conseguirMedallas", "alcanzarNivel",
            "AlcanzarHabilidad", "fabricarRuna", "conseguirSoftcoin", "MisionLegendaria" }.Select(m => "misiones_" + m));
        return n.Select(s => new Sprite { name = s }).ToList();
    }

    // ---- small shapes shared with MenuPrefabs ----
    internal static GameObject Go(string name, Transform parent, params Type[] comps)
    {
        var g = new GameObject(name, typeof(RectTransform));
        foreach (Type t in comps) if (g.GetComponent(t) == null) g.AddComponent(t);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }
    internal static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
    internal static Image Img(string name, Transform parent) { return Go(name, parent, typeof(Image)).GetComponent<Image>(); }
}
