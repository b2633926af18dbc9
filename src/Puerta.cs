using UnityEngine;

// Base de las puertas con cerradura (PuertaChica, PuertaGrande). Al llegar el jugador, si tiene la
// llave que pide la puerta la gasta y la puerta se abre para siempre; si no la tiene, el bocadillo
// sobre el jugador le muestra la llave que falta hasta que se aleja.
public abstract class Puerta : MonoBehaviour
{
    public bool _puertaAbierta;
    public Animator _anim;
    public AudioSource _audioAbrir;
    //Collider solido que cierra el paso; el trigger que detecta al jugador va en el propio objeto
    public Collider _colliderBloqueo;

    private bool _bocadilloVisible;

    protected abstract bool EsLlaveChica();
    //Comprueba la llave y, si la puerta la consume, la gasta
    protected abstract bool UsarLlave();

    void OnTriggerEnter(Collider other)
    {
        if (_puertaAbierta || other.gameObject.tag != "Player")
        {
            return;
        }

        if (UsarLlave())
        {
            Abrir();
        }
        else
        {
            MostrarBocadillo(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            MostrarBocadillo(false);
        }
    }

    void Abrir()
    {
        MostrarBocadillo(false);
        _puertaAbierta = true;
        _anim.SetTrigger("Abrir");
        _audioAbrir.Play();
        _colliderBloqueo.enabled = false;
    }

    void MostrarBocadillo(bool mostrar)
    {
        if (_bocadilloVisible == mostrar || BocadilloLlavePuerta._instanceRef == null)
        {
            return;
        }
        _bocadilloVisible = mostrar;
        BocadilloLlavePuerta._instanceRef.Ejecutar(mostrar, EsLlaveChica());
    }
}
