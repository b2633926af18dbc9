// The prefabs the level code instantiates or loads: heroes, touch controls, panels, projectiles, pickups,
// floating texts and effects. Only what their code reads is built; the rest are blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static MenuScene;

/// <summary>
/// Each level prefab is kept under "Nivel/" plus its name in the Prefabs table; Register must run
/// before the first Get, as LevelScene.Register does.
/// </summary>
public static class LevelPrefabs
{
    /// The template of a level prefab, built once.
    public static GameObject Get(string nombre) { return Prefabs.Get("Nivel/" + nombre); }

    /// <summary>
    /// The key gains the "Nivel/" prefix but the object keeps the bare name: Add("Efecto", ...)
    /// files an object named Efecto under "Nivel/Efecto".
    /// </summary>
    static void Add(string nombre, Action<GameObject> build) { Prefabs.Add("Nivel/" + nombre, () => Prefab.Create(nombre, build)); }
    static void AddUi(string ruta, Action<GameObject> build)
    {
        // UI keys are full paths and the object takes the last part, so
        // "Prefabs/PopupTextParentDamage" builds an object named PopupTextParentDamage.
        string nombre = ruta.Split('/').Last();
        // The RectTransform comes first, so the UI components the builder adds sit on a rect.
        Prefabs.Add(ruta, () => Prefab.Create(nombre, g => { g.AddComponent<RectTransform>(); build(g); }));
    }

    /// The prefab references a level's GameController uses: the item box and the final key.
    public static void Enlazar(GameController g)
    {
        g._prafabCajaItems = Get("CajaItems");
        g._prafabLlaveFinal = Get("llave_grande");
    }

    /// Sets a public field when the component has it.
    public static void Campo(Component c, string campo, object valor)
    {
        // GetField with a name alone finds public fields only; a class without the field is
        // skipped silently, which lets one call serve hero and enemy classes that differ.
        FieldInfo f = c.GetType().GetField(campo);
        if (f != null) f.SetValue(c, valor);
    }

    /// Unset prefab references become a particle effect, and empty clip lists one blank clip.
    public static void Rellenar(Component c)
    {
        // Only public instance fields are scanned and set references stay: a null GameObject field
        // gets the Efecto prefab, and a null or empty AudioClip array gets one clip named after
        // the field.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.GetValue(c) == null && f.FieldType == typeof(GameObject)) f.SetValue(c, Get("Efecto"));
            else if (f.FieldType == typeof(AudioClip[]) && (f.GetValue(c) == null || ((AudioClip[])f.GetValue(c)).Length == 0))
                f.SetValue(c, new[] { new AudioClip { name = f.Name } });
    }

