using UnityEngine;

// Runa: se equipa en los slots de los heroes y suma sus estadisticas.
// Nivel 0 son los fragmentos; una runa de nivel N se fabrica con _seFabricaAPartirDeCantidad
// runas de referencia _seFabricaAPartirDeReferencia.
[System.Serializable]
public class Runa : Item
{
    public int _referencia;
    public int _seFabricaAPartirDeReferencia;
    public int _seFabricaAPartirDeCantidad;
    public Constantes.CLASE_RUNA _clase;
    public Constantes.TIPO_ELEMENTO _tipoDeRuna;
    public string _nombreSprite;
    public string _nombre;
    public string _descripcion;
    public int _nivelDeRuna;
    public int _cantidadEnInventario;
    public int _precioCoins;

    //Estadisticas que suma la runa
    [SerializeField] float _vida;
    public float _mana;
    public float _damageFisico;
    public float _damageMagico;
    public float _damageCritico;
    public float _probabilidadCritico;
    public float _roboDeVida;
    public float _bloqueo;
    public float _velocidad;
    public float _defensaMagica;
    public float _defensaFisica;

    [System.NonSerialized] Sprite _sprite;

    public Runa()
    {
    }

    // equipada y porcentaje no se usan en el juego; imagen, si no es null, sustituye al sprite por nombre.
    public Runa(int referencia, int seFabricaAPartirDeReferencia, int seFabricaAPartirDeCantidad,
                Constantes.CLASE_RUNA clase, Constantes.TIPO_ELEMENTO tipoDeRuna, string nombreSprite,
                string nombre, int nivelDeRuna, bool equipada, int porcentaje, Sprite imagen)
    {
        _referencia = referencia;
        _seFabricaAPartirDeReferencia = seFabricaAPartirDeReferencia;
        _seFabricaAPartirDeCantidad = seFabricaAPartirDeCantidad;
        _clase = clase;
        _tipoDeRuna = tipoDeRuna;
        _nombreSprite = nombreSprite;
        _nombre = nombre;
        _descripcion = string.Empty;
        _nivelDeRuna = nivelDeRuna;
        _sprite = imagen;
    }

    public float Vida
    {
        get { return _vida; }
        set { _vida = value; }
    }

    public Sprite _imagen
    {
        get
        {
            if (_sprite == null && GraficosController._instanceRef != null)
            {
                _sprite = GraficosController._instanceRef.GetSprite(_nombreSprite);
            }
            return _sprite;
        }
    }

    public Runa Copia()
    {
        return (Runa)MemberwiseClone();
    }

    //Item-------------------------------------------------------------------------------------
    int Item._referencia() { return _referencia; }
    int Item._cantidad() { return _cantidadEnInventario; }
    void Item._SetCantidad(int cantidad) { _cantidadEnInventario += cantidad; }
    Sprite Item._imagen() { return _imagen; }
    string Item._nombre() { return _nombre; }
    string Item._descripcion() { return _descripcion; }
    Item Item.Copia() { return Copia(); }
}
