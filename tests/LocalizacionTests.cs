/*
 * Checks that starting the game in a given language loads that language's text table, and that
 * Unknown falls back to the English strings.
 */
using UnityEngine;
using Xunit;

public class LocalizacionTests
{
    [Theory]
    [InlineData(SystemLanguage.Spanish, "Consigue más fichas para desbloquearlo")]
    [InlineData(SystemLanguage.English, "Get more tokens to unlock it")]
    [InlineData(SystemLanguage.Unknown, "Get more tokens to unlock it")]
    public void CargaLaTablaDelIdioma(SystemLanguage idioma, string texto)
    {
        Juego.Arrancar(idioma);
        Assert.Equal(texto, CSVReader._localizacion["TEXTO_FLOATANTE_CONSEGUIR_TOKEN"]);
    }
}
