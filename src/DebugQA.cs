/*
 * Prepares a save for QA in one step. It adds 999 units of each of fifteen items looked up by ID
 * from the general-data dictionary. It then starts the levels through IniciarNivelesParaQA and
 * loads the MenuPrincipal scene. The UI event system is switched off first, so no further UI input
 * is processed while the grants run and the scene changes.
 */
using UnityEngine;


public class DebugQA : MonoBehaviour {


    public void IniciarItems()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        // Disabled before the work starts and not re-enabled here.
        UIController._instanceRef._eventSystem.enabled = false;

        //agrego materiales
        Item tokenHelset = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(500);
        // Each ID is looked up in the general-data dictionary, and the returned item is added to
        // the inventory with quantity 999.
        Item tokenGeris = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(501);
        Item tokenMondo = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(502);
        Item tokenEteria = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(504);
        Item tokenVenon = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(503);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(tokenHelset, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(tokenGeris, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(tokenMondo, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(tokenEteria, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(tokenVenon, 999);

        // Second group: IDs 1 to 5, same 999 quantity.
        Item fragmentoFuego = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(1);
        Item fragmentoTierra = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(2);
        Item fragmentoAire = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(3);
        Item fragmentoAgua = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(4);
        Item fragmentoOscuro = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(5);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(fragmentoFuego, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(fragmentoTierra, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(fragmentoAire, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(fragmentoAgua, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(fragmentoOscuro, 999);

        //agrego consumibles
        Item pocionExp1 = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(602);
        // Three more items, IDs 602 to 604.
        Item pocionExp2 = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(603);
        Item pocionExp3 = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(604);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(pocionExp1, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(pocionExp2, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(pocionExp3, 999);

        //agrego recursos
        Item pocionVida = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(600);
        // IDs 600 and 601 complete the fifteen grants.
        Item pocionMana = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(601);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(pocionVida, 999);
        // The level setup and scene load come after all grants, so the menu opens with the
        // inventory already filled.
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(pocionMana, 999);

        //inicio niveles
        DatosController._instanceRef._datosDeUsuario.IniciarNivelesParaQA();

        //me voy al menu principal
        GameController._instanceRef.CargarEscena("MenuPrincipal");

    }

}
