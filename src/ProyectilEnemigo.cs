using UnityEngine;

// Proyectil de los enemigos y trampas (torreta inmovil, lanzador 360): vuela con el impulso que le
// dan, daña al jugador al tocarlo y se destruye contra un obstaculo solido. Atraviesa a los demas
// enemigos. Los lanzadores que no llaman a Init usan el daño del prefab.
public class ProyectilEnemigo : MonoBehaviour
{
    public float _damage = 50f;
    public bool _esMagico = false;
    public GameObject _impactoPrefab;
    public float _tiempoDeVida = 5f;

    protected Constantes.TIPO_ELEMENTO _elemento = Constantes.TIPO_ELEMENTO.Neutro;
    private bool _impactado;

    public void Init(float damage)
    {
        _damage = damage;
    }

    void Start()
    {
        Destroy(gameObject, _tiempoDeVida);
    }

    void OnTriggerEnter(Collider other)
    {
        if (_impactado || other.GetComponent<Enemigo>() != null)
        {
            return;
        }

        if (other.gameObject.tag == "Player")
        {
            GlobalBattleManager._instanceRef.AplicarDamageAPlayer(_damage, _elemento, _esMagico);
            Impactar();
        }
        else if (!other.isTrigger)
        {
            Impactar();
        }
    }

    void Impactar()
    {
        _impactado = true;
        if (_impactoPrefab != null)
        {
            GameObject impacto = Instantiate(_impactoPrefab, transform.position, Quaternion.identity);
            Destroy(impacto, 2f);
        }
        Destroy(gameObject);
    }
}
