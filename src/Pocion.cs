using UnityEngine;

// Pociones de vida y mana (se usan en los niveles) y tomos de experiencia (se dan a los heroes).
[System.Serializable]
public class Pocion : Item
{
    public int _referencia;
    public Constantes.TIPO_POCION _tipoPocion;
    public string _nombreSprite;
    public int _cantidad;
    public string _nombre;
    public string _descripcion;
    // Parte de la vida / mana maximos que recupera la pocion.
    public float _porcentajeCuracionVida;
    public float _porcentajeCuracionMana;

    [System.NonSerialized] Sprite _sprite;

    public Pocion()
    {
    }

    public Pocion(int referencia, Constantes.TIPO_POCION tipoPocion, string nombreSprite, int cantidad)
    {
        _referencia = referencia;
        _tipoPocion = tipoPocion;
        _nombreSprite = nombreSprite;
        _cantidad = cantidad;
        _nombre = string.Empty;
        _descripcion = string.Empty;
        if (tipoPocion == Constantes.TIPO_POCION.Vida)
        {
            _porcentajeCuracionVida = 0.25f;
        }
        else if (tipoPocion == Constantes.TIPO_POCION.Mana)
        {
            _porcentajeCuracionMana = 0.5f;
        }
    }

    // Experiencia que da un tomo; las pociones de vida y mana no dan experiencia.
    public float PuntosDeExperiencia
    {
        get
        {
            switch (_tipoPocion)
            {
                case Constantes.TIPO_POCION.Experiencia_1:
                    return 50f;
                case Constantes.TIPO_POCION.Experiencia_2:
                    return 250f;
                case Constantes.TIPO_POCION.Experiencia_3:
                    return 1000f;
                default:
                    return 0f;
            }
        }
    }

    public Pocion Copia()
    {
        return (Pocion)MemberwiseClone();
    }

    //Item-------------------------------------------------------------------------------------
    int Item._referencia() { return _referencia; }
    int Item._cantidad() { return _cantidad; }
    void Item._SetCantidad(int cantidad) { _cantidad += cantidad; }
    Sprite Item._imagen()
    {
        if (_sprite == null && GraficosController._instanceRef != null)
        {
            _sprite = GraficosController._instanceRef.GetSprite(_nombreSprite);
        }
        return _sprite;
    }
    string Item._nombre() { return _nombre; }
    string Item._descripcion() { return _descripcion; }
    Item Item.Copia() { return Copia(); }
}
