/*
 * Drives the main menu with scripted commands and checks both the screen text and the profile data
 * behind it. Each test first calls Juego.Arrancar. Juego.Run then takes commands such as "tap
 * <object> <method> [argument]", "click", "wait <seconds>" and "screen", and returns text in which
 * "path: text" entries are searched. Between commands, tests read and change the profile directly
 * through Juego.Datos. This lets them give items or move timers forward without playing for them.
 * Expected coin and gem counts are traced from a new profile's 2500 coins and 150 gems, which
 * PerfilTests checks.
 */
using System.Globalization;
using System.Linq;
using DeltaDNA;
using UnityEngine;
using Xunit;

// The menu jobs, run from the start as the player taps them.
public class MenuTests
{
    [Fact]
    public void LasPaginasYElHeroeDelMainCambian()
    {
        Juego.Arrancar();
        // The ScrollSnapRect is looked up once, and the same object is read after every tap.
        ScrollSnapRect paginas = Object.FindObjectOfType<ScrollSnapRect>();
        // The page index is read only after a one-second wait, so the check sees where the scroll
        // ended: page 0 for the shop and page 3 for the campaign.
        Juego.Run("tap Canvas IrAShop", "wait 1");
        Assert.Equal(0, paginas._currentPage);
        Juego.Run("tap Canvas IrACampain", "wait 1");
        Assert.Equal(3, paginas._currentPage);
        // Eteria is unlocked directly in the data rather than through the unlock flow, so
        // HeroeNext on the main page can show her model under Player.
        Juego.Datos.GetParametroDeHeroe("Eteria")._desbloqueado = true;
        Juego.Run("tap Canvas IrAMain", "tap Canvas/Paginas/Contenido/Main HeroeNext", "wait 1");
        Assert.Contains("Player/modelo: Eteria", Juego.Run("screen"));
    }

    [Fact]
    public void LaCampanaAbreLosNivelesYSuInformacion()
    {
        Juego.Arrancar();
        // Tapping the object named 1 builds the world 1 level panel. Level 2 shows a lock and
        // level 1 does not, which matches a new profile with only the first level open.
        string s = Juego.Run("tap Canvas IrACampain", "tap 1 CrearPanelNiveles", "wait 1", "screen");
        Assert.Contains("Canvas/1/_titulo: Mundo 1", s);
        Assert.Contains("Canvas/1/content/2/candado", s);
        Assert.DoesNotContain("Canvas/1/content/1/candado", s);
        // Tapping a level cell opens its info panel, and the test checks the panel's title.
        s = Juego.Run("tap Canvas/1/content/1 IrANivel", "wait 1", "screen");
        Assert.Contains("_tituloNivel: Nivel 1", s);
    }

    [Fact]
    public void UnHeroeSeDesbloqueaConFichasYSubeSuHabilidadConMonedas()
    {
        Juego.Arrancar();
        // Without tokens, the unlock only shows the floating text. This is the same Spanish string
        // LocalizacionTests reads from the table.
        Assert.Contains("Consigue más fichas para desbloquearlo", Juego.Run("tap Canvas IrAHeroes", "tap Eteria DesbloquearHeroe", "screen"));
        // Fifteen Eteria tokens are added. After the unlock the count is back to 0, so the unlock
        // spends exactly the 15 given.
        Juego.Datos.AddItemsAlInventarioYCantidad(Juego.Datos.GetTokenDatosGenerales(Constantes.TIPO_HEROE.Eteria), 15);
        // The long wait gives the unlock time to finish before the hero state is read.
        Juego.Run("tap Eteria DesbloquearHeroe", "wait 20");
        Assert.True(Juego.Datos.HeroeDesbloqueado("Eteria"));
        Assert.Equal(0, Juego.Datos.GetTokensDeInventario(Constantes.TIPO_HEROE.Eteria));

        Juego.Run("tap Helset SeleccionarHeroe", "wait 1");
        // While the hero has not been levelled, tapping the skill button only shows the "Sube de
        // nivel al héroe" prompt.
        Assert.Contains("Sube de nivel al héroe", Juego.Run("tap FichaHeroe(Clone) SubirNivelSkill0", "screen"));
        // After the debug hero level-up, the same tap raises skill 0 from 0 to 1. Coins go from
        // 2500 to 2300, so this first skill level costs 200 coins.
        Juego.Run("tap DebugMisiones SubirNivelDeHeroe", "tap FichaHeroe(Clone) SubirNivelSkill0", "wait 1");
        Assert.Equal(2300, Juego.Datos.GetCoinsInventatio());
        Assert.Equal(1, Juego.Datos.GetParametroDeHeroe("Helset")._nivelMagia0);
    }
}

