// The level scenes "1".."31" and "1_tutorial", built from the level's data file. Prefabs: LevelPrefabs.cs.
// The level runs along +z from the hero's start at (0,1,0): two coins, the small key, an item box, the
// chest, the checkpoint (a turret trap stands to its right), the small door, the scroll, the enemies of
// the data file, the big door and the exit button. The boss, or else the last enemy, keeps the final key.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static MenuScene;

public static class LevelScene
{
    // AI class of each enemy name of the data files (EnemigoEstadistica's names).
    static readonly Dictionary<string, Type> Ias = new Dictionary<string, Type>
    {
        { "minion_orco_guerrero", typeof(AIEnemyOrcoMinion) }, { "minion_orco_arquero", typeof(AIEnemyOrcoMinionArquero) },
        { "minion_murcielago", typeof(AiEnemyMurcielagoMinion) }, { "minion_cuervo", typeof(AiEnemyCuervoMinion) },
        { "minion_gusano", typeof(AIEnemyInmovilMinion) }, { "minion_arbol", typeof(AIEnemyArbolMinion) },
        { "minion_cobra_oscuro", typeof(AIEnemyCobraMinion) }, { "boss_roca", typeof(AIEnemyBoss) }, { "boss_robot", typeof(AIEnemyBoss) }
    };

    /// Stand-in hook for the tutorials' builder: called last with the scene's name, to add its tutorial objects.
    public static Action<string> Tutoriales;

    public static void Register()
    {
        for (int i = 1; i <= 31; i++) { string n = i.ToString(); SceneManager.RegisterScene(n, () => Build(n)); }
        SceneManager.RegisterScene("1_tutorial", () => Build("1_tutorial"));
        LevelPrefabs.Register();
    }

