/*
 * Scripts play through the level tutorials by feeding command lists to Juego.Run, then check the
 * saved profile flags, the current scene and which tutorial steps were reported. A step counts as
 * reported when an ftueLandmark event naming it sits in the DDNA queue. JugarNivel prepares a
 * profile, saves it and restarts the game from the same folder before entering the level.
 * Espadazos builds repeated sword-swing scripts, and Jugar plays several script sections one after
 * another.
 */
using System;
using System.Linq;
using DeltaDNA;
using Xunit;

// The level tutorials: each runs its steps while its profile flag is unset, and sets it at the end.
public class TutorialNivelTests
{
    static bool Paso(string nombre)
    {
        // A step matches only when an event contains both "ftueLandmark" and the step name wrapped
        // in double quotes, so "Mete_llave_2" cannot match inside a longer quoted name such as
        // "Mete_llave_20".
        return DDNA.Instance.StandInQueue.Any(e => e.Contains("ftueLandmark") && e.Contains("\"" + nombre + "\""));
    }

    /// The sword swings the player gives, with the clip events of each swing: the attack button and the
    /// Character hero's sword collider (control type 2), or a short touch on the joystick and the plain
    /// hero's sword hit (type 1).
    static string[] Espadazos(int n, int tipoDeControl)
    {
        string[] golpe = tipoDeControl == 2
            ? new[] { "click BotonAtaque", "event Player ColliderEspadaActiva", "wait 0.1", "event Player ColliderEspadaDesactiva", "wait 1" }
            : new[] { "drag joystick 0 0", "release joystick", "event Player PlayEspada", "wait 1" };
        // The swing is repeated and flattened into one list: 6 swings with control type 1 give 6 ×
        // 4 = 24 commands.
        return Enumerable.Repeat(golpe, n).SelectMany(l => l).ToArray();
    }

    /// <summary>
    /// Each section is a separate Juego.Run call, run in argument order.
    /// </summary>
    static void Jugar(params string[][] tramos) { foreach (string[] t in tramos) Juego.Run(t); }

    /// A profile that has finished the levels before the given one, from the menu into that level.
    static void JugarNivel(int nivel, int tipoDeControl, Action<DatosDeUsuario> flags)
    {
        string carpeta = Juego.Arrancar();
        // Levels 1 up to the one before nivel are unlocked; for nivel 3, DesbloquearSiguienteNivel
        // receives "1" and then "2".
        for (int n = 1; n < nivel; n++) Juego.Datos.DesbloquearSiguienteNivel(n.ToString());
        Juego.Datos._datosDeUsuario._tipoDeControl = tipoDeControl;
        flags(Juego.Datos._datosDeUsuario);
        Juego.Datos.SaveDatosDeUsuario();
        // Restarting with the saved folder loads the profile just written rather than a fresh one.
        Juego.Arrancar(carpeta: carpeta);
        Juego.Run("wait 1", "click botonPlay", "wait 1", "tap PanelPrenivelInfo(Clone) Play", "wait 3");
    }

    [Fact]
    public void UnPerfilNuevoEmpiezaEnElTutorialDelNivel1YLoTermina()
    {
        string carpeta = Juego.Arrancar(conTutorialNivel1: true);
        // With conTutorialNivel1 a new profile starts straight in the tutorial scene rather than
        // the main menu.
        Assert.Equal("1_tutorial", SceneManagerCustom.GetNombreEscenaActualSTATIC());
        Jugar(new[] { "wait 3", "click bocadillo", "click bocadillo", "drag joystick 0 100", "wait 1", "release joystick", "click bocadillo",
            "click BotonAtaque", "wait 1", "drag joystick 0 100", "wait 1", "release joystick", "wait 1", "click bocadillo", "wait 2" },
            Espadazos(6, 2),
            new[] { "drag joystick 0 100", "wait 1.5", "release joystick", "click bocadillo", "click Frente_boton_0", "event Player EjecutarParticulaSlot0",
            "wait 1", "drag joystick 0 100", "wait 13.5", "release joystick", "wait 3" });
        Assert.True(Paso("Mata_bicho_1") && Paso("Mete_llave_2") && Paso("Aparece_menu_estrellas_1"));
        Juego.Run("click botonOKPanelFinalNivel", "wait 2");
        Assert.Equal("MenuPrincipal", SceneManagerCustom.GetNombreEscenaActualSTATIC());
        Assert.True(Paso("Termina_carga_2"));
        // Restarting from the same folder now lands on the main menu, which shows that tutorial
        // completion was saved.
        Juego.Arrancar(carpeta: carpeta);
        Assert.Equal("MenuPrincipal", SceneManagerCustom.GetNombreEscenaActualSTATIC());
    }

