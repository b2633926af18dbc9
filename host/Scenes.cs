// Scene registry: each scene of the game, built as the scene file would build it.
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.RegisterScene("MenuPrincipal", MenuScene.Build);
        MenuScene.RegisterPrefabs();
        LevelScene.Register();
    }
}