public class MenuHeroeTests
{
    [Fact]
    public void UnaRunaSeEquipaYSeQuitaDelHeroe()
    {
        Juego.Arrancar();
        Juego.Datos.AddRunaDeInventarioYCantidad(Juego.Datos.GetCopiaDeRuna(21), 1);
        // Health is read before equipping, so the check after equipping is relative: equipping
        // must add exactly 20.
        float vida = Juego.Datos.GetParametroDeHeroe("Helset").VidaMax;
        // runaCont0 is passed as the argument to CrearPanelAddRunas and opens the picker for the
        // hero's first rune slot.
        Juego.Run("tap Canvas IrAHeroes", "tap Helset SeleccionarHeroe", "wait 1", "tap FichaHeroe(Clone) CrearPanelAddRunas runaCont0", "wait 1");
        // AccionDeBoton 21 selects rune 21 in the picker, and AsignarRuna then equips it.
        string s = Juego.Run("tap PanelSeleccionRunas(Clone) AccionDeBoton 21", "tap PanelSeleccionRunas(Clone) AsignarRuna", "wait 1", "screen");
        Assert.Equal(vida + 20, Juego.Datos.GetParametroDeHeroe("Helset").VidaMax);
        Assert.Contains("+ 20", s);
        // The equipped rune leaves the inventory, so its count goes from 1 to 0. Runes are counted
        // through the Item cast and its _cantidad() method, while potions below use the _cantidad
        // field.
        Assert.Equal(0, ((Item)Juego.Datos._datosDeUsuario.Inventario.GetRunaConReferencia(21))._cantidad());

        // Removing the rune from the same slot restores the earlier health and returns the copy to
        // the inventory (0 to 1).
        Juego.Run("tap FichaHeroe(Clone) CrearPanelAddRunas runaCont0", "wait 1", "tap PanelSeleccionRunas(Clone) QuitarRuna", "wait 1");
        Assert.Equal(vida, Juego.Datos.GetParametroDeHeroe("Helset").VidaMax);
        Assert.Equal(1, ((Item)Juego.Datos._datosDeUsuario.Inventario.GetRunaConReferencia(21))._cantidad());
    }

    [Fact]
    public void UnTomoSubeLaExperienciaDelHeroeYSinTomosAvisa()
    {
        Juego.Arrancar();
        Juego.Run("tap Canvas IrAHeroes", "tap Helset SeleccionarHeroe", "wait 1", "tap FichaHeroe(Clone) AbrirPopTomosExperiencia", "wait 1");
        // With none of the items in stock, button 0 only shows the "No te queda" notice.
        Assert.Contains("No te queda", Juego.Run("tap PopTomosExperiencia(Clone) AccionBoton0", "screen"));
        // Two copies of item 602 and one of item 604 are given, so the counts below can show which
        // button used which item.
        Juego.Datos.AddItemsAlInventarioYCantidad(Juego.Datos.GetCopiaDePocion(602), 2);
        Juego.Datos.AddItemsAlInventarioYCantidad(Juego.Datos.GetCopiaDePocion(604), 1);
        // Button 0 uses one copy of 602: Helset's experience becomes 50 and the count of 602 drops
        // from 2 to 1.
        Juego.Run("tap PopTomosExperiencia(Clone) AccionBoton0", "wait 2");
        Assert.Equal(50, Juego.Datos.GetParametroDeHeroe("Helset").Experiencia);
        Assert.Equal(1, Juego.Datos._datosDeUsuario.Inventario.GetPocionConReferencia(602)._cantidad);
        // Button 2 uses the single copy of 604, which takes the hero to level 5 and leaves 0
        // copies.
        Juego.Run("tap PopTomosExperiencia(Clone) AccionBoton2", "wait 2");
        Assert.Equal(5, Juego.Datos.GetParametroDeHeroe("Helset")._nivelHeroe);
        Assert.Equal(0, Juego.Datos._datosDeUsuario.Inventario.GetPocionConReferencia(604)._cantidad);
    }