    public static void Register()
    {
        Add("Efecto", g => g.AddComponent<ParticleSystem>());
        // Each iteration has its own p, so every entry keeps its own path; "Particulas/quemado"
        // builds an object named quemado.
        foreach (string p in new[] { "Particulas/quemado", "Particulas/GolpeEspada" })
            Prefabs.Add(p, () => Prefab.Create(p.Split('/')[1], g => g.AddComponent<ParticleSystem>()));
        // Hero projectiles carry the tag "proyectil"; enemy ones stay Untagged.
        Add("ProyectilHeroe", g => Proyectil<Proyectiles>(g, "proyectil"));
        Add("ProyectilTeko", g => Proyectil<ProyectilTeko>(g, "proyectil"));
        Add("ProyectilMagia0", g => Proyectil<ProyectilMagia0>(g, "proyectil"));
        Add("ProyectilEnemigo", g => Proyectil<ProyectilEnemigo>(g, "Untagged"));
        Add("ProyectilElemental", g => Proyectil<ProyectilElemental>(g, "Untagged"));
        Add("BarreraTeko", g => g.AddComponent<TekoMagia1>());
        Add("CajaItems", g => g.AddComponent<PickUp>());
        Add("llave_grande", g => { LevelScene.Caja(g, new Vector3(2, 4, 2)); g.AddComponent<llave>(); });
        Add("JarronRoto", g => Rellenar(g.AddComponent<ObjetoDestruido>()));
        Add("ImagenItemPremio", g => g.AddComponent<ImagenItemPremio>());
        Add("AICofre", g =>
        {
            g.AddComponent<NavMeshAgent>();
            var c = g.AddComponent<AICofre>();
            // Two trigger spheres: the small one at the default radius, the large one at 1.5.
            c._coliderChico = g.AddComponent<SphereCollider>();
            c._coliderGrande = g.AddComponent<SphereCollider>();
            c._coliderGrande.radius = 1.5f;
            c._coliderChico.isTrigger = c._coliderGrande.isTrigger = true;
            // Layer 2, as Caja gives triggers, so raycasts pass through the chest.
            g.layer = 2;
            c._particulaPickupPrefab = c._particulaDesaparecer = Get("Efecto");
        });

        // Floating texts and reward images.
        foreach (string t in new[] { "Damage", "Vida", "Mana", "Coins", "Bloqueo", "Critico", "DamageAumentoElemento" })
            AddUi("Prefabs/PopupTextParent" + t, g => g.AddComponent<FloatingText>());
        AddUi("Prefabs/PopupConTodo", g => g.AddComponent<FloatingPopUp>());
        AddUi("Nivel/SpritePremioCanvas", g => g.AddComponent<SpritePremioCanvas>());

        // Panels.
        AddUi("Nivel/PanelPausa", g => g.AddComponent<PanelPausa>());
        AddUi("Nivel/PanelCargaDeVideo", g => g.AddComponent<PanelCargaDeVideo>());
        AddUi("Nivel/PanelTiendaGameplay", g => g.AddComponent<PanelTiendaGameplay>());
        AddUi("Nivel/PanelCkeckPoint", g =>
        {
            var p = g.AddComponent<PanelCkeckPoint>();
            p._panelCargaVideoPrefab = Get("PanelCargaDeVideo");
            p._panelTiendaGameplayPrefab = Get("PanelTiendaGameplay");
        });
        AddUi("Nivel/PanelFinalNivel", g =>
        {
            var p = g.AddComponent<PanelFinalNivel>();
            // Three star images named estrella0, estrella1 and estrella2, in that order in the
            // array.
            p._estrellas = Enumerable.Range(0, 3).Select(i => Img("estrella" + i, g.transform).gameObject).ToArray();
            p._imagenItemPrefab = ItemPremio(g.transform);
            p._panelCargaVideoPrefab = Get("PanelCargaDeVideo");
            Boton(Go("botonOKPanelFinalNivel", g.transform, typeof(Image)), p, "CambiarEscena");
        });
        AddUi("Nivel/PanelDuplicadorDePremios", g => g.AddComponent<PanelDuplicadorDePremios>()._imagenItemPrefab = ItemPremio(g.transform));

        // Touch controls: type 1 (JoystickController, potion buttons wired by code), type 2 (floating
        // joystick, attack button, BotonPocion on the potion buttons).
        AddUi("Nivel/ControlTipo1", g =>
        {
            // false: the type 1 potion buttons get no BotonPocion.
            Controles(g, false);
            var j = Go("joystick", g.transform).AddComponent<JoystickController>();
            j._conjuntoBotonesScrip = Go("ConjuntoBotones", g.transform).AddComponent<ConjuntoBotones>();
        });
        AddUi("Nivel/ControlTipo2", g =>
        {
            // true: the type 2 potion buttons get BotonPocion wired to TomarPocion.
            Controles(g, true);
            var j = Go("joystick", Go("initTouch", g.transform).transform).AddComponent<JoystickControllerTipo2>();
            j._JoistickBack = Img("fondoJoystick", j.transform);
            j._JoistickBack.rectTransform.sizeDelta = new Vector2(400, 400);
            // The attack button sits two levels down its frame (the level-1 tutorial looks for it there).
            var ataque = Go("Ataque", g.transform).AddComponent<AtaqueBasico>();
            Boton(Go("BotonAtaque", Go("mascaraAtaque", ataque.transform).transform, typeof(Image)), ataque, "AtaqueBasicoDelHeroe");
        });

        // The heroes, one prefab for each ascension and control type: the NavMeshAgent version of Helset
        // and Eteria for type 1, their Character version with CharacterController and Navegacion for type 2.
        foreach (string h in Heroes)
            for (int a = 0; a < 3; a++)
            {
                // The closure runs only when the prefab is built, and reads the hero name from
                // this copy.
                string heroe = h;
                // Three ascensions per hero, keyed like "Prefabs/Heroes/Teko/2/Player"; the
                // builder receives the control type and hands it to Heroe.
                Prefabs.AddPorTipoDeControl("Prefabs/Heroes/" + h + "/" + a + "/Player", tipo => Prefab.Create("Player", g => Heroe(g, heroe, tipo)));
            }
    }

