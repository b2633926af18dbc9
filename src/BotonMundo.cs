/*
 * Opens the level selection panel for a world, passing this object's name as the world key and
 * logging analytics first.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotonMundo : MonoBehaviour
{
    public Button _boton;

    public GameObject _panelNivelesePrefab;
    public GameObject _padrePanelNivelesGO;

    public void CrearPanelNiveles()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.map.ToString();

        //use_gui
        AnaliticsController._instanceRef.UseGUI(AnaliticsPack.TYPE_USEGUID.world_ + name);

        // The panel goes to the object tagged CanvasPrincipalMenu, which is looked up on every
        // click.
        PanelSeleccionNivel.FactoryCrearPanel(name, _panelNivelesePrefab, GameObject.FindGameObjectWithTag("CanvasPrincipalMenu"));
    }
}
