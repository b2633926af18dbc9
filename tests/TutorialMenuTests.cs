/*
 * Runs the menu tutorials from profiles set up as they would be after a given number of levels.
 * ArrancarTrasNiveles unlocks the levels, sets the control type, and marks the level 1 tutorial
 * done. It then lets the test adjust other flags, saves, and restarts from that folder. Each test
 * clicks through its tutorial's bubbles and buttons in order. It then checks the result in the
 * data, the tutorial flag after another restart, or a landmark event that Paso finds in the DDNA
 * queue.
 */
using System;
using System.Linq;
using DeltaDNA;
using Xunit;

// The menu tutorials: each runs its steps while its profile flag is unset, and sets it at the end.
public class TutorialMenuTests
{
    /// A profile saved as the player leaves it after the given levels, then the game started again.
    static string ArrancarTrasNiveles(int niveles, int tipoDeControl, Action<DatosDeUsuario> flags)
    {
        string carpeta = Juego.Arrancar();
        // Levels 1 to niveles are passed in order, as if each had been completed.
        for (int n = 1; n <= niveles; n++) Juego.Datos.DesbloquearSiguienteNivel(n.ToString());
        DatosDeUsuario d = Juego.Datos._datosDeUsuario;
        d._tipoDeControl = tipoDeControl;
        d._tutorialNivel1 = true;
        // flags runs after the fixed settings, so a test can override any of them before the save.
        flags(d);
        Juego.Datos.SaveDatosDeUsuario();
        Juego.Arrancar(carpeta: carpeta);
        return carpeta;
    }

    static bool Paso(string nombre)
    {
        // Paso matches any ftueLandmark event whose text contains the step name. A name contained
        // in a longer one would also match, so "Empieza_carga_3" would match an event containing
        // "Empieza_carga_30".
        return DDNA.Instance.StandInQueue.Any(e => e.Contains("ftueLandmark") && e.Contains(nombre));
    }

    [Fact]
    public void UnPerfilNuevoNoVeTutorialesDeMenu()
    {
        Juego.Arrancar();
        // A new profile reaches the menu with no tutorial bubble.
        Assert.DoesNotContain("bocadillo", Juego.Run("wait 2", "screen"));
    }

    [Fact]
    public void TutorialAddRunasEquipaLaRunaYNoVuelve()
    {
        string carpeta = ArrancarTrasNiveles(1, 1, d => { d._tutorialAddRunasCompletado = false; d._tutorialNivel3 = false; d._tutorialMision = false; });
        // The first bubble is passed before its rune picture shows: the picture no longer comes up afterwards.
        Juego.Run("tap DebugMisiones ConstruirRuna", "wait 0.7", "click bocadillo", "click BotonHeroes", "wait 1", "click Helset", "wait 1",
            "click Canvas/FichaHeroe(Clone)/runas/runaCont0/borde", "wait 1", "click 21", "click botonEquipar", "wait 1",
            "click bocadillo", "click cerrar", "click BotonMain", "wait 1", "click botonPlay");
        // Pressing play must log the Empieza_carga_3 landmark, without the rune prize picture
        // coming up.
        Assert.True(Paso("Empieza_carga_3"));
        Assert.Null(UnityEngine.GameObject.Find("PanelPremioSoloCuadro(Clone)"));
        Assert.Equal(21, Juego.Datos.GetParametroDeHeroe("Helset").GetRunaSlot(0)._referencia);
        // After a restart the completed flag is kept, and no bubble comes back.
        Juego.Arrancar(carpeta: carpeta);
        Assert.True(Juego.Datos._datosDeUsuario._tutorialAddRunasCompletado);
        Assert.DoesNotContain("bocadillo", Juego.Run("wait 2", "screen"));
    }