    [Fact]
    public void ElTutorialDelNivel1ConControlTipo1()
    {
        string carpeta = Juego.Arrancar(conTutorialNivel1: true);
        // The control type must be saved and the game restarted before the tutorial runs, or the
        // joystick-touch swings would not match the active controls.
        Juego.Datos._datosDeUsuario._tipoDeControl = 1;
        Juego.Datos.SaveDatosDeUsuario();
        Juego.Arrancar(carpeta: carpeta);
        Jugar(new[] { "wait 3", "click bocadillo", "drag joystick 0 100", "wait 1.5", "release joystick", "wait 0.5", "click bocadillo", "wait 2" },
            Espadazos(6, 1),
            new[] { "drag joystick 0 100", "wait 2", "release joystick", "wait 4", "click Frente_boton_0", "event Player EjecutarParticulaSlot0", "wait 2" },
            Espadazos(6, 1),
            new[] { "drag joystick 0 100", "wait 12", "release joystick", "wait 3" });
        Assert.True(Paso("Pulsa_espada_para_bicho_2") && Paso("Llega_a_boton_1"));
        Juego.Run("click botonOKPanelFinalNivel", "wait 2");
        Assert.True(Juego.Datos._datosDeUsuario._tutorialNivel1);
        Assert.Equal("MenuPrincipal", SceneManagerCustom.GetNombreEscenaActualSTATIC());
    }

    [Fact]
    public void ElTutorialDelNivel2EnseñaLaCarreraYLasLlaves()
    {
        JugarNivel(2, 1, d => d._tutorialNivel2 = false);
        Jugar(new[] { "drag joystick 0 100", "wait 3.2", "release joystick", "wait 1" }, Espadazos(16, 1),
            new[] { "drag joystick 0 100", "wait 4", "release joystick", "wait 1", "click bocadillo", "wait 0.5", "click Frente_boton_1", "wait 0.5",
            "drag joystick 0 100", "wait 5", "release joystick", "wait 3" });
        Assert.True(Paso("Pulsa_boton_correr") && Paso("Mete_llave_4") && Paso("Pulsa_boton_azul_suelo"));
        Juego.Run("click botonOKPanelFinalNivel", "wait 2");
        Assert.True(Juego.Datos._datosDeUsuario._tutorialNivel2);
    }

    [Theory]
    [InlineData(2, "Llega_a_boton_2")]
    [InlineData(3, "Llega_a_boton_3")]
    [InlineData(4, "Llega_a_boton_6")]
    public void LosPasosFTUEDeLosNiveles2a4(int nivel, string ultimoPaso)
    {
        // Control type 2 is used, so every swing goes through BotonAtaque and the sword collider
        // events.
        JugarNivel(nivel, 2, d => d._tutorialGatchaDesbloquearHeroeTomoExp = true);
        // The first fight takes 18 swings on level 4 and 10 on levels 2 and 3.
        Jugar(new[] { "drag joystick 0 100", "wait 3.2", "release joystick", "wait 1" }, Espadazos(nivel == 4 ? 18 : 10, 2));
        // Only level 2 needs a short step backwards before the final walk forward.
        if (nivel == 2) Juego.Run("drag joystick 0 -100", "wait 0.5", "release joystick", "wait 1.2");
        // Level 4 adds a sideways move, a second fight of 10 swings and a step to the right before
        // the final walk.
        if (nivel == 4) Jugar(new[] { "drag joystick -100 40", "wait 0.35", "release joystick", "wait 0.5" }, Espadazos(10, 2),
            new[] { "drag joystick 100 0", "wait 0.4", "release joystick" });
        Juego.Run("drag joystick 0 100", "wait 6", "release joystick", "wait 3");
        Assert.True(Paso(ultimoPaso));
    }

    [Fact]
    public void ElTutorialDelNivel3LlevaAlCofreDeMision()
    {
        JugarNivel(3, 1, d => { d._tutorialNivel3 = false; d.SetTiempoSiguienteCofreMision(-1); });
        // The chest is reached by firing OnTriggerEnter on the cloned chest with Player instead of
        // walking the player into it.
        Juego.Run("click bocadillo", "drag joystick 0 100", "wait 2", "release joystick", "event AICofre(Clone) OnTriggerEnter Player", "wait 3",
            "click bocadillo", "wait 1", "drag joystick 0 100", "wait 3", "release joystick");
        Assert.True(Paso("Alcanza_cofre_movil") && Paso("Mete_llave_5"));
        Assert.True(Juego.Datos._datosDeUsuario._tutorialNivel3);
    }
}
