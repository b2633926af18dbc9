/*
 * Plays level scenes through the same command runner. JugarNivel1 starts a profile, stores the
 * control type and any profile changes, restarts from the saved folder, and taps through the
 * campaign into level 1. The other tests build on it. They use fixed joystick drags and waits to
 * walk the hero to enemies, keys, doors and the end, so those distances and times are tied to
 * level 1's layout. Espadazo taps the basic attack and fires the sword collider's two Player
 * events by hand. Checks read live components such as PlayerController, UserManager, Enemigo and
 * GameController, and the level's JSON data.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The level jobs: the player picks level 1 in the menu, plays it and comes back.
public class NivelTests
{
    /// From the start to level 1, with the profile's control type, until the hero can move.
    internal static void JugarNivel1(int tipoDeControl = 2, Action<DatosController> perfil = null)
    {
        string carpeta = Juego.Arrancar();
        // The control type and the perfil changes are written before the save. The restart then
        // reads them the way a stored profile is read at start-up.
        DatosController._instanceRef._datosDeUsuario._tipoDeControl = tipoDeControl;
        if (perfil != null) perfil(DatosController._instanceRef);
        DatosController._instanceRef.SaveDatosDeUsuario();
        Juego.Arrancar(carpeta: carpeta);
        // "wait 3" leaves time for the level to load before the hero can move.
        Juego.Run("tap Canvas IrACampain", "tap 1 CrearPanelNiveles", "tap Canvas/1/content/1 IrANivel", "tap PanelPrenivelInfo(Clone) Play", "wait 3");
    }

    /// <summary>
    /// Heroe reads the position live on each use, not as a snapshot.
    /// </summary>
    internal static Vector3 Heroe { get { return PlayerController._instance.transform.position; } }
    /// <summary>
    /// Enemigos searches the scene again on each call, so enemies that are no longer in the scene
    /// stop being counted.
    /// </summary>
    internal static Enemigo[] Enemigos { get { return UnityEngine.Object.FindObjectsOfType<Enemigo>(); } }

    internal static void Espadazo()
    {
        // The sword collider is switched on and off by sending the two Player events directly, 0.1
        // s apart. The final second separates one swing from the next when Espadazo is called in a
        // loop.
        Juego.Run("tap Ataque AtaqueBasicoDelHeroe", "event Player ColliderEspadaActiva", "wait 0.1", "event Player ColliderEspadaDesactiva", "wait 1");
    }

    [Fact]
    public void ElNivelEmpiezaConElHeroeElHUDYLosDatosDelNivel()
    {
        JugarNivel1();
        string s = Juego.Run("screen");
        Assert.Equal("1", SceneManagerCustom.GetNombreEscenaActualSTATIC());
        // A new hero starts level 1 with 320 health text and 0 coins, and movement is already
        // active.
        Assert.Contains("Canvas/TextoVida: 320", s);
        Assert.Contains("Canvas/TextoCoins: 0", s);
        Assert.True(PlayerController._instance._movimientoActivo);
        DatosDeNivel datos = JsonUtility.FromJson<DatosDeNivel>(SaveLoad.LoadResourceTextfile("DatosDeNivel/", "1"));
        // The number of enemies in the scene must equal the entries in the DatosDeNivel/1
        // resource.
        Assert.Equal(datos._enemigos.Count, Enemigos.Length);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(1)]
    public void ElHeroeSeMueveConElJoystickDeCadaTipoDeControl(int tipo)
    {
        JugarNivel1(tipo);
        // A two-second upward drag must carry the hero past z 6 for each control type.
        Juego.Run("drag joystick 0 100", "wait 2");
        Assert.True(Heroe.z > 6, "z = " + Heroe.z);
        Juego.Run("release joystick", "wait 1");
        float z = Heroe.z;
        Juego.Run("wait 1");
        // After release, the position must hold to one decimal place, because the precision
        // argument rounds both values to one digit.
        Assert.Equal(z, Heroe.z, 1);
    }

    [Fact]
    public void ElAtaqueYLaMagiaDanANLosEnemigosYGastanMana()
    {
        JugarNivel1();
        // This walk of 3.6 s at drag 60 brings the hero to the enemies. Several tests reuse the
        // same walk.
        Juego.Run("drag joystick 0 60", "wait 3.6", "release joystick", "wait 2");
        Enemigo[] enemigos = Enemigos;
        // The health snapshot keeps the array order, so index i in the check matches the same
        // enemy.
        float[] vidas = enemigos.Select(e => e._currVida).ToArray();
        Espadazo();
        // Every enemy in the scene must lose health from this one swing. The walk therefore has to
        // end with all of level 1's enemies in reach.
        Assert.All(enemigos.Select((e, i) => e._currVida < vidas[i]), Assert.True);
        float mana = UserManager._instance.ManaActual;
        Juego.Run("tap Frente_boton_0 EjecutarMagia", "event Player EjecutarParticulaSlot0", "wait 0.5");
        // The spell is fired through the EjecutarParticulaSlot0 event, and mana must drop by
        // exactly CosteManaMagia0.
        Assert.Equal(mana - UserManager._instance.CosteManaMagia0, UserManager._instance.ManaActual);
    }

    /// Level 1's enemies are Fuego: Eteria (Agua) hits them plainly, Mondo (Tierra) with the element bonus.
    [Theory]
    [InlineData("Eteria", "45")]
    [InlineData("Mondo", "75")]
    public void LaMagia0DeEteriaYDeMondoQuitaVidaAUnEnemigo(string heroe, string dano)
    {
        // The hero is unlocked and chosen in the profile before the save, so the level starts with
        // that hero.
        JugarNivel1(2, d => { d.GetParametroDeHeroe(heroe)._desbloqueado = true; d.HeroeAJugar = heroe; });
        Juego.Run("drag joystick 0 60", "wait 3.6", "release joystick", "wait 2");
        float vida = Enemigos.Sum(e => e._currVida);
        string s = Juego.Run("click Frente_boton_0", "event Player Magia0Paso1", "wait 0.5", "screen");
        Assert.True(Enemigos.Sum(e => e._currVida) < vida);
        // The popup shows the damage of the spell: 45 for Eteria and 75 for Mondo.
        Assert.Contains("PopupConTodo(Clone)/_text: " + dano, s);
    }

    [Fact]
    public void MatarEnemigosYAbrirCofresAvanzanSusMisiones()
    {
        // Two missions that each need 6 are added. Mission 0 is the enemy mission because it is
        // added first, and mission 1 is the chest mission.
        JugarNivel1(2, d => { foreach (var t in new[] { MisionManager.TipoDeMision.Derrotar_N_Enemigos, MisionManager.TipoDeMision.Abrir_N_Cofres })
            d._datosDeUsuario.AddMisionEnCurso(new Mision(t.ToString()) { _tipoDeMision = t, _elementosRequeridos = 6 }); });
        Juego.Run("drag joystick 0 60", "wait 3.6", "release joystick", "wait 2");
        for (int i = 0; i < 6; i++) Espadazo();
        string s = Juego.Run("click BotonPausa", "tap PanelPausa(Clone) IrAMenuPrincipal", "wait 1", "tap Canvas CrearPanelMisiones", "wait 1", "screen");
        // Mission progress is read in the menu after leaving through the pause panel, which shows
        // what the six swings counted.
        Assert.Contains("mision0/_textoElementos: 2/6", s);
        Assert.Contains("mision1/_textoElementos: 1/6", s);
    }
}

public class NivelPartidaTests
{
    /// <summary>
    /// Reads the current GameController instance on each use.
    /// </summary>
    static GameController Juego_ { get { return GameController._instanceRef; } }

    [Fact]
    public void LosEnemigosPersiguenMuerenYDanExperiencia()
    {
        NivelTests.JugarNivel1();
        // Enemies patrol while the hero stands at the start, and all of them leave PATROL once he
        // walks up.
        Assert.All(NivelTests.Enemigos, e => Assert.Equal(Enemigo.ENEMY_STATE.PATROL, e.CurrentState));
        Juego.Run("drag joystick 0 60", "wait 3.6", "release joystick", "wait 2");
        Assert.All(NivelTests.Enemigos, e => Assert.NotEqual(Enemigo.ENEMY_STATE.PATROL, e.CurrentState));
        for (int i = 0; i < 6; i++) NivelTests.Espadazo();
        Juego.Run("wait 5");
        Assert.Empty(NivelTests.Enemigos);
        // Six swings and a five-second wait clear the scene. The level's experience is 14, the
        // same figure the end panel shows.
        Assert.Equal(14, Juego_.ExperienciaDeNivel);
    }

    [Fact]
    public void UnEnemigoAturdidoVuelveEnSuTiempo()
    {
        NivelTests.JugarNivel1();
        Enemigo e = NivelTests.Enemigos[0];
        // A one-second stun is still on at 0.5 s and over by 1.5 s.
        e.Paralizar(1f);
        Juego.Run("wait 0.5");
        Assert.Equal(Enemigo.ENEMY_STATE.STUNED, e.CurrentState);
        Juego.Run("wait 1");
        Assert.NotEqual(Enemigo.ENEMY_STATE.STUNED, e.CurrentState);
    }

    [Fact]
    public void MonedasLlavePuertaYCheckpointSiguenAlHUD()
    {
        NivelTests.JugarNivel1();
        Juego.Run("drag joystick 0 60", "wait 1.4");
        // After 1.4 s of walking, the small key has been picked up.
        Assert.Equal(1, Juego_.LlaveChica);
        Juego.Run("wait 2", "release joystick", "wait 1");
        string s = Juego.Run("screen");
        // By the end of the walk, 26 coins have been picked up and the key is spent (x0). The
        // small door is open and a checkpoint is set.
        Assert.Contains("Canvas/TextoCoins: 26", s);
        Assert.Contains("Canvas/TextoLlaveChica: x0", s);
        Assert.True(UnityEngine.Object.FindObjectOfType<PuertaChica>()._puertaAbierta);
        Assert.NotNull(CheckPoint._checkpointActual);
    }

    [Fact]
    public void LaLlaveChicaNoAbreLaPuertaGrande()
    {
        NivelTests.JugarNivel1();
        PuertaGrande puerta = UnityEngine.Object.FindObjectOfType<PuertaGrande>();
        // One key is given directly, and the hero is placed 3 units short of the big door, facing
        // it along z.
        Juego_.LlaveChica = 1;
        PlayerController._instance.transform.position = puerta.transform.position - new UnityEngine.Vector3(0, 0, 3);
        Juego.Run("drag joystick 0 60", "wait 2", "release joystick");
        // Walking into the big door must neither open it nor spend the key, and the hero must stay
        // on the near side.
        Assert.False(puerta._puertaAbierta);
        Assert.Equal(1, Juego_.LlaveChica);
        Assert.True(NivelTests.Heroe.z < puerta.transform.position.z);
        // The key bubble hidden and shown again at once stays shown.
        BocadilloLlavePuerta bocadillo = BocadilloLlavePuerta._instanceRef;
        bocadillo.Ejecutar(false, true);
        Juego.Run("wait 0.1");
        bocadillo.Ejecutar(true, true);
        Juego.Run("wait 1");
        // The bubble's alpha is checked to 2 decimal places after a one-second wait. The show call
        // must win over the hide started 0.1 s before it.
        Assert.Equal(1f, bocadillo._imagen.color.a, 2);
    }

    [Fact]
    public void UnProyectilConElementoFuerteHaceMasDano()
    {
        NivelTests.JugarNivel1(2, d => { d.GetParametroDeHeroe("Eteria")._desbloqueado = true; d.HeroeAJugar = "Eteria"; });
        // The seed is fixed once, so the random draws in the two hits repeat from run to run.
        UnityEngine.Random.InitState(3);
        UserManager heroe = UserManager._instance;
        float[] danos = new float[2];
        Constantes.TIPO_ELEMENTO[] elementos = { Constantes.TIPO_ELEMENTO.Tierra, Constantes.TIPO_ELEMENTO.Fuego };
        for (int i = 0; i < 2; i++)
        {
            float vida = heroe.VidaActual;
            // Each projectile is spawned on the hero with power 40, and its damage is taken as the
            // drop in health over 0.2 s.
            var p = UnityEngine.Object.Instantiate(Prefabs.Get("Nivel/ProyectilElemental"), NivelTests.Heroe, UnityEngine.Quaternion.identity);
            p.GetComponent<ProyectilElemental>().Init(elementos[i], 40);
            Juego.Run("wait 0.2");
            danos[i] = vida - heroe.VidaActual;
        }
        Assert.True(danos[0] > 0);
        // The Fuego hit on Eteria must do 2.5 times the Tierra hit, to 2 decimal places.
        Assert.Equal(danos[0] * 2.5f, danos[1], 2);
    }

    [Fact]
    public void LaPocionCuraYSinPocionesOConVidaLlenaNoSeGasta()
    {
        NivelTests.JugarNivel1();
        Juego.Run("tap BotonPocionVida TomarPocion");
        // With no potion 600, the tap does nothing and the count stays 0.
        Assert.Equal(0, DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(600)._cantidad);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(DatosController._instanceRef.GetCopiaDePocion(600), 2);
        Juego.Run("tap BotonPocionVida TomarPocion");
        // At full health the tap spends nothing, so both potions remain.
        Assert.Equal(2, DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(600)._cantidad);
        // After the walk, the DamageToPlayer event of minion_orco_guerrero hurts the hero, so a
        // potion has something to heal.
        Juego.Run("drag joystick 0 60", "wait 3.6", "release joystick", "wait 2", "event minion_orco_guerrero DamageToPlayer", "wait 0.5");
        float vida = UserManager._instance.VidaActual;
        Assert.True(vida < UserManager._instance.VidaMaxima);
        Pocion pociones = DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(600);
        int antes = pociones._cantidad; // la caja de items del camino puede haber dado otra
        Juego.Run("tap BotonPocionVida TomarPocion");
        Assert.True(UserManager._instance.VidaActual > vida);
        // Healing must raise health and use exactly one potion from the count taken just before.
        Assert.Equal(antes - 1, pociones._cantidad);
    }

    [Fact]
    public void LaPausaParaElTiempoYVuelveAlMenu()
    {
        NivelTests.JugarNivel1();
        Juego.Run("tap Canvas MostrarPanelPausa");
        // Pausing sets timeScale to 0, and closing the panel sets it back to 1.
        Assert.Equal(0f, UnityEngine.Time.timeScale);
        Juego.Run("tap PanelPausa(Clone) Cerrar");
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        Juego.Run("tap Canvas MostrarPanelPausa", "tap PanelPausa(Clone) IrAMenuPrincipal", "wait 1");
        // Leaving from the pause panel loads the MenuPrincipal scene.
        Assert.Equal("MenuPrincipal", SceneManagerCustom.GetNombreEscenaActualSTATIC());
    }
}

public class NivelFinalTests
{

    /// The hero walks into the laser of the checkpoint's turret until he dies.
    static void Morir()
    {
        NivelTests.JugarNivel1();
        // The hero walks forward, turns with the second drag, then stands in the laser. The
        // 12-second wait ends in GAMEOVER, and the further 4 s leave time for the checkpoint
        // panel.
        Juego.Run("drag joystick 0 60", "wait 2.4", "drag joystick 60 0", "wait 3", "release joystick", "wait 12");
        Assert.Equal(GameController.ESTADO_DE_JUEGO.GAMEOVER, GameController._instanceRef._estadoDeJuego);
        Juego.Run("wait 4");
    }

    [Fact]
    public void TrasMorirSeContinuaEnElCheckpointPorUnaGema()
    {
        Morir();
        Assert.NotNull(GameObject.Find("PanelCkeckPoint(Clone)"));
        Juego.Run("tap PanelCkeckPoint(Clone) ContinuarPagandoCoins", "wait 1");
        // Continuing spends one gem (150 to 149), restores full health, and puts the hero back at
        // the checkpoint's z to one decimal place.
        Assert.Equal(149, DatosController._instanceRef.GetGemasInventatio());
        Assert.Equal(GameController.ESTADO_DE_JUEGO.PLAYNIVEL, GameController._instanceRef._estadoDeJuego);
        Assert.Equal(UserManager._instance.VidaMaxima, UserManager._instance.VidaActual);
        Assert.Equal(CheckPoint._checkpointActual.transform.position.z, NivelTests.Heroe.z, 1);
    }

    [Fact]
    public void TrasMorirSeContinuaViendoUnVideo()
    {
        Morir();
        Juego.Run("tap PanelCkeckPoint(Clone) VerVideo", "wait 3");
        // Continuing by video costs no gems, so the count stays at 150.
        Assert.Equal(150, DatosController._instanceRef.GetGemasInventatio());
        Assert.Equal(GameController.ESTADO_DE_JUEGO.PLAYNIVEL, GameController._instanceRef._estadoDeJuego);
        Assert.Equal(UserManager._instance.VidaMaxima, UserManager._instance.VidaActual);
    }

    [Fact]
    public void TrasMorirComprarGemasFallaSinPagoYSePuedeVolverAlMenu()
    {
        Morir();
        Juego.Run("tap PanelCkeckPoint(Clone) AccionBotonComprarGemas", "wait 1", "tap PanelTiendaGameplay(Clone) Comprar", "wait 1");
        // With no payment, buying gems from the level shop leaves 150 gems. The checkpoint panel
        // can still lead back to the menu.
        Assert.Equal(150, DatosController._instanceRef.GetGemasInventatio());
        Juego.Run("tap PanelTiendaGameplay(Clone) Cerrar", "tap PanelCkeckPoint(Clone) IrAMain", "wait 1");
        Assert.Equal("MenuPrincipal", SceneManagerCustom.GetNombreEscenaActualSTATIC());
    }

    [Fact]
    public void AlLlegarAlFinalSeCompletaElNivelSeGuardaYSeDesbloqueaElSiguiente()
    {
        NivelTests.JugarNivel1();
        Juego.Run("drag joystick 0 60", "wait 3.6", "release joystick", "wait 2");
        for (int i = 0; i < 6; i++) NivelTests.Espadazo();
        // After the enemies are cleared, another 7.2 s of walking reaches the end of the level.
        Juego.Run("drag joystick 0 60", "wait 7.2", "release joystick", "wait 3");
        Assert.Equal(GameController.ESTADO_DE_JUEGO.FINALNIVEL, GameController._instanceRef._estadoDeJuego);
        Assert.Contains("PanelFinalNivel(Clone)/_textExperienciaNivel: Exp:14", Juego.Run("screen"));
        Juego.Run("tap PanelFinalNivel(Clone) CambiarEscena", "wait 1");
        string s = Juego.Run("screen");
        // 2526 is the profile's 2500 coins plus the 26 picked up in the level.
        Assert.Contains("Canvas/_textoCoins: 2526", s);
        // The restart reads the folder the game now saves to. Level 2 being unlocked and the 2526
        // coins show that the end of the level was saved.
        Juego.Arrancar(carpeta: Application.persistentDataPath);
        Assert.True(DatosController._instanceRef.ComprobarNivelDesbloqueado("2"));
        Assert.Equal(2526, DatosController._instanceRef.GetCoinsInventatio());
    }

    [Fact]
    public void ElVideoDelFinalDuplicaElPremio()
    {
        NivelTests.JugarNivel1();
        Juego.Run("drag joystick 0 60", "wait 3.6", "release joystick", "wait 2");
        for (int i = 0; i < 6; i++) NivelTests.Espadazo();
        Juego.Run("drag joystick 0 60", "wait 7.2", "release joystick", "wait 3");
        Juego.Run("tap PanelFinalNivel(Clone) VerVideo", "wait 3");
        // The duplicator panel's screen lines are joined, and "x2" must appear in at least one of
        // them.
        Assert.Contains("x2", Juego.Run("screen").Split('\n').Where(l => l.StartsWith("Canvas/PanelDuplicadorDePremios(Clone)")).Aggregate("", (a, b) => a + b));
        Juego.Run("tap PanelDuplicadorDePremios(Clone) CambiarEscena", "wait 1");
        Assert.Equal("MenuPrincipal", SceneManagerCustom.GetNombreEscenaActualSTATIC());
    }
}

public class NivelesTests
{
    [Fact]
    public void CadaNivelSeConstruyeConLosEnemigosDeSuFicheroYElJefeSueltaLaLlaveFinal()
    {
        Juego.Arrancar();
        // Levels 1 to 31 are loaded in turn through CargarEscena, and each is checked against its
        // DatosDeNivel file.
        for (int n = 1; n <= 31; n++)
        {
            Juego.Run("tap GameController CargarEscena " + n, "wait 1");
            DatosDeNivel datos = JsonUtility.FromJson<DatosDeNivel>(SaveLoad.LoadResourceTextfile("DatosDeNivel/", n.ToString()));
            Enemigo[] enemigos = NivelTests.Enemigos;
            // The enemy names in the scene and in the file are sorted before comparing, so order
            // does not matter but duplicate counts do.
            Assert.Equal(datos._enemigos.Select(e => e._nombre).OrderBy(x => x), enemigos.Select(e => e.name).OrderBy(x => x));
            // Each enemy's MaxVida must equal the Vida of the first file entry with its name.
            Assert.All(enemigos, e => Assert.Equal(datos._enemigos.First(d => d._nombre == e.name).Vida, e.MaxVida));
        }
        // After the loop the scene is level 31. Its boss is killed by taking away its current
        // health, and the large key must then appear.
        Enemigo jefe = NivelTests.Enemigos.First(e => e.name.StartsWith("boss"));
        jefe.DecreasedVida(jefe._currVida);
        Juego.Run("wait 1");
        Assert.NotNull(GameObject.Find("llave_grande(Clone)"));
    }
}