    [Fact]
    public void TutorialCraftingFabricaYEquipaUnaRuna()
    {
        string carpeta = ArrancarTrasNiveles(2, 1, d => { d._tutorialCrafting = false; d._tutorialNivel3 = false; d._tutorialMision = false; });
        Juego.Run("wait 1", "click bocadillo", "click botonCrafting", "wait 1", "click 25", "click BotonCrear", "wait 1.5",
            "click bocadillo", "wait 0.5", "click BotonOkPanelPremio", "click slot0", "wait 1", "click BotonOkPanelPremio",
            "click cerrar", "click BotonHeroes", "wait 1", "click Helset", "wait 1",
            "click Canvas/FichaHeroe(Clone)/runas/runaCont1/borde", "wait 1", "click 25", "click botonEquipar", "wait 1",
            "click bocadillo", "click cerrar", "click BotonMain", "wait 1", "click botonPlay");
        Assert.True(Paso("Empieza_carga_5"));
        // The tutorial's rune 25 ends up in Helset's second slot.
        Assert.Equal(25, Juego.Datos.GetParametroDeHeroe("Helset").GetRunaSlot(1)._referencia);
        Juego.Arrancar(carpeta: carpeta);
        Assert.True(Juego.Datos._datosDeUsuario._tutorialCrafting);
    }

    [Fact]
    public void TutorialMisionLlevaAReclamarUnaMision()
    {
        // The gatcha tutorial flag is set, so that tutorial does not start alongside the mission
        // one.
        ArrancarTrasNiveles(3, 1, d => { d._tutorialMision = false; d._tutorialGatchaDesbloquearHeroeTomoExp = true; });
        Juego.Run("tap DebugMisiones SubirNivelDeHeroe", "tap DebugMisiones SubirNivelDeHeroe", "wait 1.5", "click botonMisiones", "wait 1",
            "click bocadillo", "click cerrar", "click BotonHeroes", "wait 1", "click Helset", "click magia0Subir",
            "click magia0Subir", "click cerrar", "click BotonMain", "wait 1", "click botonMisiones", "wait 1",
            "click boMiRec1", "click cerrar", "click botonPlay");
        // The claimed mission pays 7 gems, giving 150 plus 7.
        Assert.Equal(157, Juego.Datos.GetGemasInventatio());
        Assert.True(Juego.Datos._datosDeUsuario._tutorialMision);
    }

    [Fact]
    public void TutorialGatHerExpDesbloqueaAEteriaYLeDaExperiencia()
    {
        string carpeta = ArrancarTrasNiveles(3, 2, d => { d._tutorialNivel2 = true; });
        Juego.Run("wait 1.5", "click botonRegalo", "wait 1", "click gatcha0", "wait 1",
            "click BotonOkPanelPremio", "click BotonOkPanelPremio", "wait 1", "click bocadillo", "click BotonHeroes", "wait 1",
            "click Eteria", "wait 20", "click bocadillo", "click Eteria", "wait 1", "click ButtonAbrirPanelTomosExp", "wait 1",
            "click Button0", "wait 2.5", "click bocadillo", "click cerrarPanelTomosExp", "click cerrar");
        Assert.True(Juego.Datos.HeroeDesbloqueado("Eteria"));
        // The tutorial unlocks Eteria and gives her 50 experience, the same amount one copy of
        // item 602 gives in the menu test.
        Assert.Equal(50, Juego.Datos.GetParametroDeHeroe("Eteria").Experiencia);
        // Once the tutorial is over, the heroes button no longer runs its step (which locked every other button).
        Juego.Run("wait 1", "click BotonHeroes", "wait 1", "click Helset", "wait 1");
        Assert.NotNull(UnityEngine.GameObject.Find("FichaHeroe(Clone)"));
        Juego.Arrancar(carpeta: carpeta);
        Assert.True(Juego.Datos._datosDeUsuario._tutorialGatchaDesbloquearHeroeTomoExp);
    }

    [Fact]
    public void TutorialFTUEManagerApuntaLaVueltaAlMenu()
    {
        ArrancarTrasNiveles(1, 2, d => { });
        Juego.Run("wait 1");
        // A profile after one level logs the Termina_carga_2 landmark within the first second.
        Assert.True(Paso("Termina_carga_2"));
    }
}
