using System;
using System.Linq;
using DeltaDNA;
using Xunit;

// The menu tutorials (T2): each runs its steps while its profile flag is unset, and sets it at the end.
public class TutorialMenuTests
{
    static string Run(params string[] lineas)
    {
        string salida = "";
        foreach (string l in lineas) salida += Juego.Run(l);
        return salida;
    }

    static DatosController Datos { get { return DatosController._instanceRef; } }

    /// A profile saved as the player leaves it after the given levels, then the game started again.
    static string ArrancarTrasNiveles(int niveles, int tipoDeControl, Action<DatosDeUsuario> flags)
    {
        string carpeta = Juego.Arrancar();
        for (int n = 1; n <= niveles; n++) Datos.DesbloquearSiguienteNivel(n.ToString());
        DatosDeUsuario d = Datos._datosDeUsuario;
        d._tipoDeControl = tipoDeControl;
        d._tutorialNivel1 = true;
        flags(d);
        Datos.SaveDatosDeUsuario();
        Juego.Arrancar(carpeta: carpeta);
        return carpeta;
    }

    static bool Paso(string nombre)
    {
        return DDNA.Instance.StandInQueue.Any(e => e.Contains("ftueLandmark") && e.Contains(nombre));
    }

    [Fact]
    public void UnPerfilNuevoNoVeTutorialesDeMenu()
    {
        Juego.Arrancar();
        Assert.DoesNotContain("bocadillo", Run("wait 2", "screen"));
    }

    [Fact]
    public void TutorialAddRunasEquipaLaRunaYNoVuelve()
    {
        string carpeta = ArrancarTrasNiveles(1, 1, d => { d._tutorialAddRunasCompletado = false; d._tutorialNivel3 = false; d._tutorialMision = false; });
        Run("tap DebugMisiones ConstruirRuna", "wait 1.5", "tap bocadillo Pulsar", "tap BotonHeroes Pulsar", "wait 1", "tap Helset Pulsar", "wait 1",
            "tap Canvas/FichaHeroe(Clone)/runas/runaCont0/borde Pulsar", "wait 1", "tap 21 Pulsar", "tap botonEquipar Pulsar", "wait 1",
            "tap bocadillo Pulsar", "tap cerrar Pulsar", "tap BotonMain Pulsar", "wait 1", "tap botonPlay Pulsar");
        Assert.True(Paso("Empieza_carga_3"));
        Assert.Equal(21, Datos.GetParametroDeHeroe("Helset").GetRunaSlot(0)._referencia);
        Juego.Arrancar(carpeta: carpeta);
        Assert.True(Datos._datosDeUsuario._tutorialAddRunasCompletado);
        Assert.DoesNotContain("bocadillo", Run("wait 2", "screen"));
    }

    [Fact]
    public void TutorialCraftingFabricaYEquipaUnaRuna()
    {
        string carpeta = ArrancarTrasNiveles(2, 1, d => { d._tutorialCrafting = false; d._tutorialNivel3 = false; d._tutorialMision = false; });
        Run("wait 1", "tap bocadillo Pulsar", "tap botonCrafting Pulsar", "wait 1", "tap 25 Pulsar", "tap BotonCrear Pulsar", "wait 1.5",
            "tap bocadillo Pulsar", "wait 0.5", "tap BotonOkPanelPremio Pulsar", "tap slot0 Pulsar", "wait 1", "tap BotonOkPanelPremio Pulsar",
            "tap cerrar Pulsar", "tap BotonHeroes Pulsar", "wait 1", "tap Helset Pulsar", "wait 1",
            "tap Canvas/FichaHeroe(Clone)/runas/runaCont1/borde Pulsar", "wait 1", "tap 25 Pulsar", "tap botonEquipar Pulsar", "wait 1",
            "tap bocadillo Pulsar", "tap cerrar Pulsar", "tap BotonMain Pulsar", "wait 1", "tap botonPlay Pulsar");
        Assert.True(Paso("Empieza_carga_5"));
        Assert.Equal(25, Datos.GetParametroDeHeroe("Helset").GetRunaSlot(1)._referencia);
        Juego.Arrancar(carpeta: carpeta);
        Assert.True(Datos._datosDeUsuario._tutorialCrafting);
    }

    [Fact]
    public void TutorialMisionLlevaAReclamarUnaMision()
    {
        ArrancarTrasNiveles(3, 1, d => { d._tutorialMision = false; d._tutorialGatchaDesbloquearHeroeTomoExp = true; });
        Run("tap DebugMisiones SubirNivelDeHeroe", "tap DebugMisiones SubirNivelDeHeroe", "wait 1.5", "tap botonMisiones Pulsar", "wait 1",
            "tap bocadillo Pulsar", "tap cerrar Pulsar", "tap BotonHeroes Pulsar", "wait 1", "tap Helset Pulsar", "tap magia0Subir Pulsar",
            "tap magia0Subir Pulsar", "tap cerrar Pulsar", "tap BotonMain Pulsar", "wait 1", "tap botonMisiones Pulsar", "wait 1",
            "tap boMiRec1 Pulsar", "tap cerrar Pulsar", "tap botonPlay Pulsar");
        Assert.Equal(157, Datos.GetGemasInventatio());
        Assert.True(Datos._datosDeUsuario._tutorialMision);
    }

    [Fact]
    public void TutorialGatHerExpDesbloqueaAEteriaYLeDaExperiencia()
    {
        string carpeta = ArrancarTrasNiveles(3, 2, d => { d._tutorialNivel2 = true; });
        Datos.AddItemsAlInventarioYCantidad(Datos.GettokenDatosGenerales(Constantes.TIPO_HEROE.Eteria), 15);
        Datos.AddItemsAlInventarioYCantidad(Datos.GetCopiaDePocion(602), 1);
        Run("wait 1.5", "tap botonRegalo Pulsar", "wait 1", "tap gatcha0 Pulsar", "tap DebugTienda CrearPanelPremio", "wait 1",
            "tap BotonOkPanelPremio Pulsar", "tap BotonOkPanelPremio Pulsar", "wait 1", "tap bocadillo Pulsar", "tap BotonHeroes Pulsar", "wait 1",
            "tap Eteria Pulsar", "wait 20", "tap bocadillo Pulsar", "tap Eteria Pulsar", "wait 1", "tap ButtonAbrirPanelTomosExp Pulsar", "wait 1",
            "tap Button0 Pulsar", "wait 2.5", "tap bocadillo Pulsar", "tap cerrarPanelTomosExp Pulsar", "tap cerrar Pulsar");
        Assert.True(Datos.HeroeDesbloqueado("Eteria"));
        Assert.Equal(50, Datos.GetParametroDeHeroe("Eteria").Experiencia);
        Juego.Arrancar(carpeta: carpeta);
        Assert.True(Datos._datosDeUsuario._tutorialGatchaDesbloquearHeroeTomoExp);
    }

    [Fact]
    public void TutorialFTUEManagerApuntaLaVueltaAlMenu()
    {
        ArrancarTrasNiveles(1, 2, d => { });
        Run("wait 1");
        Assert.True(Paso("Termina_carga_2"));
    }
}
