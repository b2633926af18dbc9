// Par de valores: niveles ganados (_int) y porcentaje de la barra de experiencia (_float).
public class IntAndFloat
{
    public int _int;
    public float _float;
}
