// Proyectil de la magia 0 de Teko: lleva el elemento y el daño del slot 0 que le pasa el heroe al dispararlo.
public class ProyectilTeko : Proyectiles
{
    private Constantes.TIPO_ELEMENTO _elemento = Constantes.TIPO_ELEMENTO.Neutro;
    private float _damage;

    public void Init(Constantes.TIPO_ELEMENTO elemento, float damage)
    {
        _elemento = elemento;
        _damage = damage;
    }

    protected override void DañarEnemigo(Enemigo enemigo)
    {
        GlobalBattleManager._instanceRef.AplicarDamageAEnemigo(enemigo, _damage, _elemento, false, 0f);
    }
}
