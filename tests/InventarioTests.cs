/*
 * Checks the inventory and rune handling of the save data held by DatosController, each test on a
 * freshly started game: runes, hero tokens and potions added and removed in counts, copies of a
 * catalogue rune that leave the catalogue unchanged, and equipped runes that raise a hero's stats
 * and still do so after saving and restarting on the same folder.
 */
using Xunit;

public class InventarioTests
{
    [Fact]
    public void RunasTokensYPocionesEntranYSalenDelInventario()
    {
        Juego.Arrancar();
        DatosController dc = DatosController._instanceRef;
        InventarioUsuario inv = dc._datosDeUsuario.Inventario;

        dc.AddRunaDeInventarioYCantidad(dc.GetCopiaDeRuna(25), 3);
        dc.BorrarRunaDeInventario(dc.GetCopiaDeRuna(25), 1);
        // Three added and one removed leaves 2 of rune 25.
        Assert.Equal(2, ((Item)inv.GetRunaConReferencia(25))._cantidad());

        TokenHeroe token = dc.GetTokenDatosGenerales(Constantes.TIPO_HEROE.Eteria);
        dc.AddItemsAlInventarioYCantidad(token, 15);
        dc.BorrarTokenDeInventarioPorCantidad(token, 5);
        Assert.Equal(10, dc.GetTokensDeInventario(Constantes.TIPO_HEROE.Eteria));
        Assert.Equal(0, dc.GetTokensDeInventario(Constantes.TIPO_HEROE.Geris));

        // The count is read first instead of assumed zero, so only the added 2 is checked.
        int pociones = inv.GetPocionConReferencia(600)._cantidad;
        dc.AddItemsAlInventarioYCantidad(dc.GetCopiaDePocion(600), 2);
        Assert.Equal(pociones + 2, inv.GetPocionConReferencia(600)._cantidad);
    }

    [Fact]
    public void LaCopiaDeUnaRunaNoCambiaElCatalogo()
    {
        Juego.Arrancar();
        Runa copia = DatosController._instanceRef.GetCopiaDeRuna(21);
        copia.Vida = 999;
        copia._nivelDeRuna = 5;
        Runa otra = DatosController._instanceRef.GetCopiaDeRuna(21);
        Assert.Equal(20, otra.Vida);
        Assert.Equal(1, otra._nivelDeRuna);
    }

    [Fact]
    public void LasRunasEquipadasSumanALasEstadisticasDelHeroeYSeGuardan()
    {
        string carpeta = Juego.Arrancar();
        HeroeParametros h = DatosController._instanceRef.GetParametroDeHeroe("Helset");
        float vida = h.VidaMax;
        h.SetRunaSlot(0, DatosController._instanceRef.GetCopiaDeRuna(21));
        h.SetRunaSlot(1, DatosController._instanceRef.GetCopiaDeRuna(22));
        Assert.Equal(vida + 40, h.VidaMax);
        DatosController._instanceRef.SaveDatosDeUsuario();

        // Restarting with the same folder resets every static, so this check can only pass from
        // the runes written by the save above.
        Juego.Arrancar(carpeta: carpeta);
        h = DatosController._instanceRef.GetParametroDeHeroe("Helset");
        Assert.Equal(vida + 40, h.VidaMax);
        float velocidad = h.VelocidadCorrer;
        h._runasYaFusionadas.Add(37);
        Assert.Equal(velocidad + 0.1f, h.VelocidadCorrer, 3);
    }
}
