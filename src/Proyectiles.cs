using UnityEngine;

// Proyectil del ataque basico de los heroes magos (Eteria, Mondo). Vuela con el impulso que le
// da el heroe, daña al primer enemigo que toca con el daño basico del heroe (elemento y critico
// incluidos) y explota al chocar con un enemigo o con un obstaculo solido.
public class Proyectiles : MonoBehaviour
{
    //Normal de la superficie apuntada: orienta la particula de impacto
    [HideInInspector]
    public Vector3 impactNormal;
    public GameObject _impactoPrefab;
    public float _tiempoDeVida = 4f;

    protected bool _impactado;

    protected virtual void Start()
    {
        Destroy(gameObject, _tiempoDeVida);
    }

    void OnTriggerEnter(Collider other)
    {
        if (_impactado || other.gameObject.tag == "Player")
        {
            return;
        }

        Enemigo enemigo = other.GetComponent<Enemigo>();
        if (enemigo != null)
        {
            if (enemigo._vencido)
            {
                return;
            }
            DañarEnemigo(enemigo);
            Impactar();
        }
        else if (!other.isTrigger)
        {
            Impactar();
        }
    }

    protected virtual void DañarEnemigo(Enemigo enemigo)
    {
        UserManager heroe = UserManager._instance;
        GlobalBattleManager._instanceRef.AplicarDamageAEnemigo(enemigo, heroe.DamageBasico, heroe.Elemento, heroe.ProbabiCritico, heroe.DamageCritico);
    }

    protected void Impactar()
    {
        _impactado = true;
        if (_impactoPrefab != null)
        {
            Quaternion rotacion = impactNormal == Vector3.zero ? Quaternion.identity : Quaternion.FromToRotation(Vector3.up, impactNormal);
            GameObject impacto = Instantiate(_impactoPrefab, transform.position, rotacion);
            Destroy(impacto, 2f);
        }
        Destroy(gameObject);
    }
}
