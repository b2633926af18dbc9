/*
 * Replaces this object with the _destructibleObjeto prefab when it is clicked. A trigger contact
 * does the same when it comes from an object whose name contains "Sword" or that is tagged
 * "proyectil".
 */
using System;
using UnityEngine;

public class Destructible : MonoBehaviour {

    public GameObject _destructibleObjeto;


    void OnMouseDown()
    {
        Instantiate(_destructibleObjeto, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    private void Instanciar()
    {
        // Trigger hits spawn the replacement 0.5 units higher than a click does.
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
        Instantiate(_destructibleObjeto, pos, transform.rotation);
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name.Contains("Sword")){
            Instanciar();
        }
        if (other.tag == "proyectil")
        {
            Instanciar();
        }
    }
}
