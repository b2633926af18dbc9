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