    [Fact]
    public void UnaRunaSeFabricaConMonedasYFragmentosYSeTerminaConGemas()
    {
        Juego.Arrancar();
        Juego.Run("tap Canvas CrearPanelFabricaRunas", "wait 1");
        // Crafting with no fragments only opens the generic text popup.
        Assert.Contains("Canvas/PopupTextoGenerico(Clone)", Juego.Run("tap PanelCreacionRunas(Clone) CrearRuna", "screen"));
        // Six copies of rune 1 are given. Afterwards one remains, so a craft of rune 25 uses five.
        Juego.Datos.AddRunaDeInventarioYCantidad(Juego.Datos.GetCopiaDeRuna(1), 6);
        // The test selects element type 1, picks rune 25 as the target, and then crafts.
        Juego.Run("tap PanelCreacionRunas(Clone) SeleccionaTipoDeRunas Canvas/PanelCreacionRunas(Clone)/elementos/1",
            "tap PanelCreacionRunas(Clone) AcctionDeBoton 25", "tap PanelCreacionRunas(Clone) CrearRuna", "wait 2");
        // Coins go from 2500 to 2380, so this craft costs 120 coins.
        Assert.Equal(2380, Juego.Datos.GetCoinsInventatio());
        Assert.Equal(1, ((Item)Juego.Datos._datosDeUsuario.Inventario.GetRunaConReferencia(1))._cantidad());
        // Tapping slot 0 before its timer runs out finishes the craft for gems (150 to 149). The
        // prize panel names the rune, and one copy of rune 25 reaches the inventory.
        string s = Juego.Run("tap slot0 AccionDeBoton", "wait 2", "screen");
        Assert.Equal(149, Juego.Datos.GetGemasInventatio());
        Assert.Contains("PanelPremio(Clone)/_textoInfo: Runa de Ataque de Fuego I", s);
        Assert.Equal(1, ((Item)Juego.Datos._datosDeUsuario.Inventario.GetRunaConReferencia(25))._cantidad());
    }

    [Fact]
    public void LosSlotsDeFabricacionGuardanSuTiempoYSeRefrescanAlReclamar()
    {
        // The current culture is saved so that the finally block can restore it. Otherwise later
        // tests would run under es-ES or en-US.
        CultureInfo cultura = CultureInfo.CurrentCulture;
        try
        {
            // Two runes in the making, saved on a Spanish phone and read back on an English one.
            CultureInfo.CurrentCulture = new CultureInfo("es-ES");
            string carpeta = Juego.Arrancar();
            // Sixteen copies of rune 1 are enough for the two crafts below at five copies each.
            Juego.Datos.AddRunaDeInventarioYCantidad(Juego.Datos.GetCopiaDeRuna(1), 16);
            Juego.Run("tap Canvas CrearPanelFabricaRunas", "wait 1", "tap PanelCreacionRunas(Clone) SeleccionaTipoDeRunas Canvas/PanelCreacionRunas(Clone)/elementos/1",
                "tap PanelCreacionRunas(Clone) AcctionDeBoton 25", "tap PanelCreacionRunas(Clone) CrearRuna", "wait 2", "tap PanelCreacionRunas(Clone) CrearRuna", "wait 2");
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            // The restart reads the same folder under en-US, whose number and date formats differ
            // from es-ES. Slot 1 must still read as Activo from the save written under Spanish
            // formats.
            Juego.Arrancar(carpeta: carpeta);
            Assert.Equal(Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Activo, Juego.Datos._datosDeUsuario.GetEstadoSlotsCraft(1));

            // Slot 0 done and claimed; slot 1 keeps one rune on its hanger; slot 0 crafts again with its gem price.
            Juego.Datos._datosDeUsuario.GetRunaSlotCraftDatos(0).SetTiempoYRuna(-1, 25);
            // The claim opens the prize panel, and it is closed before crafting again.
            Juego.Run("tap Canvas CrearPanelFabricaRunas", "wait 1", "tap slot0 AccionDeBoton", "wait 1", "click BotonOkPanelPremio", "wait 1");
            string s = Juego.Run("tap PanelCreacionRunas(Clone) AcctionDeBoton 25", "tap PanelCreacionRunas(Clone) CrearRuna", "wait 2", "screen");
            // Slots 0 and 1 must each hold exactly one rune object on their hanger. This means no
            // object from the claimed rune is left beside the new one.
            Assert.All(Object.FindObjectsOfType<SlotRunaTiempoUI>().Where(x => x.slot < 2), x => Assert.Equal(1, x._rectPercha.childCount));
            // Slot 0 now shows its gem price of 1 again and no longer offers "Reclamar".
            Assert.Contains("slot0/panelBajo/gemas: 1", s);
            Assert.DoesNotContain("slot0/panelBajo/info: Reclamar", s);
        }
        finally { CultureInfo.CurrentCulture = cultura; }
    }

