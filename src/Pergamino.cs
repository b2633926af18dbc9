/*
 * On the first player contact the scroll disables its collider, stops its idle particles and hides
 * its mesh. It then shows the final particles and spawns a prize image that travels to the player.
 * The object is destroyed after three seconds.
 */
using UnityEngine;

public class Pergamino : MonoBehaviour
{
    public MeshRenderer _mesh;
    public ParticleSystem _parIniciales;
    public GameObject _parFinalesGO;
    bool _cogida;
    public SphereCollider _collider;
    public Sprite _imagenSprite;

    public GameObject _imagenPremioPrefab;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !_cogida)
        {
            _cogida = true;
            _collider.enabled = false;
            EjecutarParticula();
            ImagenItemPremio.FactoryCrearPanel(_imagenPremioPrefab, _imagenSprite, null, gameObject.transform.position, PlayerController._instance.gameObject);

        }
    }


    void EjecutarParticula()
    {
        _parIniciales.Stop();
        _mesh.enabled = false;//para que no pille nada mas.
        _parFinalesGO.SetActive(true);
        Destroy(gameObject, 3f);//destruir el padre.
    }

}
