using UnityEngine;
using UnityEngine.SceneManagement;

// Va en el objeto "GameController" junto a DatosController. Todo el juego pregunta por la escena
// actual y carga escenas a traves de esta clase.
public class SceneManagerCustom : MonoBehaviour
{
    public static string GetNombreEscenaActualSTATIC()
    {
        return SceneManager.GetActiveScene().name;
    }

    public static void LoadLevel(string nombreEscena)
    {
        SceneManager.LoadScene(nombreEscena);
    }
}
