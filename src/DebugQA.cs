using UnityEngine;


public class DebugQA : MonoBehaviour {


    public void IniciarItems()
    {
        SoundController._instanceRef.PlayBotonUIBasico();

        UIController._instanceRef._eventSystem.enabled = false;

        //agrego materiales
        Item PIEDRA_ROJA_COMUN = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(500);
        Item PIEDRA_AZUL_COMUN = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(501);
        Item PIEDRA_VERDE_COMUN = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(502);
        Item PIEDRA_MORADA_COMUN = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(504);
        Item PIEDRA_NARANJA_COMUN = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(503);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(PIEDRA_ROJA_COMUN, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(PIEDRA_AZUL_COMUN, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(PIEDRA_VERDE_COMUN, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(PIEDRA_MORADA_COMUN, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(PIEDRA_NARANJA_COMUN, 999);

        Item metalHierro = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(1);
        Item metalCobre = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(2);
        Item metalBronce = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(3);
        Item metalPlata = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(4);
        Item metalOro = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(5);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(metalHierro, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(metalCobre, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(metalBronce, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(metalPlata, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(metalOro, 999);

        //agrego consumibles
        Item pocionVida = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(602);
        Item pocionMagica = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(603);
        Item pocionVigorizante = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(604);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(pocionVida, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(pocionMagica, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(pocionVigorizante, 999);

        //agrego recursos
        Item cartaMetalica = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(600);
        Item joya = DatosController._instanceRef._datosGenerales.GetCopiaDeItemDeDiccionario(601);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(cartaMetalica, 999);
        DatosController._instanceRef.AddItemsAlInventarioYCantidad(joya, 999);

        //inicio niveles
        DatosController._instanceRef._datosDeUsuario.IniciarNivelesParaQA();

        //me voy al menu principal
        GameController._instanceRef.CargarEscena("MenuPrincipal");

    }

}