    [Fact]
    public void ElInventarioMuestraElItemPulsado()
    {
        Juego.Arrancar();
        Juego.Datos.AddRunaDeInventarioYCantidad(Juego.Datos.GetCopiaDeRuna(21), 1);
        // Tapping rune 21 in the inventory shows its name and the same +20 bonus that equipping it
        // gives.
        string s = Juego.Run("tap Canvas CrearInventario", "wait 1", "tap PanelInventario(Clone) AccionDeBoton 21", "screen");
        Assert.Contains("Runa de Vida de Fuego I", s);
        Assert.Contains("+ 20", s);
    }
}

public class MenuTiendaYMisionesTests
{
    [Fact]
    public void UnaMisionCumplidaPagaGemasYSinCumplirAvisa()
    {
        Juego.Arrancar();
        // The target counts from the highest skill of any hero, not from the last hero's.
        Juego.Datos._datosDeUsuario.Heroes[0]._nivelMagia0 = 3;
        Juego.Datos._datosDeUsuario.Heroes.Last()._nivelMagia0 = 1;
        // The mission is built after both skill levels are set. Its target is counted from the
        // highest of them, 3.
        Juego.Datos._datosDeUsuario.AddMisionEnCurso(Juego.Datos._misionManager.GetMisionAlcanzarNivelHabilidad_N_ConAlgunHeroe());
        Juego.Run("tap Canvas CrearPanelMisiones", "wait 1");
        // Claiming before the target is met only shows the "Completa antes la misión" notice.
        Assert.Contains("Completa antes la misión", Juego.Run("tap mision0 ReclamarPremio", "screen"));
        // The panel is closed and built again after the two debug skill raises, so it shows the
        // new progress. The claim then pays 7 gems (150 to 157) and removes the mission from
        // _misionesEnCurso.
        Juego.Run("tap PanelMisiones(Clone) Cerrar", "tap DebugMisiones SubirNivelHabilidad", "tap DebugMisiones SubirNivelHabilidad",
            "wait 1", "tap Canvas CrearPanelMisiones", "wait 1", "tap mision0 ReclamarPremio", "wait 1");
        Assert.Equal(157, Juego.Datos.GetGemasInventatio());
        Assert.Empty(Juego.Datos._datosDeUsuario._misionesEnCurso);
    }

    [Fact]
    public void LaTiendaVendeOroPorGemasYLosPaquetesDePagoFallanSinPago()
    {
        Juego.Arrancar();
        Juego.Run("tap Canvas IrAShop", "wait 1");
        string celdas = "Canvas/Paginas/Contenido/Tienda/Celdas/";
        // Button 5 of the 1x6 cell needs more than the 150 gems owned, so confirming only shows
        // "No tienes gemas suficientes".
        Assert.Contains("No tienes gemas suficientes", Juego.Run("tap " + celdas + "Celda1x6(Clone)/boton5 OnPurchaseClicked", "tap PanelConfirmacionCompra(Clone) Comprar", "screen"));
        // Button 0 trades 20 gems for 1000 coins: 2500 to 3500 coins and 150 to 130 gems.
        Juego.Run("wait 1", "tap " + celdas + "Celda1x6(Clone)/boton0 OnPurchaseClicked", "tap PanelConfirmacionCompra(Clone) Comprar", "wait 1");
        Assert.Equal(3500, Juego.Datos.GetCoinsInventatio());
        Assert.Equal(130, Juego.Datos.GetGemasInventatio());

        // The Celda0x3 buttons go through paid purchase. With no payment, both totals stay as they
        // were.
        Juego.Run("tap " + celdas + "Celda0x3(Clone)/boton0 OnPurchaseClicked", "wait 1");
        Assert.Equal(3500, Juego.Datos.GetCoinsInventatio());
        Assert.Equal(130, Juego.Datos.GetGemasInventatio());
    }

