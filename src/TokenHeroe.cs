/*
 * Holds one hero's tokens: reference, hero type and name, sprite name and a serialized count. The
 * sprite is not serialized; it is fetched by name from GraficosController on first use and then
 * cached. Item exposes the same data, and Copia returns a shallow clone that keeps the cached
 * sprite.
 */
using UnityEngine;

// Token (fragmento) de un heroe: sirven para desbloquearlo y para ascenderlo.
[System.Serializable]
public class TokenHeroe : Item
{
    public int _referencia;
    public Constantes.TIPO_HEROE _tipoTokenDeHEROE;
    public string _nombreHeroe;
    public string _nombreSprite;
    [SerializeField] int _cantidad;

    [System.NonSerialized] Sprite _sprite;

    public TokenHeroe()
    {
    }

    public TokenHeroe(int referencia, Constantes.TIPO_HEROE tipoHeroe, string nombreSprite, int cantidad)
    {
        _referencia = referencia;
        _tipoTokenDeHEROE = tipoHeroe;
        _nombreHeroe = tipoHeroe.ToString();
        _nombreSprite = nombreSprite;
        _cantidad = cantidad;
    }

    public int GetCantidad()
    {
        return _cantidad;
    }

    public void SetCantidad(int cantidad)
    {
        _cantidad = cantidad;
    }

    public Sprite GetSprite()
    {
        if (_sprite == null && GraficosController._instanceRef != null)
        {
            _sprite = GraficosController._instanceRef.GetSprite(_nombreSprite);
        }
        return _sprite;
    }

    public TokenHeroe Copia()
    {
        return (TokenHeroe)MemberwiseClone();
    }

    //Item-------------------------------------------------------------------------------------
    int Item._referencia() { return _referencia; }
    int Item._cantidad() { return _cantidad; }
    /// <summary>
    /// Unlike SetCantidad, which replaces the count, this adds to it: a count of 3 followed by
    /// _SetCantidad(2) gives 5, and a negative amount lowers it.
    /// </summary>
    void Item._SetCantidad(int cantidad) { _cantidad += cantidad; }
    Sprite Item._imagen() { return GetSprite(); }
    string Item._nombre() { return _nombreHeroe; }
    // La descripcion del token es la del heroe, si el texto existe en la localizacion.
    string Item._descripcion()
    {
        string texto;
        // The key is built from the uppercased hero name, so a hero named Mondo gives
        // HEROE_MONDO_DESCRIPCION; with no localization table or no such key, the hero name is
        // shown.
        if (CSVReader._localizacion != null &&
            CSVReader._localizacion.TryGetValue("HEROE_" + _nombreHeroe.ToUpper() + "_DESCRIPCION", out texto))
        {
            return texto;
        }
        return _nombreHeroe;
    }
    Item Item.Copia() { return Copia(); }
}
