/*
 * Creates rune icons from a shared prefab and sets their base and class-symbol sprites. Both
 * factories load the prefab from Resources on first use, reuse the cached static reference, place
 * the copy at the parent's origin and call Init; the second one also returns the instance. Init
 * picks sprites by name from the graphics controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunaConstructor : MonoBehaviour
{

    /// <summary>
    /// Static, so it is loaded once and shared by every rune. Unity's bool check also reloads it if
    /// the cached object has been destroyed.
    /// </summary>
    static GameObject _prefabRuna;//prefab

    //imagenes
    public Image _imagenBase;
    public Image _imagenSimbolo;

    public static void FactoryCrearRuna(GameObject padre, Constantes.TIPO_ELEMENTO tipoDeRuna, Constantes.CLASE_RUNA clase, int nivelDeRuna)
    {
        //cargar runa
        if (!_prefabRuna)
        {
            _prefabRuna = Resources.Load<GameObject>("Prefabs/Runa");
        }

        GameObject runa;

        runa = Instantiate(_prefabRuna, new Vector3(0, 0, 0), Quaternion.identity, padre.transform);
        runa.transform.localPosition = new Vector3(0, 0, 0);
        runa.GetComponent<RunaConstructor>().Init(tipoDeRuna, clase, nivelDeRuna);
    }

    public static GameObject FactoryCrearRunaYDevuelta(GameObject padre, Constantes.TIPO_ELEMENTO tipoDeRuna, Constantes.CLASE_RUNA clase, int nivelDeRuna)
    {
        //cargar runa
        if (!_prefabRuna)
        {
            _prefabRuna = Resources.Load<GameObject>("Prefabs/Runa");
        }

        GameObject runa;

        runa = Instantiate(_prefabRuna, new Vector3(0, 0, 0), Quaternion.identity, padre.transform);
        runa.transform.localPosition = new Vector3(0, 0, 0);
        runa.GetComponent<RunaConstructor>().Init(tipoDeRuna, clase, nivelDeRuna);
        return runa;
    }


    public void Init(Constantes.TIPO_ELEMENTO tipoDeRuna, Constantes.CLASE_RUNA clase, int nivelDeRuna)
    {

        //imagen base
        string spriteBase;
        // The base sprite name is the element name in lower case followed by the level, so an
        // element named "Name" at level 2 gives "name2".
        spriteBase = tipoDeRuna.ToString().ToLower() + nivelDeRuna.ToString();

        _imagenBase.sprite = GraficosController._instanceRef.GetSprite(spriteBase);

        //imagen simboloClase
        if (clase == Constantes.CLASE_RUNA.Fragmento)
        {
            // A Fragmento has no class symbol, so the symbol's object is destroyed rather than
            // left with an empty sprite.
            Destroy(_imagenSimbolo.gameObject);
        }
        else
        {
            string spriteSimbolo;
            // The symbol sprite name is "icono" followed by the class name exactly as the enum
            // spells it.
            spriteSimbolo = "icono" + clase.ToString();

            _imagenSimbolo.sprite = GraficosController._instanceRef.GetSprite(spriteSimbolo);
        }
    }
}