    static void Heroe(GameObject g, string nombre, int tipoDeControl)
    {
        g.tag = "Player";
        g.AddComponent<UserManager>();
        g.AddComponent<PlayerController>();
        g.AddComponent<Animator>();
        // Type 2 moves with a CharacterController and Navegacion; type 1 gets a solid 1 by 2 by 1
        // box instead. Both get a NavMeshAgent.
        if (tipoDeControl == 2)
        {
            g.AddComponent<CharacterController>();
            g.AddComponent<Navegacion>();
        }
        else LevelScene.Caja(g, new Vector3(1, 2, 1), false);
        g.AddComponent<NavMeshAgent>();
        new GameObject("Piel", typeof(MeshRenderer)).transform.SetParent(g.transform, false);
        // Picks the class by name: Helset on type 2 gives HeroeHelsetCharacter, Helset on type 1
        // gives HeroeHelset, and Teko gives HeroeTeko on either type.
        string version = tipoDeControl == 2 && (nombre == "Helset" || nombre == "Eteria") ? "Character" : "";
        Type clase = typeof(Heroe).Assembly.GetType("Heroe" + nombre + version);
        var heroe = (Heroe)g.AddComponent(clase);
        // Each Campo call only lands when the chosen class declares that public field.
        Campo(heroe, "_misilPrefab", Get("ProyectilHeroe"));
        Campo(heroe, "_partiSlot0ProyectilPrefab", Get("ProyectilTeko"));
        if (nombre == "Teko") Campo(heroe, "_partiSlot1Prefab", Get("BarreraTeko"));
        if (nombre == "Eteria" || nombre == "Mondo") Campo(heroe, "_magia_0_misilPrefab", Get("ProyectilMagia0"));
        // Helset's sword: a trigger in front of him that his attack's animation events turn on and off.
        if (nombre == "Helset")
        {
            var espada = new GameObject("Sword");
            espada.transform.SetParent(g.transform, false);
            // 1.5 units ahead along local z, with a 1.5 by 2 by 2 trigger box.
            espada.transform.localPosition = new Vector3(0, 0, 1.5f);
            LevelScene.Caja(espada, new Vector3(1.5f, 2, 2));
            Campo(heroe, "_combateEspadaScrip", espada.AddComponent<CombateEspada>());
        }
        // Last, so only references still unset fall back to Efecto or a blank clip.
        Rellenar(heroe);
    }

    static void Proyectil<T>(GameObject g, string tag) where T : Component
    {
        g.tag = tag;
        // Layer 2 and a trigger sphere of radius 0.3, with a Rigidbody so trigger contacts
        // register.
        g.layer = 2;
        g.AddComponent<Rigidbody>();
        var c = g.AddComponent<SphereCollider>();
        c.radius = 0.3f;
        c.isTrigger = true;
        g.AddComponent<T>();
    }

    // The spell slots, potion buttons and their counters of a control prefab, in its InterfaceControl.
    static void Controles(GameObject g, bool botonPocion)
    {
        var ic = g.AddComponent<InterfaceControl>();
        // Two spell slots, each nested Marco_s, mascaraSlot s, relleno s, Frente_boton_s; the
        // front holds the Image, the BotonMagia and its slot cast from s.
        for (int s = 0; s < 2; s++)
        {
            Image marco = Img("Marco_" + s, g.transform);
            GameObject frente = Go("Frente_boton_" + s, Go("relleno" + s, Go("mascaraSlot" + s, marco.transform).transform).transform, typeof(Image));
            var magia = frente.AddComponent<BotonMagia>();
            magia._slot = (BotonMagia.SLOT)s;
            Boton(frente, magia, "EjecutarMagia");
            // The slot's images are its frame and its front, in that order.
            Image[] imagenes = { marco, frente.GetComponent<Image>() };
            // The slot's GO field points at the frame, not at the button front.
            if (s == 0) { ic._marcoSlot0 = marco; ic._imagenesSlot0 = imagenes; ic._botonMagia0GO = marco.gameObject; }
            else { ic._marcoSlot1 = marco; ic._imagenesSlot1 = imagenes; ic._botonMagia1GO = marco.gameObject; }
        }
        foreach (BotonPocion.TIPO_POCION tipo in new[] { BotonPocion.TIPO_POCION.VIDA, BotonPocion.TIPO_POCION.MANA })
        {
            // Names follow the potion: PocionVidaCont holds BotonPocionVida and TextoPocionVida,
            // and likewise for Mana.
            string n = tipo == BotonPocion.TIPO_POCION.VIDA ? "Vida" : "Mana";
            GameObject cont = Go("Pocion" + n + "Cont", g.transform);
            GameObject boton = Go("BotonPocion" + n, cont.transform, typeof(Image), typeof(Button));
            if (botonPocion) { var pocion = boton.AddComponent<BotonPocion>(); pocion._tipo = tipo; Boton(boton, pocion, "TomarPocion"); }
            Text texto = Txt("TextoPocion" + n, cont.transform);
            // The GO field gets the container, the parent of both the button and its counter.
            if (tipo == BotonPocion.TIPO_POCION.VIDA) { ic._botonPocionVida = boton.GetComponent<Button>(); ic._tectPocionVida = texto; ic._botonPocionVidaGO = cont; }
            else { ic._botonPocionMana = boton.GetComponent<Button>(); ic._tectPocionMana = texto; ic._botonPocionManaGO = cont; }
        }
    }

    // An item cell of the end panels: a CanvasGroup; child 1 the picture, child 3 the amount.
    static GameObject ItemPremio(Transform padre)
    {
        // The four children are added in a fixed order, fondo 0, imagen 1, marco 2, cantidad 3;
        // adding or reordering one shifts the indices the panels rely on.
        GameObject c = Go("item", padre, typeof(CanvasGroup));
        Img("fondo", c.transform);
        Img("imagen", c.transform);
        Img("marco", c.transform);
        Txt("cantidad", c.transform);
        return c;
    }
}
