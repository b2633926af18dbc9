using UnityEngine;

// Valla que cierra el paso en los tutoriales. Empieza subida (cerrando el paso); SubirValla(false)
// la baja bajo el suelo y deja pasar, SubirValla(true) la vuelve a subir. Se desliza hasta su
// posicion y su collider solo bloquea mientras esta subida.
public class Valla : MonoBehaviour
{
    public float _altura = 3f;
    public float _velocidad = 4f;
    public AudioSource _audio;

    private Vector3 _posicionArriba;
    private Vector3 _posicionAbajo;
    private Vector3 _destino;
    private Collider _collider;

    void Awake()
    {
        _posicionArriba = transform.position;
        _posicionAbajo = _posicionArriba - Vector3.up * _altura;
        _destino = _posicionArriba;
        _collider = GetComponent<Collider>();
    }

    public void SubirValla(bool subir)
    {
        _destino = subir ? _posicionArriba : _posicionAbajo;
        if (_collider != null)
        {
            _collider.enabled = subir;
        }
        _audio.Play();
    }

    void Update()
    {
        if (transform.position != _destino)
        {
            transform.position = Vector3.MoveTowards(transform.position, _destino, _velocidad * Time.deltaTime);
        }
    }
}
