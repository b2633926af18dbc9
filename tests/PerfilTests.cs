/*
 * Checks a profile's starting values and its save and reload. A new profile has 2500 coins and 150
 * gems, and a saved one reloads to the same JSON. Item names follow the language of the current
 * session, not the one in which the profile was saved.
 */
using Xunit;

public class PerfilTests
{
    [Fact]
    public void UnPerfilNuevoEmpiezaConSusValores()
    {
        Juego.Arrancar();
        Assert.Equal(2500, DatosController._instanceRef.GetCoinsInventatio());
        Assert.Contains("Canvas/_textoGemas: 150", Juego.Run("screen"));
    }

    [Fact]
    public void ElPerfilGuardadoSeCargaIgualAlArrancarOtraVez()
    {
        string carpeta = Juego.Arrancar();
        DatosController._instanceRef.SumarGemasAInventario(7);
        DatosController._instanceRef.SaveDatosDeUsuario();
        // The profile is turned into JSON before the restart, so the reloaded one can be compared
        // as a whole.
        string antes = UnityEngine.JsonUtility.ToJson(DatosController._instanceRef._datosDeUsuario);
        Juego.Arrancar(carpeta: carpeta);
        DatosController._instanceRef._datosDeUsuario.NumeroDeSesiones--; // cada arranque cuenta una sesion
        Assert.Equal(antes, UnityEngine.JsonUtility.ToJson(DatosController._instanceRef._datosDeUsuario));
        // 150 starting gems plus the 7 added gives 157.
        Assert.Contains("Canvas/_textoGemas: 157", Juego.Run("screen"));
    }

    [Fact]
    public void LosNombresDeLosItemsSalenEnElIdiomaDeLaSesion()
    {
        string carpeta = Juego.Arrancar(UnityEngine.SystemLanguage.Spanish);
        Juego.Datos.AddRunaDeInventarioYCantidad(Juego.Datos.GetCopiaDeRuna(21), 1);
        Juego.Datos.SaveDatosDeUsuario();
        Juego.Arrancar(UnityEngine.SystemLanguage.English, carpeta);
        string s = Juego.Run("tap Canvas CrearInventario", "wait 1", "screen");
        // The rune was saved under Spanish, but its name and description come out in English after
        // the restart.
        Assert.Contains("_textoNombreitem: Fire Rune of Life I", s);
        Assert.Contains("_textoDescripcionitem: Raises the hero's health.", s);
    }
}
