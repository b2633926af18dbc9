/*
 * When an object tagged Player enters its trigger, stops this object's particle system, shows the
 * final particle effect and destroys the object two seconds later.
 */
using UnityEngine;
using DG.Tweening;

public class ItemPickUp : MonoBehaviour
{
    private ParticleSystem _cubo;
    public GameObject _particulasFinal;

    void Awake()
    {
        _cubo = gameObject.GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            _cubo.Emit(0);
            _cubo.Stop();
            _particulasFinal.SetActive(true);
            Destroy(transform.gameObject, 2);
        }

    }


}
