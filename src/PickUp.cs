/*
 * Gives the player a random small level prize. Start draws it from ConstructorDeNivel's pool,
 * which must already exist, and adds a trigger box raised one unit. When the player touches it,
 * the trigger is disabled, the particles swap and the item is added to the level's items. Its
 * sprite is then shown and the object is destroyed after four seconds.
 */
using UnityEngine;

public class PickUp : MonoBehaviour
{

    public GameObject _particulaCubo;
    public GameObject _particulaFinal;
    public GameObject _imagenPremioPrefab;

    BoxCollider _collider;
    Item _premio;
    
    void Start()
    {
        _premio = ConstructorDeNivel._instanceRef.GetUnPremioDeNivel();
        CrearCollider();
    }
    void CrearCollider()
    {
        _collider = gameObject.AddComponent<BoxCollider>();
        _collider.isTrigger = true;
        _collider.center = new Vector3(0, 1, 0);

    }

    void OnTriggerEnter( Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            _collider.enabled = false;

            _particulaCubo.SetActive(false);
            _particulaFinal.SetActive(true);

            GameController._instanceRef.AddItemAItemsDeNivel(_premio);
            UIControllerNivel._instanceRef.CrearSpritePremio(null, _premio, other.gameObject.transform);
            Destroy(gameObject, 4f);
        }
    }
}
