// Scene registry: each scene of the game, built as the scene file would build it.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.RegisterScene("inicio_splash_screen", Inicio);
        SceneManager.RegisterScene("MenuPrincipal", MenuScene.Build);
        MenuScene.RegisterPrefabs();
        LevelScene.Register();
    }

    // The first scene (GameController names it): the GameController object, and the hand-over.
    static void Inicio()
    {
        new GameObject("CSVReader").AddComponent<CSVReader>();
        MenuScene.ObjetoGameController();
        new GameObject("Inicio").AddComponent<PasoDeInicio>();
    }
}

/// The splash scene's hand-over, whose script the project does not hold: a player who has not played the
/// level-1 tutorial goes to it (the FTUE steps begin there), any other to the menu.
public class PasoDeInicio : MonoBehaviour
{
    void Start()
    {
        GameController._instanceRef.CargarEscena(DatosController._instanceRef._datosDeUsuario._tutorialNivel1 ? "MenuPrincipal" : "1_tutorial");
    }
}