    static void Build(string escena)
    {
        DatosDeNivel datos = JsonUtility.FromJson<DatosDeNivel>(SaveLoad.LoadResourceTextfile("DatosDeNivel/", escena));

        // The scene's GameController copy: it gives way to the one kept since the menu; its Awake resets
        // the run and creates the hero.
        var gc = new GameObject("GameController") { tag = "GameController" };
        gc.AddComponent<DatosController>();
        gc.AddComponent<SceneManagerCustom>();
        GameObject sonido = new GameObject("SoundController");
        sonido.transform.SetParent(gc.transform, false);
        sonido.AddComponent<SoundController>()._gameplays = new[] { new AudioClip { name = "gameplay0" }, new AudioClip { name = "gameplay1" } };
        var juego = gc.AddComponent<GameController>();
        LevelPrefabs.Enlazar(juego);
        juego._panelPremioPrefab = MenuPrefabs.Get("PanelPremio");
        juego._panelElementosPrefab = MenuPrefabs.Get("PanelElementos");
        juego._panelConfirmacionCompra = MenuPrefabs.Get("PanelConfirmacionCompra");

        Obj("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        string[] elementos = { "fuego", "tierra", "aire", "oscuro", "agua" };
        Obj("GraficosController", Vector3.zero).AddComponent<GraficosController>()._sprites =
            Heroes.SelectMany(h => new[] { h + "0", h + "1", h + "_Gameplay" }).Concat(elementos).Select(s => new Sprite { name = s }).ToList();
        GameObject camara = Obj("Main Camera", new Vector3(0, 13, -8), typeof(Camera), typeof(Protipo.CameraController));
        camara.tag = "MainCamera";
        camara.transform.rotation = Quaternion.LookRotation(new Vector3(0, -12, 8));

        // Before the pickups: its Start sorts the level's prizes that they draw from.
        Obj("ConstructorDeNivel", Vector3.zero).AddComponent<ConstructorDeNivel>()._cofreDeMisionPrefab = LevelPrefabs.Get("CofreMision");
        Obj("puntoDeInstanciadoDeCofreDeMision", new Vector3(-6, 1, 12));
        Obj("GlobalBattleManager", Vector3.zero).AddComponent<GlobalBattleManager>();
        var inicio = Obj("ParticulaInicioNivel", Vector3.zero).AddComponent<ParticulaInicioNivel>();
        inicio._particulaInicioGO = Efecto("inicio", inicio.transform);
        inicio._particulaFinalGO = Efecto("final", inicio.transform);
        var final = Obj("ParticulaFinalNivel", Vector3.zero).AddComponent<ParticulaFinalNivel>();
        final._particulaInicioGO = Efecto("inicio", final.transform);
        final._particulaFinalGO = Efecto("final", final.transform);

        Hud();

        foreach (string moneda in new[] { "moneda", "coin_tier2" })
        {
            GameObject m = Obj(moneda, new Vector3(0, 1, moneda == "moneda" ? 3 : 4), typeof(SphereCollider), typeof(CoinPickUp));
            m.tag = moneda == "moneda" ? "Untagged" : moneda;
            m.GetComponent<SphereCollider>().isTrigger = true;
            m.layer = 2;
        }
        Caja(Obj("llave_chica", new Vector3(0, 1, 5)), new Vector3(2, 4, 1)).gameObject.AddComponent<llave>();
        Caja(Obj("Jarron", new Vector3(-3, 1, 5)), new Vector3(1, 4, 1)).gameObject.AddComponent<Destructible>()._destructibleObjeto = LevelPrefabs.Get("JarronRoto");
        UnityEngine.Object.Instantiate(LevelPrefabs.Get("CajaItems"), new Vector3(0, 0, 7), Quaternion.identity);
        var cofre = Caja(Obj("Cofre", new Vector3(0, 1, 9)), new Vector3(2, 4, 1)).gameObject.AddComponent<Cofre>();
        cofre._cofreGrande = true;
        cofre._particulaAbrirPrefab = LevelPrefabs.Get("Efecto");
        Caja(Obj("CheckPoint", new Vector3(0, 1, 11)), new Vector3(3, 4, 1)).gameObject.AddComponent<CheckPoint>();
        Trampa(new Vector3(10, 1, 12));
        Puerta<PuertaChica>("PuertaChica", 14);
        var pergamino = Obj("Pergamino", new Vector3(0, 1, 17)).AddComponent<Pergamino>();
        pergamino._collider = pergamino.gameObject.AddComponent<SphereCollider>();
        pergamino._collider.isTrigger = true;
        pergamino.gameObject.layer = 2;
        pergamino._parFinalesGO = Efecto("final", pergamino.transform);
        pergamino._imagenPremioPrefab = LevelPrefabs.Get("ImagenItemPremio");

        // The enemies by name, in two files facing the hero, each with its AI class.
        var enemigos = new List<Enemigo>();
        for (int i = 0; i < datos._enemigos.Count; i++)
        {
            string nombre = datos._enemigos[i]._nombre;
            GameObject e = Obj(nombre, new Vector3(i % 2 == 0 ? -2 : 2, 1, 22 + 3 * i), typeof(Animator), typeof(NavMeshAgent), typeof(SWS.navMove), typeof(LineSightV2));
            e.tag = "Enemigo";
            e.transform.rotation = Quaternion.Euler(0, 180, 0);
            Caja(e, new Vector3(1, 4, 1));
            var ia = (Enemigo)e.AddComponent(Ias[nombre]);
            LevelPrefabs.Campo(ia, "_misilPrefab", LevelPrefabs.Get("ProyectilEnemigo"));
            LevelPrefabs.Campo(ia, "_disparoPrefab", LevelPrefabs.Get("ProyectilElemental"));
            LevelPrefabs.Rellenar(ia);
            if (nombre == "boss_roca") e.AddComponent<BossRocaFuego>();
            if (nombre == "boss_robot") e.AddComponent<BossRobotFuego>();
            enemigos.Add(ia);
        }
        // The tutorial keeps its big key in the scene; elsewhere an enemy drops it.
        if (escena == "1_tutorial") Caja(Obj("llave_grande", new Vector3(0, 1, 40)), new Vector3(2, 4, 1)).gameObject.AddComponent<llave>();
        else (enemigos.FirstOrDefault(e => e.name.StartsWith("boss")) ?? enemigos.Last())._llevaLlaveFinal = true;
        Puerta<PuertaGrande>("PuertaGrande", 45);
        var salida = Caja(Obj("Salida", new Vector3(0, 1, 49)), new Vector3(3, 4, 3)).gameObject.AddComponent<Interruptor>();
        salida._terminaNivel = true;
        salida._estatuas = new EstatuaPestillo[0];
        if (Tutoriales != null) Tutoriales(escena);
    }

    // The HUD canvas with UIControllerNivel: bars, counters, pause button, big-key icon, key bubble.
    static void Hud()
    {
        GameObject canvas = Go("Canvas", null, typeof(Canvas));
        canvas.tag = "CanvasGameplay";
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080, 1920);
        var ui = canvas.AddComponent<UIControllerNivel>();
        ui._panelFinalNivelPrefab = LevelPrefabs.Get("PanelFinalNivel");
        ui._panelCheckPointPrefab = LevelPrefabs.Get("PanelCkeckPoint");
        ui._panelPausaPrefab = LevelPrefabs.Get("PanelPausa");
        ui._panelDuplicadorDePremiosPrefab = LevelPrefabs.Get("PanelDuplicadorDePremios");
        ui._spritePremioPrefab = LevelPrefabs.Get("SpritePremioCanvas");
        ui._ControlTipo1Prefab = LevelPrefabs.Get("ControlTipo1");
        ui._ControlTipo2Prefab = LevelPrefabs.Get("ControlTipo2");
        ui._particulasCoinsAtractor = MenuPrefabs.Get("ParticulasGuiadas");
        ui._partiPocionVida = ui._partiPocionMana = LevelPrefabs.Get("Efecto");
        ui._botonPausa = Go("BotonPausa", canvas.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        ui._textoBarraVida = Txt("TextoVida", canvas.transform);
        ui._textoBarraMana = Txt("TextoMana", canvas.transform);
        ui._textCoins = Txt("TextoCoins", canvas.transform, "0");
        ui._textLlaveChica = Txt("TextoLlaveChica", canvas.transform, "x0");
        ui._textCajaItem = Txt("TextoCajaItem", canvas.transform, "x0");
        ui._imagenesSlot0 = new Image[2];
        ui._imagenesSlot1 = new Image[2];
        ui._barraVidaSub = Go("BarraVidaSub", canvas.transform).AddComponent<Barra>();
        ui._barraManaSub = Go("BarraManaSub", canvas.transform).AddComponent<Barra>();
        ui._imageLlaveGrande = Img("ImagenLlaveGrande", canvas.transform).gameObject;
        Img("ImageOro", canvas.transform);
        Go("BocadilloLlavePuerta", canvas.transform).AddComponent<BocadilloLlavePuerta>();
    }

    // A door: the trigger that checks the key, and a solid part that closes the way until it opens.
    static void Puerta<T>(string nombre, float z) where T : Puerta
    {
        T puerta = Caja(Obj(nombre, new Vector3(0, 1, z)), new Vector3(4, 4, 2)).gameObject.AddComponent<T>();
        GameObject bloqueo = Obj("Bloqueo", new Vector3(0, 1, z));
        bloqueo.transform.SetParent(puerta.transform, true);
        puerta._colliderBloqueo = Caja(bloqueo, new Vector3(4, 4, 0.5f), false);
    }

    // The turret trap: its three muzzles fire to its right (+x), across the alcove beside the checkpoint.
    static void Trampa(Vector3 pos)
    {
        var torre = Obj("LanzaLaser360", pos).AddComponent<LanzaLaser360>();
        Transform[] puntas = Enumerable.Range(0, 3).Select(i => Obj("punta" + i, pos).transform).ToArray();
        foreach (Transform p in puntas) { p.SetParent(torre.transform, true); p.rotation = Quaternion.LookRotation(Vector3.right); }
        torre._punta0 = puntas[0]; torre._punta1 = puntas[1]; torre._punta2 = puntas[2];
        torre._misilPrefab = LevelPrefabs.Get("ProyectilEnemigo");
    }

    // ---- small shapes ----
    internal static GameObject Obj(string nombre, Vector3 pos, params Type[] comps)
    {
        var g = new GameObject(nombre, comps);
        g.transform.position = pos;
        return g;
    }
    internal static BoxCollider Caja(GameObject g, Vector3 size, bool trigger = true)
    {
        var c = g.GetComponent<BoxCollider>() ?? g.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
        if (trigger) g.layer = 2; // "Ignore Raycast": the hero's ground ray and the enemies' sight pass through triggers
        return c;
    }
    // A particle effect child, off until its owner turns it on.
    internal static GameObject Efecto(string nombre, Transform padre)
    {
        var g = new GameObject(nombre, typeof(ParticleSystem));
        g.transform.SetParent(padre, false);
        g.SetActive(false);
        return g;
    }
}
