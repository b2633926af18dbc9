// The level scenes "1".."31" and "1_tutorial", built from the level's data file. Prefabs: LevelPrefabs.cs.
// The level runs along +z from the hero's start at (0,1,0): two coins, the small key, an item box, the
// chest, the checkpoint (a turret trap stands to its right), the small door, the scroll, the enemies of
// the data file, the big door and the exit button. The boss, or else the last enemy, keeps the final key.
// The level tutorials (1_tutorial, 2, 3, 4) are added at the end: see Tutoriales.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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

    public static void Register()
    {
        for (int i = 1; i <= 31; i++) { string n = i.ToString(); SceneManager.RegisterScene(n, () => Build(n)); }
        SceneManager.RegisterScene("1_tutorial", () => Build("1_tutorial"));
        LevelPrefabs.Register();
    }

    static void Build(string escena)
    {
        DatosDeNivel datos = JsonUtility.FromJson<DatosDeNivel>(SaveLoad.LoadResourceTextfile("DatosDeNivel/", escena));

        // The scene's GameController copy: its Awake resets the run and creates the hero.
        MenuScene.ObjetoGameController();

        Obj("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        string[] elementos = { "fuego", "tierra", "aire", "oscuro", "agua" };
        Obj("GraficosController", Vector3.zero).AddComponent<GraficosController>()._sprites =
            Heroes.SelectMany(h => new[] { h + "0", h + "1", h + "_Gameplay" }).Concat(elementos).Select(s => new Sprite { name = s }).ToList();
        GameObject camara = Obj("Main Camera", new Vector3(0, 13, -8), typeof(Camera), typeof(Protipo.CameraController));
        camara.tag = "MainCamera";
        camara.transform.rotation = Quaternion.LookRotation(new Vector3(0, -12, 8));

        // Before the pickups: its Start sorts the level's prizes that they draw from.
        Obj("ConstructorDeNivel", Vector3.zero).AddComponent<ConstructorDeNivel>()._cofreDeMisionPrefab = LevelPrefabs.Get("AICofre");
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
        // The tutorial and level 3 (whose FTUE tracker is wired to it) keep their big key in the scene; elsewhere an enemy drops it.
        if (escena == "1_tutorial" || escena == "3") Caja(Obj("llave_grande", new Vector3(0, 1, 40)), new Vector3(2, 4, 1)).gameObject.AddComponent<llave>();
        else (enemigos.FirstOrDefault(e => e.name.StartsWith("boss")) ?? enemigos.Last())._llevaLlaveFinal = true;
        Puerta<PuertaGrande>("PuertaGrande", 45);
        var salida = Caja(Obj("Salida", new Vector3(0, 1, 49)), new Vector3(3, 4, 3)).gameObject.AddComponent<Interruptor>();
        salida._terminaNivel = true;
        salida._estatuas = new EstatuaPestillo[0];
        Tutoriales(escena);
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
        ui._botonPausa = Boton(Go("BotonPausa", canvas.transform, typeof(Image)), ui, "MostrarPanelPausa");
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

    // ---- the level tutorials ----
    // Level 1's tutorial stretch comes first: jar, orc, item box, bat and chest, each followed by a fence
    // that a step lowers; the rest of the level moves on. The tutorial of the profile's control type,
    // its trigger launchers and links are made as the scene wakes (after the HUD made its controls).
    static void Tutoriales(string escena)
    {
        var enlace = Obj("Tutorial", Vector3.zero).AddComponent<EnlaceEscena>();
        if (escena == "1_tutorial")
        {
            foreach (string n in new[] { "llave_chica", "CheckPoint", "LanzaLaser360", "PuertaChica", "Pergamino", "llave_grande", "PuertaGrande", "Salida", "puntoDeInstanciadoDeCofreDeMision" })
                GameObject.Find(n).transform.position += new Vector3(0, 0, 22);
            GameObject.Find("minion_orco_guerrero").transform.position = new Vector3(-2, 1, 10);
            GameObject.Find("CajaItems(Clone)").transform.position = new Vector3(0, 0, 14);
            GameObject.Find("minion_murcielago").transform.position = new Vector3(2, 1, 20);
            GameObject.Find("Cofre").transform.position = new Vector3(0, 1, 24);
            enlace._enlazar = () => Tutorial1(enlace.gameObject);
        }
        if (escena == "2")
        {
            Caja(Obj("CheckPoint2", new Vector3(0, 1, 30)), new Vector3(3, 4, 1)).gameObject.AddComponent<CheckPoint>();
            Obj("Pinchos", new Vector3(0, 0, 35), typeof(Animator)).AddComponent<Pincho>();
            Cerca("Valla_0", 36.5f);
            Obj("puntoDeApuntarMano_00", new Vector3(0, 0, 38));
            // Its Awake destroys its parent for control type 2.
            var tutorial = Obj("TutorialNivel2", Vector3.zero);
            tutorial.transform.SetParent(enlace.transform, false);
            tutorial.SetActive(false);
            enlace._enlazar = () =>
            {
                var t = tutorial.AddComponent<TutorialNivel2>();
                Enlazar(t);
                Lanzador("Habilidad_2_Paso00", 32)._tutorialNivel_2 = Lanzador("Habilidad_2_Paso04", 38)._tutorialNivel_2 = t;
                tutorial.SetActive(true);
            };
            Enlazar(Obj("TutorialFTUEN2", Vector3.zero).AddComponent<TutorialFTUEN2>());
        }
        if (escena == "3")
        {
            // The loading screen it watches is not among the scripts: a blank, off.
            GameObject carga = Obj("PantallaDeCarga", Vector3.zero);
            carga.SetActive(false);
            enlace._enlazar = () => { var t = enlace.gameObject.AddComponent<TutorialNivel3>(); Enlazar(t); t._objetoDePantallaDeCarga = carga; };
            Enlazar(Obj("TutorialFTUEN3", Vector3.zero).AddComponent<TutorialFTUEN3>());
        }
        if (escena == "4")
        {
            Interruptor[] botones = { Boton4(46), Boton4(47.5f), GameObject.Find("Salida").GetComponent<Interruptor>() };
            var n4 = Obj("TutorialFTUEN4", Vector3.zero).AddComponent<TutorialFTUEN4>();
            Enlazar(n4);
            n4._interruptor = botones[0]; n4._interruptor2 = botones[1]; n4._interruptor3 = botones[2];
        }
    }

    static void Tutorial1(GameObject g)
    {
        DatosDeUsuario perfil = DatosController._instanceRef._datosDeUsuario;
        if (perfil._tutorialNivel1) return;
        bool tipo2 = perfil._tipoDeControl == (int)Tipo_De_Control.JuanmaC;
        var mano = Caja(Obj("ManoTutorial", Vector3.zero), new Vector3(3, 4, 1)).gameObject.AddComponent<ManoTutorial>();
        mano._mano = Obj("mano", Vector3.zero);
        mano._mano.transform.SetParent(mano.transform, false);
        mano._particulas = LevelPrefabs.Get("Efecto");
        Cerca("Valla_ataque", 12); Cerca("Valla_cofreChico", 15); Cerca("Valla_habilidad", 22); Cerca("Valla_cofreGrande", 25.5f);
        var lanzadores = new List<TutorialOnTriggerLauncher> { Lanzador("Paso_00_ataque", 7), Lanzador("Paso_02_Cofre", 14), Lanzador("Paso_01_Habilidad_0", 17), Lanzador("Paso_00_CofreGrande", 24) };
        if (tipo2) { lanzadores.Add(Lanzador("QuitarManoUI", 2)); lanzadores.Add(Lanzador("PasoJarrones", 4)); }
        Component t = tipo2 ? (Component)g.AddComponent<TutorialNivel1TipoControl2>() : g.AddComponent<TutorialNivel1>();
        Enlazar(t);
        foreach (var l in lanzadores) { l._tutorialNivel_1 = t as TutorialNivel1; l._tutoNivel1Control2 = t as TutorialNivel1TipoControl2; }
    }

    // The objects the tutorials are wired to, by field name, found in the scene; each takes the ones it has.
    static void Enlazar(Component c)
    {
        Func<string, object> o = n => GameObject.Find(n);
        var campos = new Dictionary<string, Func<object>>
        {
            { "_tutorialUIPrefab", () => MenuPrefabs.Get("TutorialUI") }, { "_canvas", () => o("Canvas") }, { "_botonPausa", () => o("BotonPausa") },
            { "_manoTutorialUIPrefab", () => MenuPrefabs.Get(c is TutorialNivel1TipoControl2 ? "ManoTutorialUIV2" : "ManoTutorialUI") },
            { "_enemigoOrco", () => o("minion_orco_guerrero") }, { "_enemigoMurcielago", () => o("minion_murcielago") },
            { "_valla_0_ataque", () => o("Valla_ataque") }, { "_valla_1_cofre", () => o("Valla_cofreChico") }, { "_valla_cofreChico", () => o("Valla_cofreChico") },
            { "_valla_2_habilidad", () => o("Valla_habilidad") }, { "_valla_2_cofreGrande", () => o("Valla_cofreGrande") }, { "_valla_cofreGrande", () => o("Valla_cofreGrande") },
            { "_valla_0", () => o("Valla_0") }, { "_pinchos", () => o("Pinchos") }, { "_puntoDeApuntarMano_00", () => o("puntoDeApuntarMano_00") },
            { "_manoTutorialEscena", () => o("ManoTutorial") },
            { "_llaveGO", () => o("llave_chica") }, { "_llaveChica", () => o("llave_chica") }, { "_llaveGrandeGO", () => o("llave_grande") }, { "_llaveGrande", () => o("llave_grande") },
            { "_puertaChicaScrip", () => o("PuertaChica") }, { "_puertaChica", () => o("PuertaChica") }, { "_puertaGrandeScrip", () => o("PuertaGrande") }, { "_puertaGrande", () => o("PuertaGrande") },
            { "_interruptorScrip", () => o("Salida") }, { "_interruptor", () => o("Salida") }, { "_checpointScrip", () => o("CheckPoint") }, { "_checpoint2Scrip", () => o("CheckPoint2") },
            { "_botonSlot0GO", () => o("Marco_0") }, { "_botonSlot1GO", () => o("Marco_1") }, { "_botonSlot0", () => o("Frente_boton_0") }, { "_botonSlot1", () => o("Frente_boton_1") },
            { "_botonMagiaScrip", () => o("Frente_boton_0") }, { "_botonMagiaScrip1", () => o("Frente_boton_1") },
            { "_botonPocionVidaGO", () => o("PocionVidaCont") }, { "_botonPocionManaGO", () => o("PocionManaCont") },
            { "_botonPocionVida", () => o("BotonPocionVida") }, { "_botonPocionMana", () => o("BotonPocionMana") },
        };
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            Func<object> valor;
            if (!campos.TryGetValue(f.Name, out valor)) continue;
            object v = valor();
            GameObject go = v as GameObject;
            f.SetValue(c, go != null && f.FieldType != typeof(GameObject) ? go.GetComponent(f.FieldType) : v);
        }
    }

    // A fence across the way, up (solid) until a tutorial step lowers it.
    static void Cerca(string nombre, float z)
    {
        Caja(Obj(nombre, new Vector3(0, 1, z)), new Vector3(12, 4, 0.5f), false).gameObject.AddComponent<Valla>();
    }
    // A trigger across the way that calls the named step of the level's tutorial when the hero walks in.
    static TutorialOnTriggerLauncher Lanzador(string metodo, float z)
    {
        var l = Caja(Obj("Lanzador_" + metodo, new Vector3(0, 1, z)), new Vector3(12, 4, 1)).gameObject.AddComponent<TutorialOnTriggerLauncher>();
        l._nombreMetodoALlamar = metodo;
        return l;
    }
    // A floor button of level 4 before its exit.
    static Interruptor Boton4(float z)
    {
        var b = Caja(Obj("Boton", new Vector3(0, 1, z)), new Vector3(3, 4, 1)).gameObject.AddComponent<Interruptor>();
        b._estatuas = new EstatuaPestillo[0];
        return b;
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

// Stand-in for the inspector links a scene holds to what exists only once it wakes (the HUD's control
// prefab, the profile): runs its builder on wake, before the objects made after it wake.
public class EnlaceEscena : MonoBehaviour
{
    public Action _enlazar;
    void Awake() { if (_enlazar != null) _enlazar(); }
}
