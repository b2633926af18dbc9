using UnityEngine;

// Proyectil de la magia 0 de Eteria y Mondo: el heroe solo lo crea, asi que vuela hacia delante por si
// mismo y daña con el daño del slot 0 y el elemento del heroe.
public class ProyectilMagia0 : Proyectiles
{
    public float _velocidad = 16f;

    void Update()
    {
        transform.position += transform.forward * _velocidad * Time.deltaTime;
    }

    protected override void DañarEnemigo(Enemigo enemigo)
    {
        UserManager heroe = UserManager._instance;
        GlobalBattleManager._instanceRef.AplicarDamageAEnemigo(enemigo, heroe.DamageSlot0, heroe.Elemento, false, 0f);
    }
}
