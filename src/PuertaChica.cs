// Puerta chica: gasta una llave chica (plateada) de las que cuenta GameController.
public class PuertaChica : Puerta
{
    protected override bool EsLlaveChica()
    {
        return true;
    }

    protected override bool UsarLlave()
    {
        GameController gameController = GameController._instanceRef;
        if (gameController.LlaveChica <= 0)
        {
            return false;
        }
        gameController.LlaveChica -= 1;
        gameController._numLlavesPlateadasUsadas++;
        return true;
    }
}
