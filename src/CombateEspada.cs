using System.Collections.Generic;
using UnityEngine;

// Collider de la espada de Helset (version Character). Los eventos de animacion del ataque lo
// encienden (ColliderActivo) y lo apagan (ColliderDesactivo); mientras esta encendido, cada
// enemigo que toca recibe una vez por golpe el daño basico del heroe.
public class CombateEspada : MonoBehaviour
{
    private Collider _collider;
    private bool _activo;
    private List<Enemigo> _enemigosGolpeados = new List<Enemigo>();

    void Awake()
    {
        _collider = GetComponent<Collider>();
        ColliderDesactivo();
    }

    public void ColliderActivo()
    {
        _enemigosGolpeados.Clear();
        _activo = true;
        if (_collider != null)
        {
            _collider.enabled = true;
        }
    }

    public void ColliderDesactivo()
    {
        _activo = false;
        if (_collider != null)
        {
            _collider.enabled = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!_activo)
        {
            return;
        }

        Enemigo enemigo = other.GetComponent<Enemigo>();
        if (enemigo == null || enemigo._vencido || _enemigosGolpeados.Contains(enemigo))
        {
            return;
        }

        _enemigosGolpeados.Add(enemigo);
        UserManager heroe = UserManager._instance;
        GlobalBattleManager._instanceRef.AplicarDamageAEnemigo(enemigo, heroe.DamageBasico, heroe.Elemento, heroe.ProbabiCritico, heroe.DamageCritico);
    }
}
