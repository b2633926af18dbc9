/*
 * Keeps the player's runes, potions and hero tokens in three serialized lists, each item stored
 * once with its own count. Every lookup, add and removal goes through a getter that returns the
 * stored entry. If there is none, the getter appends the object DatosGenerales returns for that
 * reference or hero, with its count set to 0. Counts therefore change on the stored objects.
 * Removals stop at 0 and leave the entry in place, so stock checks read counts rather than whether
 * an entry exists.
 */
using System.Collections.Generic;
using UnityEngine;

// Inventario del jugador. Se guarda dentro de DatosDeUsuario.
// Cada item se guarda una sola vez con su cantidad. Un item del catalogo (DatosGenerales) que el
// jugador aun no tiene se crea con cantidad 0 la primera vez que se pide, por eso las busquedas
// por referencia nunca devuelven null para un item del catalogo.
[System.Serializable]
public class InventarioUsuario
{
    [SerializeField] List<Runa> _runas = new List<Runa>();
    [SerializeField] List<Pocion> _pociones = new List<Pocion>();
    [SerializeField] List<TokenHeroe> _tokens = new List<TokenHeroe>();

    //Runas------------------------------------------------------------------------------------
    public List<Runa> GetListaRunas()
    {
        return _runas;
    }

    public Runa GetRunaConReferencia(int referencia)
    {
        // Matches by reference. A miss appends the catalog rune at count 0, so later calls find
        // that same object.
        Runa runa = _runas.Find(x => x._referencia == referencia);
        if (runa == null)
        {
            runa = DatosGenerales.GetInstanceCustom().GetCopiaDeRunaDeDiccionario(referencia);
            runa._cantidadEnInventario = 0;
            _runas.Add(runa);
        }
        return runa;
    }

    public void AddRunaYCantidad(Runa runa, int cantidad)
    {
        GetRunaConReferencia(runa._referencia)._cantidadEnInventario += cantidad;
    }

    public void BorrarRunaYCantidad(Runa runa, int cantidad)
    {
        Runa enInventario = GetRunaConReferencia(runa._referencia);
        // Clamped at zero. For example, removing 5 from a stock of 3 leaves 0, and the entry stays
        // in the list.
        enInventario._cantidadEnInventario = Mathf.Max(0, enInventario._cantidadEnInventario - cantidad);
    }

    // Runas en stock del elemento y nivel pedidos.
    public List<Runa> GetRunasCoincidentesCon(Constantes.TIPO_ELEMENTO tipoRuna, int nivelRuna)
    {
        // The count > 0 test skips the zero-count entries that lookups and removals leave behind.
        return _runas.FindAll(x => x._tipoDeRuna == tipoRuna && x._nivelDeRuna == nivelRuna && x._cantidadEnInventario > 0);
    }

    //Pociones---------------------------------------------------------------------------------
    public Pocion GetPocionConReferencia(int referencia)
    {
        Pocion pocion = _pociones.Find(x => x._referencia == referencia);
        if (pocion == null)
        {
            pocion = DatosGenerales.GetInstanceCustom().GetCopiaDePocion(referencia);
            if (pocion == null)
            {
                // When the catalog has no potion with that reference, nothing is appended and the
                // caller receives null.
                return null;
            }
            pocion._cantidad = 0;
            _pociones.Add(pocion);
        }
        return pocion;
    }

    public void AddPocionYCantidad(Pocion pocion, int cantidad)
    {
        GetPocionConReferencia(pocion._referencia)._cantidad += cantidad;
    }

    //Tokens-----------------------------------------------------------------------------------
    TokenHeroe GetTokenDeHeroe(Constantes.TIPO_HEROE heroe)
    {
        // Tokens are matched by hero type, not by reference, so the list holds at most one token
        // per hero.
        TokenHeroe token = _tokens.Find(x => x._tipoTokenDeHEROE == heroe);
        if (token == null)
        {
            TokenHeroe catalogo = DatosGenerales.GetInstanceCustom().GetTokensCoincidentesConTipoDeHeroe(heroe);
            if (catalogo == null)
            {
                return null;
            }
            token = catalogo.Copia();
            // The catalog entry's count is set to 0 so the new inventory entry starts empty.
            token.SetCantidad(0);
            _tokens.Add(token);
        }
        return token;
    }

    public void AddToken(TokenHeroe token)
    {
        AddTokenYCantidad(token, 1);
    }

    public void AddTokenYCantidad(TokenHeroe token, int cantidad)
    {
        TokenHeroe enInventario = GetTokenDeHeroe(token._tipoTokenDeHEROE);
        enInventario.SetCantidad(enInventario.GetCantidad() + cantidad);
    }

    public void BorrarToken(TokenHeroe token)
    {
        BorrarTokenYCantidad(token, 1);
    }

    public void BorrarTokenYCantidad(TokenHeroe token, int cantidad)
    {
        TokenHeroe enInventario = GetTokenDeHeroe(token._tipoTokenDeHEROE);
        enInventario.SetCantidad(Mathf.Max(0, enInventario.GetCantidad() - cantidad));
    }

    public int GetTokensCoincidentesConTipoDeHeroe(Constantes.TIPO_HEROE heroe)
    {
        // Unlike GetTokenDeHeroe, this adds no entry. A hero with no stored token reads as 0.
        TokenHeroe token = _tokens.Find(x => x._tipoTokenDeHEROE == heroe);
        return token == null ? 0 : token.GetCantidad();
    }

    //Todos los items--------------------------------------------------------------------------
    public List<Item> GetTodosLosItems()
    {
        // A new list holding the stored objects, in the order runes, tokens, potions. Changing an
        // item's count through it changes the inventory.
        List<Item> items = new List<Item>();
        foreach (Runa r in _runas) { items.Add(r); }
        foreach (TokenHeroe t in _tokens) { items.Add(t); }
        foreach (Pocion p in _pociones) { items.Add(p); }
        return items;
    }

    // Devuelve el item guardado (no una copia) con esa referencia, creandolo a 0 si hace falta.
    public Item GetItemConReferencia(int referencia)
    {
        foreach (Item item in GetTodosLosItems())
        {
            if (item._referencia() == referencia)
            {
                return item;
            }
        }
        // The catalog object is used only to decide the item's kind. The returned object comes
        // from that kind's getter, so it is the stored entry.
        Item delCatalogo = DatosGenerales.GetInstanceCustom().GetCopiaDeItemDeDiccionario(referencia);
        if (delCatalogo is Runa)
        {
            return GetRunaConReferencia(referencia);
        }
        if (delCatalogo is Pocion)
        {
            return GetPocionConReferencia(referencia);
        }
        return GetTokenDeHeroe(((TokenHeroe)delCatalogo)._tipoTokenDeHEROE);
    }

    // Suma al inventario la cantidad dada de cualquier tipo de item.
    public void AddItemYCantidad(Item item, int cantidad)
    {
        // An item that is not a rune, potion or token leaves the inventory unchanged.
        if (item is Runa)
        {
            AddRunaYCantidad((Runa)item, cantidad);
        }
        else if (item is Pocion)
        {
            AddPocionYCantidad((Pocion)item, cantidad);
        }
        else if (item is TokenHeroe)
        {
            AddTokenYCantidad((TokenHeroe)item, cantidad);
        }
    }
}
