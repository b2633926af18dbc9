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
        string antes = UnityEngine.JsonUtility.ToJson(DatosController._instanceRef._datosDeUsuario);
        Juego.Arrancar(carpeta: carpeta);
        DatosController._instanceRef._datosDeUsuario.NumeroDeSesiones--; // cada arranque cuenta una sesion
        Assert.Equal(antes, UnityEngine.JsonUtility.ToJson(DatosController._instanceRef._datosDeUsuario));
        Assert.Contains("Canvas/_textoGemas: 157", Juego.Run("screen"));
    }
}
