using UnityEngine;

// Va en la escena de inicio (inicio_splash_screen), junto al objeto "GameController". Decide con el
// perfil a donde va el jugador: si no ha jugado el tutorial del nivel 1, a "1_tutorial" (ahi empiezan
// los pasos del FTUE); si no, al menu principal.
public class PasoDeInicio : MonoBehaviour
{
    void Start()
    {
        GameController._instanceRef.CargarEscena(DatosController._instanceRef._datosDeUsuario._tutorialNivel1 ? "MenuPrincipal" : "1_tutorial");
    }
}
