using UnityEngine;

// Interfaz comun de todo lo que cabe en el inventario: Runa, Pocion y TokenHeroe.
// Cada clase la implementa de forma explicita, porque sus campos publicos usan los mismos nombres
// (_referencia, _cantidad, _nombre...). Desde una variable Item se usan estos metodos.
public interface Item
{
    int _referencia();
    int _cantidad();
    // Suma la cantidad dada a la que ya tiene el item (para contar duplicados o doblar premios).
    void _SetCantidad(int cantidad);
    Sprite _imagen();
    string _nombre();
    string _descripcion();
    Item Copia();
}
