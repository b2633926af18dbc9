// Puerta grande: se abre con la llave grande (dorada) que suelta el jefe del nivel. La llave no se
// gasta: sigue en el HUD y cuenta como conseguida para la mision.
public class PuertaGrande : Puerta
{
    protected override bool EsLlaveChica()
    {
        return false;
    }

    protected override bool UsarLlave()
    {
        return GameController._instanceRef.LlaveGrande;
    }
}