    [Fact]
    public void ElRegaloGratuitoLlevaALaInvocacionCuandoEsSuHora()
    {
        Juego.Arrancar();
        ScrollSnapRect paginas = Object.FindObjectOfType<ScrollSnapRect>();
        // A new profile's free-gift timer reads 1h 0m.
        Assert.Contains("_textPremiosTiempo: 1h 0m", Juego.Run("screen"));
        Juego.Run("tap Canvas PulsarBotonRegaloEnMain", "wait 1");
        // While the gift is not yet due, the button only moves the pages to page 2.
        Assert.Equal(2, paginas._currentPage);
        // A time of -1 makes the free draw due, and the same button then moves to page 4.
        Juego.Datos._datosDeUsuario.SetTiempoGatchaGratis(-1);
        Juego.Run("tap Canvas PulsarBotonRegaloEnMain", "wait 1");
        Assert.Equal(4, paginas._currentPage);
        Assert.Contains("PanelPremio(Clone)", Juego.Run("tap DebugTienda CrearPanelPremio", "wait 1", "screen"));
    }

    [Fact]
    public void LosSorteosGratisYDeVideoDanPremiosYReinicianSuTiempo()
    {
        string carpeta = Juego.Arrancar();
        // unidades adds every item quantity to the coin count, so a prize of items or of coins
        // raises it. Gems are not part of it.
        System.Func<int> unidades = () => Juego.Datos._datosDeUsuario._inventario.GetTodosLosItems().Sum(i => i._cantidad()) + Juego.Datos.GetCoinsInventatio();
        int antes = unidades();
        // A free draw tapped before it is due gives nothing, so the total is unchanged.
        Juego.Run("tap Canvas IrARegalos", "wait 1", "click gatcha0", "wait 1");
        Assert.Equal(antes, unidades());
        // The video draw gives a prize after its wait and blocks the next video draw.
        Assert.Contains("PanelPremio(Clone)/_textoInfo", Juego.Run("click gatchaVideo", "wait 3", "screen"));
        Assert.True(unidades() > antes);
        Assert.False(Juego.Datos._datosDeUsuario.EsHoraDeGatchaVideo());
        antes = unidades();
        // The free draw is made due, and claiming it raises the total again.
        Juego.Datos._datosDeUsuario.SetTiempoGatchaGratis(-1);
        Juego.Run("click gatcha0", "wait 1");
        Assert.True(unidades() > antes);
        antes = unidades();
        // A restart from the same folder must keep every unit and keep the free draw not yet due.
        // This shows that both the prize and the restarted timer were saved.
        Juego.Arrancar(carpeta: carpeta);
        Assert.Equal(antes, unidades());
        Assert.False(Juego.Datos._datosDeUsuario.EsHoraDeGatchaGratis());
    }

    [Fact]
    public void LasNotificacionesSiguenALasMisiones()
    {
        Juego.Arrancar();
        // A new profile shows no mission badge. Adding a mission through the debug panel makes the
        // badge appear.
        Assert.DoesNotContain("notificacionMisiones", Juego.Run("wait 1", "screen"));
        Juego.Run("tap DebugMisiones AddMision", "wait 2");
        Assert.Contains("notificacionMisiones", Juego.Run("screen"));
    }

    [Fact]
    public void LasAnaliticasRecogenLosEventosYLosSuben()
    {
        Juego.Arrancar();
        Juego.Run("tap Canvas IrAShop");
        // Opening the shop queues a screenChange event in DDNA.Instance.StandInQueue. After
        // IrANivelSiguiente the queue is empty, so queued events are sent at that point.
        Assert.Contains(DDNA.Instance.StandInQueue, e => e.Contains("screenChange"));
        Juego.Run("tap Canvas IrANivelSiguiente");
        Assert.Empty(DDNA.Instance.StandInQueue);
    }

    [Fact]
    public void LasHerramientasDeDepuracionDanItemsYElMenuSuena()
    {
        Juego.Arrancar();
        // Menu music must be playing right after start. IniciarItems in the QA debug panel then
        // gives 999 copies of item 600.
        Assert.True(SoundController._instanceRef.GetSourceMusicaBackground().isPlaying);
        Juego.Run("tap DebugQA IniciarItems", "wait 1");
        Assert.Equal(999, DatosController._instanceRef._datosDeUsuario.Inventario.GetPocionConReferencia(600)._cantidad);
    }
}
